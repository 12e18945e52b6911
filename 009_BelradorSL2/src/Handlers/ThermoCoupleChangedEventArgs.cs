/*
 * Internal callback signature that carries a new thermocouple reading as a double.
 */
namespace Belrador.SL2.Handlers
{
    internal delegate void ThermoCoupleChangedEventHandler(object sender, double value);
}
