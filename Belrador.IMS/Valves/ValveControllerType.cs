/*
 * Valve controller kinds; ValveParametersFactory.Create accepts only SixteenPortValveController
 * and OneWaySixteenPort.
 */
namespace Belrador.IMS.Valves
{
    public enum ValveControllerType
    {
        NullValveController,
        SixteenPortValveController,
        OneWaySixteenPort,
        TwoWayEightPort,
        TwoWayTenPort,
        E22
    }
}
