/*
 * Hands an implementer the buttons it is grouped with.
 */
namespace Belrador.Common.Modules.Navigation.Button
{
    using System.Collections.Generic;

    public interface INavButtonGroup
    {
        void SetButtonGroup(IEnumerable<INavButton> buttonGroup);
    }
}
