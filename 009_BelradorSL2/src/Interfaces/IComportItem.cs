/*
 * One entry that ties a device name and a board number to a COM port number.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IComportItem
    {
        #region Property Block
        string DeviceName { get; }
        byte BoardNumber { get; }
        byte Comport { get; }
        #endregion
    }
}
