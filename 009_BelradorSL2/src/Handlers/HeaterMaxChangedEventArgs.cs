/*
 * Internal callback signature that carries a new heater maximum as a byte.
 */
namespace Belrador.SL2.Handlers
{
    internal delegate void HeaterMaxChangedEventHandler(object sender, byte value);
}
