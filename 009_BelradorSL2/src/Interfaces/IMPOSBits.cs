/*
 * Three boolean MPOS bits, whose property names feed UnicardComponentNames.MPOSBits.All by
 * reflection.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IMPOSBits
    {
        #region Property Block
        bool MPOSBit1 { get; }
        bool MPOSBit2 { get; }
        bool MPOSBit3 { get; }
        #endregion
    }
}
