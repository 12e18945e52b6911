using Belrador.SL2.Models;

namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// A TemperatureZone that exposes its controller.
    /// </summary>
    public interface ITemperatureZone<TValue> : ITemperatureZoneReadOnly<TValue>
    {
        #region Property Block
        /// <summary>
        /// The controller is the only way to change the zone. The base view is read-only.
        /// </summary>
        ITemperatureZoneController<TValue> Controller { get; }
        #endregion
    }
}
