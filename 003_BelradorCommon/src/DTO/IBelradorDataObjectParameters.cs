using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrador.Common.Directories;
using System.Xml.Serialization;
using Belrador.MVVM.Interfaces;
using System;

namespace Belrador.Common.DTO
{
    /// <summary>
    /// Interface for use with the BelradorDataObject type.
    /// </summary>
    /// <typeparam name="T">Value type.</typeparam>
    public interface IBelradorDataObjectParameters<T> : IBelradorDataObjectParameters
    {
        /// <summary>
        /// Value to used in resetting the value for this object.
        /// </summary>
        new T DefaultValue { get; }
    }

    /// <summary>
    /// Interface for use with the BelradorDataObject type.  This defines the common parameters of the data object in a non-generic way to allow external packages to get access to these values.
    /// </summary>
    public interface IBelradorDataObjectParameters
    {
        /// <summary>
        /// Type of BelradorDataObject. This value is primarily used by third-party applications to help understand the underlying data type.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Denotes whether or not the parameter should be visible in the application or not. This value can be used by WPF application templates to help understand which values to display and which ones to hide.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Identifies the object to be used in the display of BelradorDataObjects within a WPF application environment.
        /// </summary>
        string Template
        {
            // Read-only here; how it is set is left to the implementing class.
            get;
        }

        /// <summary>
        /// Denotes whether or not the parameter should be locked out for editing within an application environment.
        /// </summary>
        bool IsLocked
        {
            // Read-only in the contract; a WPF view can use it to disable editing.
            get;
        }

        /// <summary>
        /// Name of the BelradorDataObject.  This value can be used by third-party application environments to identify a specific DataObject.
        /// </summary>
        string Name
        {
            // Used to identify the object, so it should stay stable across runs for anything
            // external that looks values up by it.
            get;
        }

        /// <summary>
        /// Version string the BelradorDataObject.  This value can be used by third-party application environments to identify version differences of a specific DataObject.
        /// </summary>
        string Version
        {
            // Lets consumers tell definitions apart when the shape of an object changes.
            get;
        }

        /// <summary>
        /// Value to used in resetting the value for this object
        /// </summary>
        object DefaultValue { get; }
    }
}
