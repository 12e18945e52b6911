/*
 * Integer idle setpoints for the rotary valve and transfer line of towers 1 to 3; there is no
 * sample zone.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    public interface IRotaryAutoSamplerIdleSetpoints
    {
        int IdleTower1Rotary { get; }

        int IdleTower1TransferLine { get; }

        int IdleTower2Rotary { get; }

        int IdleTower2TransferLine { get; }

        int IdleTower3Rotary { get; }

        int IdleTower3TransferLine { get; }
    }
}
