/*
 * Two virtual solenoid states, which ISolenoids inherits next to its four physical solenoids.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IVirtualSolenoids
    {
        bool VirtualSolenoid1 { get; }
        bool VirtualSolenoid2 { get; }
    }
}
