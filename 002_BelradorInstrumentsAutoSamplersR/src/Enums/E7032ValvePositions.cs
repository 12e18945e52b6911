/*
 * Unknown is 0, and valve positions One and Two are 1 and 2.
 */
namespace Belrador.Instruments.AutoSamplers.Rotary.Enums
{
    public enum E7032ValvePositions
    {
        Unknown = 0,
        One,
        Two,
    }
}
