/*
 * Binds the shared tab control base to the Views enum, pairing the singleton TabControlMap with
 * the view-model map that NavigationBuilder passes in.
 */
using Belrador.Common.Modules.TabControl.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Maps;
using Prism.Events;

namespace Brivabex.Modules.Navigation
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    public sealed class TabControlViewModel : TabControlViewModelBase<Views>
    {
        internal TabControlViewModel(IEventAggregator eventAggregator, ViewModelMap viewModelMap) :
            base(eventAggregator, TabControlMap.Instance, viewModelMap)
        {
        }
    }
}
