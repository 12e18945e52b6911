/*
 * Read-only indicator states for a running sequence and canister pressurizing.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces.E7032D
{
    public interface I7032DLEDs
    {
        bool IsSequenceRunning { get; }

        bool IsPressurizingCanister { get; }
    }
}
