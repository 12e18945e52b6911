/*
 * Backs the flow-rate tab. It exposes the start and stop commands of the three flow processes
 * registered in the core's process map: by rate, by fixed DAC and by volume. It also holds a
 * flow-rate view model built on the same event aggregator. The commands are the processes' own
 * command objects, so the tab triggers those processes directly.
 */
using Prism.Events;

using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;

using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.FlowRate.Process;
using Brivabex.Models.Core;

namespace Brivabex.Modules.FlowRate.ViewModels
{
    public class TabFlowRateViewModel : BelradorViewModelBase
    {
        public TabFlowRateViewModel()
            : base(null)
        {

            // The design-time constructor leaves every command and FlowRateViewModel null.
            if (IsDesignTime) { return; }
        }

        internal TabFlowRateViewModel(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator)
        {

            if (IsDesignTime) { return; }

            // Each process is looked up by its ProcessType and typed as the matching class.
            FlowRateProcess fr = core.ProcessMap.GetProcess<FlowRateProcess>(ProcessType.FlowRate);
            FlowRateProcessByDAC frbD = core.ProcessMap.GetProcess<FlowRateProcessByDAC>(ProcessType.FlowRateByDAC);
            FlowRateExtendedVolumeProcess frxv = core.ProcessMap.GetProcess<FlowRateExtendedVolumeProcess>(ProcessType.FlowRateExtendedVolume);

            StartCommand = fr.StartCommand;
            StopCommand = fr.StopCommand;

            StartByDACCommand = frbD.StartCommand;
            StopByDACCommand = frbD.StopCommand;

            StartByVolumeCommand = frxv.StartCommand;
            StopByVolumeCommand = frxv.StopCommand;

            FlowRateViewModel = new FlowRateViewModel(eventAggregator);
        }

        public BelradorCommand StartByDACCommand { get; private set; }
        public BelradorCommand StartByVolumeCommand { get; private set; }
        public BelradorCommand StartCommand { get; private set; }
        public BelradorCommand StopByDACCommand { get; private set; }
        public BelradorCommand StopByVolumeCommand { get; private set; }
        public BelradorCommand StopCommand { get; private set; }

        public FlowRateViewModel FlowRateViewModel { get; }
    }
}
