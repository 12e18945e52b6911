/*
 * Reports, as a plain flag, whether received data has been processed.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IDataProcessed
    {
        #region Property Block
        bool IsDataProcessed { get; }
        #endregion
    }
}
