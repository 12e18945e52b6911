/*
 * Read-only flags that report which method type is selected, one flag per type.
 */
namespace Brivabex.Modules.Methods
{
    public interface IMethodTypeSelected
    {
        bool IsCtd { get; }
        bool IsCts { get; }
        bool IsMil { get; }
        bool IsMpt { get; }
        bool IsCtsC2 { get; }
    }
}
