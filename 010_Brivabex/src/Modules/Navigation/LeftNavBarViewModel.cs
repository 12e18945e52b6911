/*
 * Binds the shared left navigation bar base to this application's Views enum. It needs the top
 * bar's button collection, so NavigationBuilder must have built the top bar before it.
 */
using System.Collections.Generic;
using Belrador.Common.Modules.Navigation.LeftNavBar.Item.Base;
using Belrador.Common.Modules.Navigation.LeftNavBar.ViewModels;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Maps;
using Prism.Events;

namespace Brivabex.Modules.Navigation
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public sealed class LeftNavBarViewModel : LeftNavBarViewModelBase<Views>
    {
        internal LeftNavBarViewModel(IEventAggregator eventAggregator, LeftNavBarMap map, IEnumerable<TopNavButton<Views>> topNavButtons)
            : base(eventAggregator, map, topNavButtons)
        {
        }
    }
}
