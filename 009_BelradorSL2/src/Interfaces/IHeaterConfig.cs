/*
 * Heater settings C1, C2 and C3, plus a flag that says whether the controller is enabled.
 */
namespace Belrador.SL2.Interfaces
{
    public interface IHeaterConfig
    {
        #region Property Block
        double C1 { get; }
        double C2 { get; }
        double C3 { get; }
        bool IsControllerEnabled { get; }
        #endregion
    }
}
