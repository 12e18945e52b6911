/*
 * Stores the IUnicardComponents given to its constructor and exposes it only to subclasses through
 * Components; there is no null check, so a null is kept as is.
 */
using Belrador.SL2.Interfaces;

namespace Belrador.SL2.Models
{
    /// <summary>
    /// Provides components that allow exposing wrapped unicard objects
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public abstract class UnicardComponentsWrapperBase
    {
        #region Constructor
        public UnicardComponentsWrapperBase(IUnicardComponents components)
        {
            Components = components;
        }
        #endregion

        #region Properties

        protected IUnicardComponents Components { get; }
        #endregion
    }
}
