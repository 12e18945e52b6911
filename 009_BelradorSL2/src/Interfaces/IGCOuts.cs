/*
 * Two boolean GC outputs, whose property names feed UnicardComponentNames.GCOuts.All by
 * reflection.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IGCOuts
    {
        #region Property Block
        bool GCOut1 { get; }
        bool GCOut2 { get; }
        #endregion
    }
}
