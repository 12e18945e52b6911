/*
 * Internal read-only states of four solenoids and two two-position valves, A and B.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Interfaces
{
    internal interface IValves
    {
        bool Solenoid1 { get; }

        bool Solenoid2 { get; }

        bool Solenoid3 { get; }

        bool Solenoid4 { get; }

        bool TwoPosA { get; }

        bool TwoPosB { get; }
    }
}
