/*
 * Shows the temperature-zone and pressure-sensor calibration entries for a 7200 unit in one list,
 * trimmed to match the configured 7200 type, and lets the user apply and save their zero and gain
 * setpoints through a controller. Construction creates the child view models and syncs their items
 * with the controller. It then reads the type from ConfigurationSub, builds both commands, fills
 * the list and finally subscribes to configuration changes. A type change rebuilds and re-filters
 * the list. RequireSave turns true on apply and false on save. Disposal unsubscribes and disposes
 * the child view models.
 */
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.ViewModels;
using Brivabex.Modules.Configuration.ViewModels;
using Prism.Events;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Brivabex.Modules.UnicardCalibration.ViewModels
{
	public class UniCal7200ViewModel : BelradorViewModelBase, IDisposable
	{
		#region Static Members

		#endregion

		#region Instance Members

		#region Data Members

		/// <summary>
		/// Set only by the internal constructor; both commands read IsCommunicating from it and
		/// delegate apply and save to it.
		/// </summary>
		private readonly UniCal7200Controller _UniCal7200Controller;
		private PressureSensorsViewModel _PressureSensorsViewModel;
		private TemperatureZonesViewModel _TemperatureZonesViewModel;
		private DisplayNamesViewModel _DisplayNamesViewModel;
		private ConfigurationSub _ConfigSub;

		/// <summary>
		/// Copy of ConfigurationSub.E7200Value; it decides which temperature zones are removed from
		/// the list.
		/// </summary>
		private E7200Types _E7200Value;

		/// <summary>
		/// True after an apply and false after a save or Initialize.
		/// </summary>
		private bool _RequireSave;
		private bool _Disposed;

		#endregion

		#region Methods

		/// <summary>
		/// With a null event aggregator and no Initialize call, the list, commands and child view
		/// models all stay null here.
		/// </summary>
		public UniCal7200ViewModel()
			: base(null)
		{
			if (IsDesignTime)
			{
			}
		}

		internal UniCal7200ViewModel(IEventAggregator eventAggregator, UniCal7200Controller controller)
			: base(eventAggregator)
		{
			if (IsDesignTime)
				return;

			_UniCal7200Controller = controller;

			// Initialize needs the controller to be set first, because it syncs child data into
			// it.
			Initialize();
		}

		#endregion

		#region Properties

		public ObservableCollection<IComponentValue<double>> UnicardCalibrationItems
		{ get; private set; }

		public BelradorCommand ApplyUnicardCalibrationCommand
		{ get; private set; }

		public BelradorCommand SaveUnicardCalibrationCommand
		{ get; private set; }

		public E7200Types E7200Value
		{
			get => _E7200Value;
			private set => SetProperty(ref _E7200Value, value);
		}

		public bool RequireSave
		{
			get => _RequireSave;
			private set => SetProperty(ref _RequireSave, value);
		}

		#endregion

		#region Helpers

		#region Commands

		/// <summary>
		/// Shared by the apply and save commands, so both are enabled only while the controller is
		/// communicating.
		/// </summary>
		private bool ApplySaveUnicardCalibrationCanExecute(object arg)
		{
			return _UniCal7200Controller.IsCommunicating;
		}

		#endregion

		#region Other

		/// <summary>
		/// Both child view models apply their setpoints before the controller's
		/// ApplyCalibrationData runs.
		/// </summary>
		private void ApplyUnicardCalibrationSetpoints(object args)
		{
			_TemperatureZonesViewModel.ApplyAllZeroGainSetpoints();
			_PressureSensorsViewModel.ApplyAllZeroGainSetpoints();

			_UniCal7200Controller.ApplyCalibrationData();
			RequireSave = true;
		}

		private void Initialize()
		{
			_PressureSensorsViewModel = new PressureSensorsViewModel(EventAggregator);
			// Each child view model is synced with the controller right after it is created,
			// before anything else uses it.
			_UniCal7200Controller.SyncPressureSensorsCalibrationData(_PressureSensorsViewModel.GetPressureSensors());

			_TemperatureZonesViewModel = new TemperatureZonesViewModel(EventAggregator);
			_UniCal7200Controller.SyncTemperatureZonesCalibrationData(_TemperatureZonesViewModel.GetTemperatureZones());

			_DisplayNamesViewModel = new DisplayNamesViewModel(EventAggregator);

			_ConfigSub = new ConfigurationSub(EventAggregator);
			// Read before the list is filled, so the first filtering uses the current type.
			E7200Value = _ConfigSub.E7200Value;

			ApplyUnicardCalibrationCommand = new BelradorCommand(ApplyUnicardCalibrationSetpoints
			    , ApplySaveUnicardCalibrationCanExecute);

			SaveUnicardCalibrationCommand = new BelradorCommand(SaveUnicardCalibrationSetpoints
			    , ApplySaveUnicardCalibrationCanExecute);

			// The list must exist before UpdateUnicardCalibrationItems, which clears and refills
			// it.
			UnicardCalibrationItems = new ObservableCollection<IComponentValue<double>>();
			UpdateUnicardCalibrationItems();

			RequireSave = false;

			// Subscribed last, so the handler only runs once the list and child view models exist.
			SubscribeToEvents();
		}

		private void SaveUnicardCalibrationSetpoints(object args)
		{
			_UniCal7200Controller.SaveCalibrationData();
			RequireSave = false;
		}

		private void SubscribeToEvents()
		{
			// The null checks let subscribe and unsubscribe run even when Initialize never created
			// ConfigurationSub.
			if (_ConfigSub != null) _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;
		}

		private void UnsubscribeFromEvents()
		{
			if (_ConfigSub != null) _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;
		}

		#endregion

		#region Events

		private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other property changes are ignored; only a type change refreshes the copy and
			// rebuilds the list.
			if (e.PropertyName == nameof(ConfigurationSub.E7200Value))
			{
				E7200Value = _ConfigSub.E7200Value;
				UpdateUnicardCalibrationItems();
			}
		}

		#endregion

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void UpdateUnicardCalibrationItems()
		{
			// The list is rebuilt in full each time: all temperature zones first, then all
			// pressure sensors, and then the entries that do not apply are removed.
			UnicardCalibrationItems.Clear();
			foreach (var tempZone in _TemperatureZonesViewModel.GetTemperatureZones())
				UnicardCalibrationItems.Add(tempZone);

			foreach (var sensor in _PressureSensorsViewModel.GetPressureSensors())
				UnicardCalibrationItems.Add(sensor);

			RemoveUnusedItemsByConfigurationType();
		}

		private void RemoveUnusedItemsByConfigurationType()
		{
			// CryoTrap2 goes for every type. For Is7200CtsC2 only CryoTrap1 is removed as well, so
			// C2Trap and CryoTrap3 stay. A type not named in the switch keeps everything except
			// CryoTrap2.
			UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap2);
			switch (E7200Value)
			{
				case E7200Types.Is7200:
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.C2Trap);
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap1);
					break;
				case E7200Types.Is7200Cts:
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.C2Trap);
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap1);
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap3);
					break;
				case E7200Types.Is7200CtsC2:
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap1);
					break;
				case E7200Types.Is7200CtsLN2:
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.C2Trap);
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap1);
					break;
				case E7200Types.Is7200WithLoop:
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.C2Trap);
					UnicardCalibrationItems.Remove(_TemperatureZonesViewModel.CryoTrap1);
					break;
			}
		}

		#region IDisposable Members

		/// <summary>
		/// _Disposed makes repeated calls no-ops. Managed cleanup runs only when disposing is true:
		/// it unsubscribes from ConfigurationSub, then disposes the three child view models.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();

					_DisplayNamesViewModel?.Dispose();
					_PressureSensorsViewModel?.Dispose();
					_TemperatureZonesViewModel?.Dispose();
				}

				_Disposed = true;
			}
		}

		#endregion

		#endregion

		#endregion
	}
}
