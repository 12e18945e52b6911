/*
 * Reports, as a plain flag, whether data has been received; IUnicardDataEvents joins it with its
 * event.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IDataReceived
    {
        #region Property Block
        bool IsDataReceived { get; }
        #endregion
    }
}
