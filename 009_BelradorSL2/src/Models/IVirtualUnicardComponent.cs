/*
 * Reports a component's name and whether it is virtual.
 */
namespace Belrador.SL2.Models
{
    public interface IVirtualUnicardComponent
    {
        #region Property Block
        bool IsVirtualComponent { get; }
        string Name { get; }
        #endregion
    }
}
