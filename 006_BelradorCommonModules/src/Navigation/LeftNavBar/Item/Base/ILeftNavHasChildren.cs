/*
 * An item that owns child left-bar items, exposed as a mutable List rather than a read-only
 * sequence.
 */
namespace Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base
{
    using System.Collections.Generic;

    public interface ILeftNavHasChildren
    {
        bool HasChildren { get; }
        
        List<LeftNavBarItemBase> Collection { get; }
    }
}
