/*
 * A single multi-position valve with an int position; its property name feeds
 * UnicardComponentNames.MultiPositionValves.All.
 */
namespace Belrador.SL2.Interfaces
{
    internal interface IMultiPositionValves
    {
        #region Property Block
        int MultiPositionValve { get; }
        #endregion
    }
}
