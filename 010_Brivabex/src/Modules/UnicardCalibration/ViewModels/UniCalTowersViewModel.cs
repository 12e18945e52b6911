/*
 * Exposes zero and gain calibration of the temperature zones on the three rotary autosampler
 * inlets. The internal constructor takes the samplers from the instrument, creates an error
 * publisher, loads the zero and gain setpoints and builds the commands. Apply calls
 * ApplyAllZeroGainSetpoints on each inlet's zones. Reset writes fixed defaults into every zone's
 * setpoints, and Save asks the samplers to save the calibration data and clears RequireSave.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Controllers;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models;
using Brivabex.Infrastructure.Directories;
using Brivabex.Models.Instruments;
using Prism.Events;
using System;
using System.Diagnostics;

namespace Brivabex.Modules.UnicardCalibration.ViewModels
{
	public class UniCalTowersViewModel : BelradorViewModelBase
	{
		#region Static Members

		/// <summary>
		/// Defaults written by reset to every zone of all three inlets: gain setpoint 1200 and zero
		/// setpoint 180.
		/// </summary>
		private const int DEFAULT_GAIN = 1200;
		private const int DEFAULT_ZERO = 180;

		#endregion

		#region Instance Members

		#region Data Members

		private bool _RequireSave;

		/// <summary>
		/// Created only by the internal constructor; the save handler reports exceptions through
		/// it.
		/// </summary>
		private readonly ErrorPublisher _ErrorPublisher;

		/// <summary>
		/// Source of all three inlets; the inlet properties and the reset loops read through it
		/// every time.
		/// </summary>
		private readonly RotaryAutoSamplers _RotaryAutoSamplers;

		#endregion

		#region Methods

		/// <summary>
		/// Parameterless constructor builds and starts its own sampler set with three inlets that
		/// have no sampler (each a disabled inlet that opens no port), so the inlet bindings have
		/// data. Commands stay null on this path.
		/// </summary>
		public UniCalTowersViewModel()
			: base(null)
		{
			InletConfiguration inletConfiguration = new InletConfiguration
			{
				InletOne = new ConfigurationItem(RotaryInletTypes.Error, true, 0, 0, 0),
				InletTwo = new ConfigurationItem(RotaryInletTypes.Error, true, 0, 0, 0),
				InletThree = new ConfigurationItem(RotaryInletTypes.Error, true, 0, 0, 0)
			};

			_RotaryAutoSamplers = new RotaryAutoSamplers(null, inletConfiguration, Paths.Current, false);
			_RotaryAutoSamplers.Start();

			if (IsDesignTime)
			{
			}
		}

		/// <summary>
		/// Uses the instrument's sampler set rather than building one, so calibration acts on the
		/// live inlets.
		/// </summary>
		internal UniCalTowersViewModel(IEventAggregator eventAggregator, Instrument instrument)
			: base(eventAggregator)
		{
			if (IsDesignTime)
				return;

			_RotaryAutoSamplers = instrument.RotaryAutoSamplers;
			_ErrorPublisher = new ErrorPublisher(eventAggregator, nameof(UniCalTowersViewModel), "Default");

			Initialize();
		}

		#endregion

		#region Properties
		
		#region Commands

		public BelradorCommand ApplyCalibrationDataCommand
		{ get; private set; }

		#endregion

		#region Other

		/// <summary>
		/// Read through to the sampler on every access rather than cached.
		/// </summary>
		public TemperatureZones Inlet1TemperatureZones =>
			_RotaryAutoSamplers.Inlet1.TemperatureZones;

		public TemperatureZones Inlet2TemperatureZones =>
			_RotaryAutoSamplers.Inlet2.TemperatureZones;

		public TemperatureZones Inlet3TemperatureZones =>
			_RotaryAutoSamplers.Inlet3.TemperatureZones;

		public bool RequireSave
		{
			get => _RequireSave;
			private set => SetProperty(ref _RequireSave, value);
		}

		#endregion

        /// <summary>
        /// Built with only an execute delegate, unlike the apply and save commands.
        /// </summary>
        public BelradorCommand ResetToDefaultCommand
        { get; private set; }

        public BelradorCommand SaveCalibrationDataCommand
        { get; set; }

        #endregion

        #region Helpers

        #region Commands

        /// <summary>
        /// Always true, so applying does not depend on any communication state.
        /// </summary>
        private bool ApplyCalibrationDataCommandCanExecute(object arg)
		{
			return true;
		}

		private void ApplyCalibrationDataCommandExecute(object arg)
		{
			ApplyCalibrationSetpoints();
		}

		private bool SaveCalibrationDataCommandCanExecute(object arg)
		{
			return true;
		}

		/// <summary>
		/// A failed save is shown as an error, and RequireSave keeps its value.
		/// </summary>
		private void SaveCalibrationDataCommandExecute(object arg)
		{
			try
			{
				_RotaryAutoSamplers.SaveCalibrationData();
				RequireSave = false;
			}
			catch (Exception ex)
			{
				// The message goes to the error publisher, and the message and stack trace go to
				// debug output.
				_ErrorPublisher.SetValue(ex.Message);
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Inlets are applied in order 1, 2, 3. Nothing is saved here and RequireSave is not
		/// changed.
		/// </summary>
		private void ApplyCalibrationSetpoints()
		{
			Inlet1TemperatureZones.ApplyAllZeroGainSetpoints();
			Inlet2TemperatureZones.ApplyAllZeroGainSetpoints();
			Inlet3TemperatureZones.ApplyAllZeroGainSetpoints();
		}

		private void Initialize()
		{
			// Setpoints are loaded before the commands exist, so no command can run on unloaded
			// values.
			LoadSetpointValues();
            SaveCalibrationDataCommand = new BelradorCommand(
                SaveCalibrationDataCommandExecute,
                SaveCalibrationDataCommandCanExecute);

            ApplyCalibrationDataCommand = new BelradorCommand(
                ApplyCalibrationDataCommandExecute, 
                ApplyCalibrationDataCommandCanExecute);

            ResetToDefaultCommand = new BelradorCommand(ResetToDefaultExecute);

            // Starts false because the loaded setpoints have nothing unsaved.
            RequireSave = false;
		}

		private void LoadSetpointValues()
		{
			// Calls LoadAllZeroGainSetpoints on each inlet's zones, in order 1, 2, 3.
			Inlet1TemperatureZones.LoadAllZeroGainSetpoints();
			Inlet2TemperatureZones.LoadAllZeroGainSetpoints();
			Inlet3TemperatureZones.LoadAllZeroGainSetpoints();
		}

		private void ResetToDefaultExecute(object obj)
        {
			SetSetpointsToDefault();
		}

		/// <summary>
		/// Each inlet is cast to UnicardController to reach GetTemperatureZones. An inlet of
		/// another type throws InvalidCastException. Only setpoints change here: nothing is applied
		/// or saved, and RequireSave stays as it was.
		/// </summary>
		private void SetSetpointsToDefault()
		{
			foreach (ITemperatureZone<double> tempZone in ((UnicardController)_RotaryAutoSamplers.Inlet1).GetTemperatureZones())
			{
				tempZone.Gain.Setpoint = DEFAULT_GAIN;
				tempZone.Zero.Setpoint = DEFAULT_ZERO;
			}

			foreach (ITemperatureZone<double> tempZone in ((UnicardController)_RotaryAutoSamplers.Inlet2).GetTemperatureZones())
			{
				tempZone.Gain.Setpoint = DEFAULT_GAIN;
				tempZone.Zero.Setpoint = DEFAULT_ZERO;
			}

			foreach (ITemperatureZone<double> tempZone in ((UnicardController)_RotaryAutoSamplers.Inlet3).GetTemperatureZones())
			{
				tempZone.Gain.Setpoint = DEFAULT_GAIN;
				tempZone.Zero.Setpoint = DEFAULT_ZERO;
			}
		}

        #endregion

        #endregion

        #endregion
    }
}
