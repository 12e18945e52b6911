/*
 * Two boolean GC inputs, whose property names feed UnicardComponentNames.GCIns.All by reflection.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IGCIns
    {
        #region Property Block
        bool GCIn1 { get; }
        bool GCIn2 { get; }
        #endregion
    }
}
