/*
 * Internal callback signature that carries a new heater setpoint as a double.
 */
namespace Belrador.SL2.Handlers
{
    internal delegate void HeaterSetpointChangedEventHandler(object sender, double value);
}
