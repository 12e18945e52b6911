/*
 * Safety state of one named heater on one board: whether safety is enabled, whether it has
 * tripped, and the message.
 */
namespace Belrador.SL2.Interfaces
{
    public interface ISafetyTripInfo
    {
        #region Property Block
        bool IsSafetyEnabled { get; }
        bool IsSafetyTripped { get; }
        string SafetyMessage { get; }
        string Name { get; }
        byte BoardNumber { get; }
        #endregion
    }
}
