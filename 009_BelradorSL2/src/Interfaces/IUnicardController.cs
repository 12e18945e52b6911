/*
 * Full controller for one board: refresh, communication listening and component lookup. It also
 * exposes its COM port table, board number and safety trips, and can save calibration data, send
 * link-active and shut down.
 */
using Belrador.Common.Communication;
using Belrador.SL2.Models;
using Belrador.MVVM.Models;

namespace Belrador.SL2.Interfaces
{
    public interface IUnicardController : IRefreshable, ICommunicationListener, IUnicardComponents
    {
        #region Property Block
        IComports Comports { get; }
        byte BoardNumber { get; }
        ISafetyTrips SafetyTrips { get; }
        #endregion

        #region Method Block
        void SaveCalibrationData();
        void SendLinkActive();
        void ShutDown();
        #endregion
    }
}
