/*
 * Backs the valve calibration tab by forwarding the calibration process's start and stop commands
 * and its calibration view model, and by holding pressure and voltage sensor view models. It looks
 * up the calibration process from the core's process map. It also re-raises HasLoopValve changes
 * from the configuration, so bindings to HasLoopValve update.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Models.Core;
using Brivabex.Modules.ValveCalibration.Process;
using Prism.Events;
using System.ComponentModel;

namespace Brivabex.Modules.ValveCalibration.ViewModels
{
    public class TabValveCalibrationViewModel : BelradorViewModelBase
    {
        #region [ Fields ]

        private Core _Core;
        private ValveCalibrationProcess _ValveCalibrationProcess;

        #endregion [ Fields ]

        #region [ Constructors ]

        /// <summary>
        /// Parameterless constructor with a null event aggregator for design-time use; it leaves
        /// the core and process unset.
        /// </summary>
        public TabValveCalibrationViewModel()
            : base(null)
        {
            if (this.IsDesignTime)
            {
            }
        }

        internal TabValveCalibrationViewModel(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator)
        {
            if (this.IsDesignTime)
                return;

            _Core = core;
            // The process instance comes from the process map, so this tab and the process share
            // one ValvesCalibrationViewModel.
            _ValveCalibrationProcess = core.ProcessMap.GetProcess<ValveCalibrationProcess>(Infrastructure.Enums.ProcessType.ValveCalibration);

            PressureSensors = new PressureSensorsViewModel(this.EventAggregator);
            Voltages = new VoltageSensorsViewModel(this.EventAggregator);

            _Core.ConfigurationViewModel.PropertyChanged += ConfigurationViewModel_PropertyChanged;
        }

        private void ConfigurationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raising the configuration's property name works because this class exposes a
            // property with the same name.
            if (e.PropertyName == nameof(_Core.ConfigurationViewModel.HasLoopValve))
                base.RaisePropertyChanged(e.PropertyName);
        }

        #endregion [ Constructors ]

        #region [ Properties ]

        public bool HasLoopValve
        {
            get { return _Core.ConfigurationViewModel.HasLoopValve; }
        }

        public PressureSensorsViewModel PressureSensors { get; private set; }

        public BelradorCommand StartCommand
        {
            get { return _ValveCalibrationProcess.StartCommand; }
        }

        public BelradorCommand StopCommand
        {
            get { return _ValveCalibrationProcess.StopCommand; }
        }

        public ValvesCalibrationViewModel ValvesCalibrationViewModel
        {
            get { return _ValveCalibrationProcess.ValvesCalibrationViewModel; }
        }

        public VoltageSensorsViewModel Voltages { get; private set; }

        #endregion [ Properties ]
    }
}
