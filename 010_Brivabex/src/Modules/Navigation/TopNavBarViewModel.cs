/*
 * Binds the shared top navigation bar base to the Views enum and configures it from the singleton
 * TopNavBarMap.
 */
using Belrador.Common.Modules.Navigation.TopNavBar.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Maps;
using Prism.Events;

namespace Brivabex.Modules.Navigation
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public class TopNavBarViewModel : TopNavBarViewModelBase<Views>
    {
        internal TopNavBarViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, TopNavBarMap.Instance)
        {
        }
    }
}
