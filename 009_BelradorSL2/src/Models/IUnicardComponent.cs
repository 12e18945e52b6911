/*
 * A component whose display name is itself a settable string component.
 */
using Belrador.SL2.Models.Base;

namespace Belrador.SL2.Models
{
    public interface IUnicardComponent
    {
        IComponentSetValue<string> DisplayName { get; }
    }
}
