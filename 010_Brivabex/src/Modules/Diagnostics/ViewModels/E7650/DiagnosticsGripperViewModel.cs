/*
 * Exposes four robot gripper actions (raise, lower, on, off) as bindable commands for a
 * diagnostics view, and each one forwards to the instrument's robot command set. The commands are
 * enabled only while the instrument reports that it is communicating. A subscription to the
 * communication event makes them re-query that state on every change. An exception from a robot
 * call is caught and its message published through the error publisher, so it never reaches the
 * view. Dispose removes the subscription and disposes the publisher.
 */
using System;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Instruments.AutoSamplers.E7650.Directories;
using Belrador.Logging;
using Belrador.MVVM.Commands;
using Belrador.MVVM.ViewModels.Base;
using Belrador.SLX.Events;
using Brivabex.Models.Instruments.E7650;
using Prism.Events;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
	public class DiagnosticsGripperViewModel : BelradorViewModelBase
	{
		#region Fields
		private ErrorPublisher _ErrorPublisher;
		private readonly InstrumentE7650 _Instrument;

		private bool _Disposed;
		#endregion

		/// <summary>
		/// Passes a null aggregator and leaves the instrument null, so CanExecute returns false and
		/// no subscription or command is created.
		/// </summary>
		public DiagnosticsGripperViewModel() : base(null)
		{
			if (IsDesignTime)
			{}
		}

		internal DiagnosticsGripperViewModel(IEventAggregator eventAggregator, InstrumentE7650 instrument) : base(eventAggregator)
		{
			_Instrument = instrument;
			_ErrorPublisher = new ErrorPublisher(eventAggregator, "FixedPositionsViewModel", "Default");

			SubscribeToEvents();

			GripperUpCommand = new BelradorCommand(GripperUpExecute, CanExecute);
			GripperDownCommand = new BelradorCommand(GripperDownExecute, CanExecute);
			GripperOnCommand = new BelradorCommand(GripperOnExecute, CanExecute);
			GripperOffCommand = new BelradorCommand(GripperOffExecute, CanExecute);
		}

		#region Themed Field DependentProperty 
		public BelradorCommand GripperDownCommand { get; private set; }
		
		public BelradorCommand GripperOffCommand { get; private set; }

		public BelradorCommand GripperOnCommand { get; private set; }

		public BelradorCommand GripperUpCommand { get; private set; }

		#endregion

		private bool CanExecute(object arg)
		{
			// With a null instrument the null-conditional yields null, and the fallback turns that
			// into false instead of throwing.
			return _Instrument?.IsCommunicating ?? false;
		}

		/// <summary>
		/// Runs on each communication event and ignores its arguments; every command then
		/// re-evaluates CanExecute, so its enabled state follows the current IsCommunicating value.
		/// </summary>
		private void CommunicationEventCallBack(MultiUnicardCommunicationEventArgs obj)
		{
			GripperUpCommand.RaiseCanExecuteChanged();
			GripperDownCommand.RaiseCanExecuteChanged();
			GripperOnCommand.RaiseCanExecuteChanged();
			GripperOffCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Execution for gripper down.
		/// </summary>
		/// <param name="obj"></param>
		private void GripperDownExecute(object obj)
		{
			try
			{
				_Instrument.RobotCommands.LowerGripper(string.Empty);
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue(e.Message);
				// Only a failed lower-gripper call is also written to the debug log, under the
				// "GripperDiagnostics" tag; the other three handlers only publish the message.
				DebugLog.WriteToLog(Paths.Current.Logs, e, "GripperDiagnostics");
			}
		}

		private void GripperOffExecute(object obj)
		{
			try
			{
				_Instrument.RobotCommands.GripperOff();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue(e.Message);
			}
		}

		private void GripperOnExecute(object obj)
		{
			try
			{
				_Instrument.RobotCommands.GripperOn();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		/// <summary>
		/// Execution for gripper up.
		/// </summary>
		/// <param name="obj"></param>
		private void GripperUpExecute(object obj)
		{
			try
			{
                _Instrument.RobotCommands.RaiseGripper();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		private void SubscribeToEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Subscribe(CommunicationEventCallBack);
		}

		private void UnsubscribeFromEvents()
		{
			EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>()
				.Unsubscribe(CommunicationEventCallBack);
		}

		#region IDisposable Implementation

		~DiagnosticsGripperViewModel()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Unsubscribing first stops the callback from running against commands after disposal. The
		/// shared instrument passed in is left to the program, which shuts it down.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			// Repeat calls return here, so the publisher is disposed at most once.
			if (_Disposed) return;

			if (disposing)
			{
				UnsubscribeFromEvents();
				_ErrorPublisher?.Dispose();
			}
			// From the finalizer (disposing false) the subscription and publisher are not touched;
			// the reference is only dropped.
			_ErrorPublisher = null;
			_Disposed = true;
		}

		#endregion
	}
}
