/*
 * Provides oven diagnostics as commands: open and close the oven, move a vial into or out of it
 * for positions "B1" and "A2", and start or stop mixing. Each handler calls the instrument's robot
 * commands or mixing oven inside a try block and publishes the exception message on failure. The
 * move and remove handlers also write the exception to the debug log. A communication-event
 * subscription raises CanExecuteChanged on five of the commands. Dispose removes that subscription
 * and disposes the publisher.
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
	public class DiagnosticsOvenViewModel : BelradorViewModelBase, IDisposable
	{
		#region Fields
		private ErrorPublisher _ErrorPublisher;
		private readonly InstrumentE7650 _Instrument;

		private bool _Disposed;
		#endregion

		/// <summary>
		/// Sets no instrument, publisher or commands, and makes no subscription.
		/// </summary>
		public DiagnosticsOvenViewModel()
		{
			if (IsDesignTime)
			{}
		}

		internal DiagnosticsOvenViewModel(IEventAggregator eventAggregator, InstrumentE7650 instrument) : base(eventAggregator)
		{
			_Instrument = instrument;
			// The publisher's source name comes from nameof, so it follows the class name if the
			// class is renamed.
			_ErrorPublisher = new ErrorPublisher(eventAggregator, nameof(DiagnosticsOvenViewModel), "Default");

			// The subscription is made before the commands exist; the callback dereferences all
			// five commands it refreshes.
			SubscribeToEvents();

			OpenOvenCommand = new BelradorCommand(OpenOvenExecute);
			CloseOvenCommand = new BelradorCommand(CloseOvenExecute);
			MoveToOvenCommand = new BelradorCommand(MoveToOvenExecute);
			RemoveFromOvenCommand = new BelradorCommand(RemoveFromOvenExecute);
            MoveA2ToOvenCommand = new BelradorCommand(MoveA2ToOvenExecute);
            RemoveA2FromOvenCommand = new BelradorCommand(RemoveA2FromOvenExecute);
            MixCommand = new BelradorCommand(MixExecute);
		}

		#region Themed Field DependentProperty 
		public BelradorCommand CloseOvenCommand { get; private set; }
		
		public BelradorCommand MixCommand { get; private set; }

		public BelradorCommand MoveToOvenCommand { get; private set; }

		public BelradorCommand OpenOvenCommand { get; private set; }

		public BelradorCommand RemoveFromOvenCommand { get; private set; }

        public BelradorCommand MoveA2ToOvenCommand { get; private set; }

        public BelradorCommand RemoveA2FromOvenCommand { get; private set; }

        #endregion

        private void CloseOvenExecute(object obj)
		{
			try
			{ 
				_Instrument.RobotCommands.CloseOven();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
			}
		}

		/// <summary>
		/// Runs on each communication event and ignores its arguments; it refreshes only the five
		/// commands listed here.
		/// </summary>
		private void CommunicationEventCallBack(MultiUnicardCommunicationEventArgs obj)
		{
			OpenOvenCommand.RaiseCanExecuteChanged();
			CloseOvenCommand.RaiseCanExecuteChanged();
			MoveToOvenCommand.RaiseCanExecuteChanged();
			RemoveFromOvenCommand.RaiseCanExecuteChanged();
			MixCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Only "True" or "False" (any case) from the parameter starts or stops mixing; any other
		/// text, or a null parameter, does nothing. Failures are published as errors.
		/// </summary>
		private void MixExecute(object obj)
		{
			try
			{
				// obj?.ToString() turns a null parameter into null, which TryParse rejects.
				// Example: "true" starts mixing, "FALSE" stops it, and "1" does nothing.
				if (bool.TryParse(obj?.ToString(), out var paramBool))
				{
					// Mixing always starts at the fixed value 50.0. Failures from Start or Stop are
					// published like those of the other commands.
					if (paramBool)
						_Instrument.MixingOven.Start(50.0);
					else
						_Instrument.MixingOven.Stop();
				}
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue(e.Message);
			}
		}

		private void MoveToOvenExecute(object obj)
		{
			try
			{ 
				// "B1" is the position passed; MoveA2ToOvenExecute differs only in passing "A2".
				_Instrument.RobotCommands.MoveToOven("B1");
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
				// Failures of move and remove are also logged with the full exception under the
				// "GripperDiagnostics" tag; open, close and mix only publish the message.
				DebugLog.WriteToLog(Paths.Current.Logs, e, "GripperDiagnostics");
			}
		}

		/// <summary>
		/// Open the oven door.
		/// </summary>
		/// <param name="obj"></param>
		private void OpenOvenExecute(object obj)
		{
			try
			{ 
				_Instrument.RobotCommands.OpenOven();
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue(e.Message);			
            }
		}

		private void RemoveFromOvenExecute(object obj)
		{
			try
			{ 
				// Mirrors MoveToOvenExecute for "B1"; RemoveA2FromOvenExecute sends "A2" instead.
				_Instrument.RobotCommands.RemoveFromOven("B1");
			}
			catch (Exception e)
			{
				_ErrorPublisher.SetValue( e.Message);
				DebugLog.WriteToLog(Paths.Current.Logs, e, "GripperDiagnostics");
			}
		}

        private void MoveA2ToOvenExecute(object obj)
        {
            try
            {
                _Instrument.RobotCommands.MoveToOven("A2");
            }
            catch (Exception e)
            {
                _ErrorPublisher.SetValue(e.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, e, "GripperDiagnostics");
            }
        }

        private void RemoveA2FromOvenExecute(object obj)
        {
            try
            {
                _Instrument.RobotCommands.RemoveFromOven("A2");
            }
            catch (Exception e)
            {
                _ErrorPublisher.SetValue(e.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, e, "GripperDiagnostics");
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

		~DiagnosticsOvenViewModel()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the publisher; the shared instrument is left to the program, which shuts it
		/// down.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			// A second call returns at once, so the publisher is disposed and the handler removed
			// at most once.
			if (_Disposed) return;

			if (disposing)
			{
				UnsubscribeFromEvents();
				_ErrorPublisher?.Dispose();
			}
			// On the finalizer path (disposing false) the publisher is not disposed; the reference
			// is only cleared.
			_ErrorPublisher = null;
			_Disposed = true;
		}

		#endregion
	}
}
