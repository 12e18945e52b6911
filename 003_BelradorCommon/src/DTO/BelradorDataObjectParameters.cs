using System;
using System.Xml.Serialization;

namespace Belrador.Common.DTO
{
    /// <summary>
    /// Belrador data object parameters.
    /// </summary>
    public sealed class BelradorDataObjectParameters<T> : IBelradorDataObjectParameters<T>, IBelradorDataObjectParameters, IBelradorDataObjectFactory<T>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        public string Template { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        public T DefaultValue {get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.
        /// </summary>
        /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
        public bool IsLocked { get; set; }

        #endregion

        #region Nonpublic interface

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <value>The default value.</value>
        object IBelradorDataObjectParameters.DefaultValue {get { return DefaultValue; } }

        /// <summary>
        /// Create this instance.
        /// Always return null because this is a factory for initialization of child classes.
        /// </summary>
        IBelradorDataObject<T> IBelradorDataObjectFactory<T>.Create()
        {
            // Always returns null, so callers of the factory interface must handle a null
            // instance.
            return null;
        }

        #endregion
    }
}
