/*
 * Read-only flow state: measured and setpoint flow rate and volume, whether flow is running, and a
 * byte DAC value.
 */
namespace Belrador.Common.Modules.FlowControl.Interfaces
{
    public interface IFlowRateViewModel
    {
        byte DAC { get; }

        double FlowRate { get; }

        bool IsFlowing { get; }

        double FlowRateSetpoint { get; }

        double VolumeSetpoint { get; }

        double Volume { get; }
    }
}
