/*
 * Backs the automated diagnostics tab. It builds one child view model for each hardware group
 * (valves, heaters, cryo, rotary, pressure sensors, plus a general diagnostics list) and passes
 * every child the same event aggregator, so results published there reach the matching indicators.
 * The Start, Stop and Skip commands are not created here; they are read from the
 * DiagnosticsProcess found in the core's process map. The view binds to the child view models and
 * commands through this class.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core;
using Brivabex.Modules.Diagnostics.Models;
using Brivabex.Modules.Diagnostics.Process;
using System.ComponentModel;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.Modules.Automated.ViewModels
{
    public class TabDiagnosticsViewModel : BelradorViewModelBase, INotifyPropertyChanged
    {
        private Core _Core;
        private CryoViewModel _CryoViewModel;
        private DiagnosticsProcess _DiagnosticsProcess;
        private DiagnosticsViewModel _DiagnosticsViewModel;
        private HeatersViewModel _HeatersViewModel;
        private PressureSensorViewModel _PressureSensorViewModel;
        private RotaryViewModel _RotaryViewModel;
        private ValvesViewModel _ValvesViewModel;


        /// <summary>
        /// Passes a null aggregator to the base; none of the fields are set, so every child view
        /// model property is null and reading the command properties would dereference a null
        /// _DiagnosticsProcess.
        /// </summary>
        public TabDiagnosticsViewModel()
        :base(null)
        {
            if (IsDesignTime)
            { }
        }
        /// <summary>
        /// In the designer this returns before any field is set.
        /// </summary>
        internal TabDiagnosticsViewModel(IEventAggregator eventAggregator, Core core)
        : base(eventAggregator)
        {
            if (IsDesignTime)
                return;
            _Core = core;
            // The process is looked up in core.ProcessMap by ProcessType.Diagnostics, so the
            // buttons act on that shared process.
            _DiagnosticsProcess = core.ProcessMap.GetProcess<DiagnosticsProcess>(ProcessType.Diagnostics);

            // Each child gets the same aggregator, so one published result event reaches the child
            // that subscribed to that event type.
            _DiagnosticsViewModel = new DiagnosticsViewModel(eventAggregator);
            _ValvesViewModel = new ValvesViewModel(eventAggregator);
            _HeatersViewModel = new HeatersViewModel(eventAggregator);
            _CryoViewModel = new CryoViewModel(eventAggregator);
            _RotaryViewModel = new RotaryViewModel(eventAggregator);
            _PressureSensorViewModel = new PressureSensorViewModel(eventAggregator);

        }
        public CryoViewModel CryoViewModel
        {
            get
            {
                return _CryoViewModel;
            }
        }

        public DiagnosticsViewModel DiagnosticsViewModel
        {
            get
            {
                return _DiagnosticsViewModel;
            }
        }

        public HeatersViewModel HeatersViewModel
        {
            get
            {
                return _HeatersViewModel;
            }
        }

        public PressureSensorViewModel PressureSensorViewModel
        {
            get
            {
                return _PressureSensorViewModel;
            }
        }

        public RotaryViewModel RotaryViewModel
        {
            get
            {
                return _RotaryViewModel;
            }
        }

        /// <summary>
        /// Returns whatever the diagnostics process exposes; this class only forwards the command,
        /// and so do StartCommand and StopCommand below.
        /// </summary>
        public BelradorCommand SkipCommand
        {
            get
            {
                return _DiagnosticsProcess.SkipCommand;
            }
        }

        public BelradorCommand StartCommand
        {
            get
            {
                return _DiagnosticsProcess.StartCommand;
            }
        }

        public BelradorCommand StopCommand
        {
            get
            {
                return _DiagnosticsProcess.StopCommand;
            }
        }

        public ValvesViewModel ValvesViewModel
        {
            get
            {
                return _ValvesViewModel;
            }
        }
    }
}
