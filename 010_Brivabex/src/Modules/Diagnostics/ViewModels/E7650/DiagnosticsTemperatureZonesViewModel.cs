/*
 * Lets a diagnostics view switch eight heater zones on the instrument on or off at a shared
 * setpoint. Each zone command reads a true/false parameter. True sets that zone's heater maximum
 * to HEATER_MAX and then its setpoint to the current Setpoint. Any other value turns that zone's
 * heater off, passing 0. Commands are enabled from IsCommunicating and re-queried on each
 * communication event. The Setpoint property clamps input before it can be sent.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Models.Instruments.E7650;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
	public class DiagnosticsTemperatureZonesViewModel : BelradorViewModelBase, IDisposable
	{
        /// <summary>
        /// Passed to SetHeaterMax each time a zone is turned on; 255 is the largest value a byte
        /// holds.
        /// </summary>
        const byte HEATER_MAX = 255;
		
		#region Fields
		private readonly InstrumentE7650 _Instrument;
		private double _Setpoint;

		private bool _Disposed;

		#endregion

		public DiagnosticsTemperatureZonesViewModel() : base(null)
		{
			if (IsDesignTime)
			{}
        }

		internal DiagnosticsTemperatureZonesViewModel(IEventAggregator eventAggregator, InstrumentE7650 instrument) : base(eventAggregator)
		{
			// In design time the constructor stops here, so the instrument, the commands and the
			// subscription are all left unset.
			if (IsDesignTime) return;
			_Instrument = instrument;

			GripperCommand = new BelradorCommand(GripperExecute, CanExecute);
			TransferLineCommand = new BelradorCommand(TransferLineExecute, CanExecute);
			OvenCommand = new BelradorCommand(OvenExecute, CanExecute);
			TransferLineTo7200Command = new BelradorCommand(TransferLineTo7200Execute, CanExecute);
			LoopCommand = new BelradorCommand(LoopExecute, CanExecute);
			Aux1Command = new BelradorCommand(Aux1Execute, CanExecute);
			Aux2Command = new BelradorCommand(Aux2Execute, CanExecute);
			JunctionCommand = new BelradorCommand(JunctionExecute, CanExecute);

			// Subscribed last, after every command the callback refreshes has been created.
			SubscribeToEvents();
		}

		#region Themed Field DependentProperty 
		public BelradorCommand Aux1Command { get; private set; }
		
		public BelradorCommand Aux2Command { get; private set; }

		public BelradorCommand GripperCommand { get; private set; }

		public BelradorCommand JunctionCommand { get; private set; }

		public BelradorCommand LoopCommand { get; private set; }

		public BelradorCommand OvenCommand { get; private set; }

		public BelradorCommand TransferLineCommand { get; private set; }

		public BelradorCommand TransferLineTo7200Command { get; private set; }
        #endregion


        public double Setpoint {
			get => _Setpoint;
			set
			{
				// Clamps to 0..150 before storing: 200 becomes 150, -5 becomes 0, and 80 stays 80.
				// The stored value is what TurnOnHeaterZone later sends.
				var temp = value;
				if (value < 0) temp = 0;
				if (value > 150) temp = 150;
				SetProperty(ref _Setpoint, temp);
			}
		}

		private void Aux1Execute(object obj)
		{
			// Any parameter other than a true-string, including null, takes the turn-off branch.
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Aux1);
			else
				_Instrument.TemperatureZones.Aux1.Controller.TurnOffHeater(0);
		}

		private void Aux2Execute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Aux2);
			else
				_Instrument.TemperatureZones.Aux2.Controller.TurnOffHeater(0);
		}

		private bool CanExecute(object obj)
		{
			return _Instrument.IsCommunicating;
		}

		/// <summary>
		/// All zone commands, including Aux1, Aux2 and Junction, are refreshed here.
		/// </summary>
		private void CommunicationEventCallBack(MultiUnicardCommunicationEventArgs obj)
		{
			GripperCommand.RaiseCanExecuteChanged();
			TransferLineCommand.RaiseCanExecuteChanged();
			OvenCommand.RaiseCanExecuteChanged();
			TransferLineTo7200Command.RaiseCanExecuteChanged();
			LoopCommand.RaiseCanExecuteChanged();
			Aux1Command.RaiseCanExecuteChanged();
			Aux2Command.RaiseCanExecuteChanged();
			JunctionCommand.RaiseCanExecuteChanged();
		}
  
		/// <summary>
		/// TryParse leaves p false when parsing fails, and its success flag is not used. So null,
		/// "False" and unparseable text all give false; for example, "True" gives true and "on"
		/// gives false.
		/// </summary>
		private bool GetBoolParameter(object obj)
		{
			if (obj == null) return false;
			var t = bool.TryParse(obj.ToString(), out var p);
			return p;
		}

		private void GripperExecute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Gripper);
			else
				_Instrument.TemperatureZones.Gripper.Controller.TurnOffHeater(0);
		}

		private void JunctionExecute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Junction);
			else
				_Instrument.TemperatureZones.Junction.Controller.TurnOffHeater(0);
		}

		private void LoopExecute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Loop);
			else
				_Instrument.TemperatureZones.Loop.Controller.TurnOffHeater(0);
		}

		private void OvenExecute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.Oven);
			else
				_Instrument.TemperatureZones.Oven.Controller.TurnOffHeater(0);
		}

		private void SubscribeToEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Subscribe(CommunicationEventCallBack);
		}

		private void TransferLineExecute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.TransferLine);
			else
				_Instrument.TemperatureZones.TransferLine.Controller.TurnOffHeater(0);
		}

		private void TransferLineTo7200Execute(object obj)
		{
			var param = GetBoolParameter(obj);
			if (param)
				TurnOnHeaterZone(_Instrument.TemperatureZones.TransferLineTo7200);
			else
				_Instrument.TemperatureZones.TransferLineTo7200.Controller.TurnOffHeater(0);
		}

		/// <summary>
		/// The maximum is set before the setpoint. Setpoint is read at this moment, so a later
		/// change to it does not reach a zone that is already on until that zone's command runs
		/// again.
		/// </summary>
		private void TurnOnHeaterZone(Belrador.SL2.Interfaces.ITemperatureZone<double> heater)
		{
			heater.Controller.SetHeaterMax(HEATER_MAX);
			heater.Controller.SetSetpoint(Setpoint);
		}

		private void UnsubscribeFromEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Unsubscribe(CommunicationEventCallBack);
		}

		#region IDisposable Implementation

		~DiagnosticsTemperatureZonesViewModel()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Repeat calls return early; from the finalizer (disposing false) only the flag is set and
		/// the subscription stays.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if (_Disposed) return;

			if (disposing)
			{
				UnsubscribeFromEvents();
			}
			_Disposed = true;
		}

		#endregion
	}
}
