/*
 * Assembles the navigation pieces through the build hooks of NavigationBuilderBase. The process
 * map comes from the core, and the view-model map is created from the instrument, core and fixed
 * positions. The left bar, tab control and top bar view models are then built from these maps. The
 * hooks read each other's fields: the left bar map needs both maps, the left bar view model needs
 * the top bar, and the tab control needs the view-model map. Finish refreshes everything and
 * selects the default top-bar button.
 */
using Belrador.Common.Modules.Navigation.Builder;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Maps;
using Brivabex.Models.Core;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.ViewModels;
using Brivabex.Modules.Sequence.ViewModels;
using Prism.Events;

namespace Brivabex.Modules.Navigation
{
    using Views = Brivabex.Infrastructure.Enums.Views;

    internal sealed class NavigationBuilder : NavigationBuilderBase
    {
        private readonly IEventAggregator _EventAggregator;
        private readonly Models.Instruments.Instrument _Instrument;
        private readonly Core _Core;
        private readonly FixedPositionsViewModel _FixedPositionsViewModel;
        private LeftNavBarMap _LeftNavBarMap;
        private ProcessMap _ProcessMap;
        private ViewModelMap _ViewModelMap;

        internal NavigationBuilder(IEventAggregator eventAggregator, Models.Instruments.Instrument instrument, Core core, FixedPositionsViewModel fixedPositionsViewModel)
        {
            _EventAggregator = eventAggregator;
            _Instrument = instrument;
            _Core = core;
            _FixedPositionsViewModel = fixedPositionsViewModel;
            // Taken directly from the core at construction; no build hook sets it.
            SequenceViewModel = core.SequenceViewModel;
        }

        internal LeftNavBarViewModel LeftNavBarViewModel { get; private set; }

        internal SequenceViewModel SequenceViewModel { get; private set; }

        internal TabControlViewModel TabControlViewModel { get; private set; }

        internal TopNavBarViewModel TopNavBarViewModel { get; private set; }

        protected override void BuildLeftNavBarMap()
        {
            // Reads _ProcessMap and _ViewModelMap, which stay null unless BuildProcessMap and
            // BuildViewModelMap have already run.
            _LeftNavBarMap = new LeftNavBarMap(_ProcessMap, _ViewModelMap, _Core.ClearErrorCommand);
        }

        protected override void BuildLeftNavBarViewModel()
        {
            // Dereferences TopNavBarViewModel, so BuildTopNavBarViewModel must run before this
            // hook.
            LeftNavBarViewModel = new LeftNavBarViewModel(_EventAggregator, _LeftNavBarMap,
                TopNavBarViewModel.Collection);
        }

        protected override void BuildProcessMap()
        {
            _ProcessMap = _Core.ProcessMap;
        }

        protected override void BuildTabControlViewModel()
        {
            TabControlViewModel = new TabControlViewModel(_EventAggregator, _ViewModelMap);
        }

        protected override void BuildTopNavBarViewModel()
        {
            TopNavBarViewModel = new TopNavBarViewModel(_EventAggregator);
        }

        protected override void BuildViewModelMap()
        {
            _ViewModelMap = new ViewModelMap(_EventAggregator, _Instrument, _Core, _FixedPositionsViewModel);
        }

        protected override void Finish()
        {
            TopNavBarViewModel.Refresh();
            LeftNavBarViewModel.Refresh();
            _Instrument.Refresh();
            _Core.Refresh();

            // Runs after the instrument and core refresh; the default top-bar button is selected
            // last, once every view model has been refreshed.
            _ViewModelMap.GetViewModel<ConfigurationViewModel>(Views.Configuration).RePublish();
            _ViewModelMap.GetViewModel<MasterMethodViewModel>(Views.MethodTemperatures).Refresh();

            TopNavBarViewModel.SelectDefaultSelectedButton();
        }
    }
}
