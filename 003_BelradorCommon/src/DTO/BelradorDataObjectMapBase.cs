using System.Collections.Generic;

namespace Belrador.Common.DTO
{
    /// <summary>
    /// Belrador data object map base.
    /// </summary>
    public abstract class BelradorDataObjectMapBase
    {
        #region Fields

        private readonly List<IBelradorDataObjectParameters> _Items = new List<IBelradorDataObjectParameters>();

        #endregion

        #region Properties

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        public IReadOnlyList<IBelradorDataObjectParameters> Items
        {
            // Callers get a read-only wrapper, so items can be added only through Add.
            get { return _Items.AsReadOnly(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void Add(IBelradorDataObjectParameters item)
        {
            // No check for null or duplicate entries; the list keeps insertion order.
            _Items.Add(item);
        }

        #endregion
    }
}
