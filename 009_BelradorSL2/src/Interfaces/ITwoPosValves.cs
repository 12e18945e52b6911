/*
 * Two valve states, A and B; this is the only public interface among those UnicardComponentNames
 * reflects over.
 */
namespace Belrador.SL2.Interfaces
{
    public interface ITwoPosValves
    {
        #region Property Block
        bool TwoPosA { get; }
        bool TwoPosB { get; }
        #endregion
    }
}
