/*
 * Bundles start, skip, stop and continue commands around delegates that the owner supplies. Start
 * runs the process delegate, and it is allowed unless an optional can-execute function says
 * otherwise. Skip and stop can run only while StartCommand reports IsBusy. Continue begins
 * disabled and changes only through EnableContinue and DisableContinue. IsBusy changes on
 * StartCommand are re-raised as this object's IsBusy until the object is disposed.
 */
using System;
using Belrador.MVVM.Commands;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Process.Commands
{
	public sealed class ProcessCommands : BindableBase, IDisposable, IProcessCommands
	{
		private readonly Func<object, bool> _Process;
		private Func<bool> _StartCanExecuteFunction;
		private bool _Disposed;

		public ProcessCommands(Func<object, bool> process, Action<object> skipCommandExecute, Action<object> stopCommandExecute, Action<object> continueCommandExecute)
		{
			_Process = process;
			StartCommand = new BelradorCommand(StartExecute, StartCanExecute);
			SkipCommand = new BelradorCommand(skipCommandExecute, SkipCanExecute);
			// Skip's can-execute reads the same StartCommand.IsBusy value that is monitored here.
			SkipCommand.MonitorPropertyForCanExecute(StartCommand, "IsBusy");
			StopCommand = new BelradorCommand(stopCommandExecute, StopCanExecute);
			StopCommand.MonitorPropertyForCanExecute(StartCommand, "IsBusy");
			ContinueCommand = new BelradorCommand(continueCommandExecute);
			// Continue has no can-execute delegate, so its state comes only from Enable and
			// Disable.
			ContinueCommand.Disable();
			StartCommand.PropertyChanged += StartCommand_PropertyChanged;
		}

		private void StartCommand_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "IsBusy")
				RaisePropertyChanged("IsBusy");
		}

		public void SetStartCanExecuteFunction(Func<bool> startCanExecuteFunction)
		{
			// Once a non-null function is stored, later calls are ignored. A null argument leaves
			// the slot open for a later call.
			if (_StartCanExecuteFunction == null) _StartCanExecuteFunction = startCanExecuteFunction;
		}

		public bool IsBusy => StartCommand.IsBusy;
		public BelradorCommand SkipCommand { get; private set; }

		public BelradorCommand StartCommand { get; private set; }

		public BelradorCommand StopCommand { get; private set; }

		public BelradorCommand ContinueCommand { get; private set; }

		public void DisableAllCommands()
		{
			StopCommand.Disable();
			SkipCommand.Disable();
			StartCommand.Disable();
		}

		public void EnableAllCommands()
		{
			StopCommand.Enable();
			SkipCommand.Enable();
			StartCommand.Enable();
		}

		public void EnableContinue()
		{
			ContinueCommand.Enable();
		}

		public void DisableContinue()
		{
			ContinueCommand.Disable();
		}

		/// <summary>
		/// This is false when StartCommand has not been assigned yet.
		/// </summary>
		private bool SkipCanExecute(object obj) => StartCommand?.IsBusy ?? false;

		private bool StartCanExecute(object obj)
		{
			// With no function set, start is always allowed.
			return _StartCanExecuteFunction?.Invoke() ?? true;
		}

		private void StartExecute(object obj)
		{
			// The process delegate's boolean result is discarded because a command action returns
			// nothing.
			_Process?.Invoke(obj);
		}

		private bool StopCanExecute(object obj) => StartCommand?.IsBusy ?? false;

		#region IDisposable

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public void Dispose(bool disposing)
		{
			// Repeated calls do nothing. The finalizer path (disposing false) only sets the flag.
			if (_Disposed) return;

			if (disposing)
			{
				if (StartCommand != null) StartCommand.PropertyChanged -= StartCommand_PropertyChanged;
			}

			_Disposed = true;
		}

		#endregion IDisposable
	}
}
