namespace Belrador.SL2.Models.Base
{
    /// <summary>
    /// Interface <see cref="IComponentBase" /> declare the base markup for all interfaces that will be implemented
    /// to map a value from an SL2 computer to a user interface or back.  
    /// </summary>
    public interface IComponentBase
    {
        #region Property Block
        /// <summary>
        /// Gets the name of the IComponentSetValue
        /// </summary>
        string Name { get; }
        #endregion
    }
}
