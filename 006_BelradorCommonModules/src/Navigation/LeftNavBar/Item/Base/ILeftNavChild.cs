/*
 * An item that can be told the id of the container holding it.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    using System;

    public interface ILeftNavChild
    {
        void SetContainerId(Guid id);
    }
}
