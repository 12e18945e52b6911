/*
 * Base for a runnable process. The start command calls PerformProcessWrapper, which resets the
 * stop and exception state and publishes a start time. It then runs OnProcessStart, the abstract
 * PerformProcess and OnProcessEnd, storing any exception in Exception instead of throwing. Derived
 * classes run timer steps through PerformWork, which holds the live step in _Step so the skip,
 * stop and continue commands can flag it. StartSubProcess forwards those commands to a nested
 * process linked to the top-level parent. Changes to the start command's IsBusy raise
 * IsGroupBusyChanged, which ProcessGroupIsBusyEnforcer uses to enable or disable start across a
 * group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.ApplicationStatus.ViewModels;
using Belrador.Common.Modules.Process.Commands;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.StepStatus.Models;
using Belrador.Common.Modules.Timers;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models.Base;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.Common.Modules.Process
{
	/// <summary>
	/// The debugger steps over this class's members unless a breakpoint is set inside them.
	/// </summary>
	[DebuggerStepThrough()]
	public abstract class ProcessBase : EventAggregatorBindableBase, IProcessStatus, IProcessCommands
	{
		#region Static Fields

		/// <summary>
		/// These caches are shared by all instances, so each type's group and name are computed
		/// once and then reused.
		/// </summary>
		private static readonly Dictionary<Type, string> _ProcessGroupByTypeCache = new Dictionary<Type, string>();
		private static readonly Dictionary<Type, string> _ProcessNameByTypeCache = new Dictionary<Type, string>();

		#endregion

		#region Fields

		/// <summary>
		/// Tracks continue-enabled for this process's name and group. Its property changes switch
		/// ContinueCommand on or off.
		/// </summary>
		private readonly IsContinueEnabledViewModel _IsContinueEnabledViewModel;

		private readonly ProcessCommands _ProcessCommands;

		private readonly ProcessStartTimePublisher _ProcessStartTimePub;

		/// <summary>
		/// Set on a child only by StartSubProcess. When it is non-null, the child reports the
		/// parent's busy state and skips start-time publishing.
		/// </summary>
		private ProcessBase _ParentProcess;

		/// <summary>
		/// Holds the step currently inside PerformWork and is null otherwise, so command handlers
		/// flag only a live step.
		/// </summary>
		private TimerBase _Step;

		/// <summary>
		/// Holds the nested process that StartSubProcess is running. It is cleared when that call
		/// returns.
		/// </summary>
		private ProcessBase _SubProcess;

		private bool _Disposed;

		#endregion

		#region Constructors

		/// <summary>
		/// Name is the runtime type's name and the group is its assembly's simple name. For
		/// example, class ScanProcess in assembly "Tools.Scan" gives Name "ScanProcess" and group
		/// "Tools.Scan".
		/// </summary>
		public ProcessBase(IEventAggregator eventAggregator, bool enforceOnlyOneProcessBusyPerGroup = true) :
			base(eventAggregator)
		{
			var type = GetType();
			Name = GetProcessName(type);
			ProcessGroup = GetProcessGroup(type);
			_ProcessStartTimePub = new ProcessStartTimePublisher(eventAggregator, Name, ProcessGroup);
			ProcessStatusPublisher = new ProcessStatusPublisher(EventAggregator, Name, ProcessGroup);
			_ProcessCommands = new ProcessCommands(PerformProcessWrapper, SkipCommandExecute,
				StopCommandExecute, ContinueCommandExecute);
			_ProcessCommands.StartCommand.PropertyChanged += StartCommand_PropertyChanged;
			_IsContinueEnabledViewModel = new IsContinueEnabledViewModel(EventAggregator, Name, true,
				ProcessGroup, true);
			_IsContinueEnabledViewModel.PropertyChanged += IsContinueEnabledViewModel_PropertyChanged;
			// Without this registration, this process's busy state never disables other start
			// commands in its group.
			if (enforceOnlyOneProcessBusyPerGroup) ProcessGroupIsBusyEnforcer.AddProcessToGroup(this);
			BelradorProcessAggregator.AddProcessToGroup(this);
		}

		/// <summary>
		/// A busy change is sent both to bindings and to the group enforcer.
		/// </summary>
		private void StartCommand_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsBusy")
			{
				RaisePropertyChanged("IsBusy");
				RaiseIsGroupBusyChanged();
			}
		}

		/// <summary>
		/// The group defaults to "Default", and a new status publisher is built for the given name
		/// and group.
		/// </summary>
		public ProcessBase(IEventAggregator eventAggregator, string name, string processGroup = "Default", bool enforceOnlyOneProcessBusyPerGroup = true) :
			this(eventAggregator, name, processGroup, new ProcessStatusPublisher(eventAggregator, name, processGroup), enforceOnlyOneProcessBusyPerGroup)
		{ }

		/// <summary>
		/// The caller supplies the name, group and status publisher instead of having them derived
		/// from the type.
		/// </summary>
		public ProcessBase(IEventAggregator eventAggregator, string name, string processGroup, IProcessStatusPublisher processStatusPublisher,
			bool enforceOnlyOneProcessBusyPerGroup = true) :
				base(eventAggregator)
		{
			Name = name;
			ProcessGroup = processGroup;
			_ProcessStartTimePub = new ProcessStartTimePublisher(eventAggregator, Name, ProcessGroup);
			ProcessStatusPublisher = processStatusPublisher;
			_ProcessCommands = new ProcessCommands(PerformProcessWrapper, SkipCommandExecute,
				StopCommandExecute, ContinueCommandExecute);
			_ProcessCommands.StartCommand.PropertyChanged += StartCommand_PropertyChanged;
			_IsContinueEnabledViewModel = new IsContinueEnabledViewModel(EventAggregator, Name, true,
				ProcessGroup, true);
			_IsContinueEnabledViewModel.PropertyChanged += IsContinueEnabledViewModel_PropertyChanged;
			if (enforceOnlyOneProcessBusyPerGroup) ProcessGroupIsBusyEnforcer.AddProcessToGroup(this);
			BelradorProcessAggregator.AddProcessToGroup(this);
		}

		#endregion

		#region Properties

		public BelradorCommand ContinueCommand => _ProcessCommands.ContinueCommand;

		public TimeSpan Elapsed => ProcessStatusPublisher.Elapsed;

		public string Error => ProcessStatusPublisher.Error;
		public Exception Exception { get; set; }

		#endregion

		public string InstanceID { get; set; }
		/// <summary>
		/// A sub-process reports its top-level parent's busy state. A top-level process reports its
		/// start command's state, or false when commands are absent.
		/// </summary>
		public bool IsBusy => IsSubProcess ? _ParentProcess.IsBusy : _ProcessCommands?.IsBusy ?? false;

		#region Properties

		public bool IsStopped { get; private set; }

		public string Name { get; }
		public string ProcessGroup { get; }

		protected IProcessStatusPublisher ProcessStatusPublisher { get; private set; }

		public BelradorCommand SkipCommand => _ProcessCommands.SkipCommand;
		public BelradorCommand StartCommand => _ProcessCommands.StartCommand;
		public string Status => ProcessStatusPublisher.Status;

		public BelradorCommand StopCommand => _ProcessCommands.StopCommand;

		/// <summary>
		/// With Name "Scan" and InstanceID "2", this gives "Scan 2". A null InstanceID gives "Scan
		/// " with a trailing space.
		/// </summary>
		public string UniqueName => Name + " " + InstanceID;
		#endregion

		#region Methods

		public virtual void DisableAllCommands() => _ProcessCommands.DisableAllCommands();

		public virtual void EnableAllCommands() => _ProcessCommands.EnableAllCommands();

		public void DisableStartCommand() => _ProcessCommands.StartCommand.Disable();
		public void EnableStartCommand() => _ProcessCommands.StartCommand.Enable();

		/// <summary>
		/// Falls back to the type name when Name is null or empty.
		/// </summary>
		public override string ToString() => !string.IsNullOrEmpty(Name) ? Name : base.ToString();

		protected void ClearAll() => ProcessStatusPublisher.ClearAll();

		protected virtual void OnProcessStoppedByCommand()
		{
		}

		/// <exception cref="System.ArgumentNullException">step</exception>
		protected virtual bool PerformWork(TimerBase step)
		{
			// The method returns false without running the step once Stop has been issued. A
			// sub-process step gets the parent's status publisher. An exception thrown by the
			// step, or recorded on it, becomes Exception. _Step is cleared in finally so that
			// later commands do not touch a finished step.
			if (step == null) throw new ArgumentNullException(nameof(step));

			var performWorkResult = false;

			if (IsStopped) return performWorkResult;

			try
			{
				_Step = step;
				if (IsSubProcess)
				{
					_Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
				}

				performWorkResult = _Step.DoWork();
				if (_Step.Exception != null) Exception = _Step.Exception;
			}
			catch (Exception ex)
			{
				Exception = ex;
			}
			finally
			{
				_Step = null;
			}

			return performWorkResult;
		}

		/// <summary>
		/// The callback runs after the step whatever the result, including when the step was
		/// skipped because of IsStopped. onCallBack must not be null.
		/// </summary>
		protected bool PerformWork(TimerBase step, Action onCallBack)
		{
			var performWorkResult = false;

			performWorkResult = PerformWork(step);
			onCallBack.Invoke();

			return performWorkResult;
		}

		protected bool PerformWork(TimerBase step, Action<TimerBase> onCallBack)
		{
			var performWorkResult = false;

			performWorkResult = PerformWork(step);
			onCallBack.Invoke(step);

			return performWorkResult;
		}

		/// <summary>
		/// param is passed to the callback unchanged, and the step is not passed.
		/// </summary>
		protected bool PerformWork<T>(TimerBase step, Action<T> onCallBack, T param)
		{
			var performWorkResult = false;

			performWorkResult = PerformWork(step);
			onCallBack.Invoke(param);

			return performWorkResult;
		}

		public bool IsSubProcess => _ParentProcess != null;

		/// <exception cref="System.ArgumentNullException">step</exception>
		protected virtual bool PerformWorkIgnoreIsStopped(TimerBase step)
		{
			// Same as PerformWork, except the step still runs after Stop has been issued.
			if (step == null) throw new ArgumentNullException(nameof(step));

			var performWorkResult = false;

			try
			{
				_Step = step;
				if (IsSubProcess)
				{
					_Step.InjectIsContinueEnabledPublisher(_ParentProcess.ProcessStatusPublisher);
				}

				performWorkResult = _Step.DoWork();
				if (_Step.Exception != null) Exception = _Step.Exception;
			}
			catch (Exception ex)
			{
				Exception = ex;
			}
			finally
			{
				_Step = null;
			}

			return performWorkResult;
		}

		protected virtual void PublishStepItems(IEnumerable<StepItem> stepItems, int columnIndex = 0)
		{
			// A null list publishes nothing. The event carries Name and ProcessGroup so that
			// subscribers can filter.
			if (stepItems == null) return;
			EventAggregator?.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(stepItems, columnIndex, Name, ProcessGroup));
		}
		protected void SetElapsed(TimeSpan value) => ProcessStatusPublisher.SetElapsed(value);
		protected void SetError(string value) => ProcessStatusPublisher.SetError(value);
		protected void SetStatus(string value) => ProcessStatusPublisher.SetStatus(value);
		/// <summary>
		/// Runs the child synchronously. The parent link always points at the top-level process, so
		/// a grandchild links to the same root as its parent, and IsBusy and publisher injection
		/// resolve there. The child leaves both group registries so it is not counted separately. A
		/// null process throws ArgumentNullException, and _SubProcess is cleared even on failure.
		/// </summary>
		protected bool StartSubProcess(ProcessBase process, object args)
		{
			var processStatu = false;

			try
			{
				_SubProcess = process ?? throw new ArgumentNullException(nameof(process), $"{nameof(process)} cannot be null");
				if (IsSubProcess)
				{
					_SubProcess._ParentProcess = this._ParentProcess;
				}
				else
				{
					_SubProcess._ParentProcess = this;
				}

				ProcessGroupIsBusyEnforcer.RemoveProcessFromGroup(process);

				BelradorProcessAggregator.RemoveProcessFromGroup(process);

				processStatu = _SubProcess.PerformProcessWrapper(args);

				// The child's recorded exception is copied up so that the caller sees a failure
				// that was absorbed by the wrapper.
				if (_SubProcess?.Exception != null) Exception = _SubProcess.Exception;
			}
			catch
			{
				throw;
			}
			finally
			{
				_SubProcess = null;
			}

			return processStatu;
		}

		/// <summary>
		/// Flags the current step, then recurses into a running sub-process so that every live
		/// nested step is continued.
		/// </summary>
		private void ContinueCommandExecute(object arg)
		{
			if (_Step != null) _Step.IsContinued = true;
			if (_SubProcess != null) _SubProcess.ContinueCommandExecute(arg);
		}

		private string GetProcessGroup(Type type)
		{
			if (!_ProcessGroupByTypeCache.ContainsKey(type))
			{
				// Takes the text before the first comma of the assembly full name, which is its
				// simple name.
				var typeParts = type.Assembly.FullName.Split(',');
				var assemblyName = typeParts[0];
				_ProcessGroupByTypeCache.Add(type, assemblyName);
			}

			return _ProcessGroupByTypeCache[type];
		}

		private string GetProcessName(Type type)
		{
			if (!_ProcessNameByTypeCache.ContainsKey(type)) _ProcessNameByTypeCache.Add(type, type.Name);
			return _ProcessNameByTypeCache[type];
		}

		private void IsContinueEnabledViewModel_PropertyChanged(object sender,
			System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any property change re-reads IsContinueEnabled and mirrors it onto ContinueCommand.
			if (_IsContinueEnabledViewModel.IsContinueEnabled)
			{
				_ProcessCommands.EnableContinue();
			}
			else
			{
				_ProcessCommands.DisableContinue();
			}
		}

		/// <summary>
		/// Each phase has its own try block, so a failing OnProcessStart still lets PerformProcess
		/// run, and OnProcessEnd runs in every case. A later exception overwrites an earlier one in
		/// Exception. Only PerformProcess decides the result. The start time is published first and
		/// cleared with null at the end.
		/// </summary>
		protected bool PerformProcessWrapper(object arg)
		{
			IsStopped = false;
			Exception = null;

			SetProcessStartTime(DateTime.Now);
			var isSuccessful = false;
			try
			{
				OnProcessStart();
			}
			catch (Exception ex)
			{
				Exception = ex;
			}
			try
			{
				isSuccessful = PerformProcess(arg);
			}
			catch (Exception ex)
			{
				isSuccessful = false;
				Exception = ex;
			}

			try
			{
				OnProcessEnd();
			}
			catch (Exception ex)
			{
				Exception = ex;
			}
			SetProcessStartTime(null);
			return isSuccessful;
		}

		protected abstract bool PerformProcess(object arg);


		protected virtual void OnProcessStart()
		{

		}

		protected virtual void OnProcessEnd()
		{
		}

		/// <summary>
		/// Indicates the the busy status of the Process Group has changed.
		/// string argument represents process group name
		/// </summary>
		public event EventHandler<string> IsGroupBusyChanged;

		private void RaiseIsGroupBusyChanged()
		{
			IsGroupBusyChanged?.Invoke(this, ProcessGroup);
		}

		private void SetProcessStartTime(DateTime? processStartTime)
		{
			// Only the top-level process publishes a start time, and it covers the whole nested
			// run.
			if (IsSubProcess) return;
			_ProcessStartTimePub?.SetValue(processStartTime);
		}

		private void SkipCommandExecute(object arg)
		{
			if (_Step != null) _Step.IsSkipped = true;
			if (_SubProcess != null) _SubProcess.SkipCommandExecute(arg);
		}

		private void StopCommandExecute(object arg)
		{
			// The hook runs first, then the live step and any sub-process are flagged. IsStopped
			// makes later PerformWork calls return false until the next run resets it.
			OnProcessStoppedByCommand();
			if (_Step != null) _Step.IsStopped = true;
			if (_SubProcess != null) _SubProcess.StopCommandExecute(arg);
			IsStopped = true;
		}

		#endregion

		#region IDisposable

		~ProcessBase()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (_Disposed) return;

			// Managed cleanup happens only when disposing is true: group registration, the command
			// handler, commands, the publisher and any live step or sub-process.
			if (disposing)
			{
				ProcessGroupIsBusyEnforcer.RemoveProcessFromGroup(this);

				if (_ProcessCommands?.StartCommand != null)
				{
					_ProcessCommands.StartCommand.PropertyChanged -= StartCommand_PropertyChanged;
				}

				_ProcessCommands?.Dispose();
				_ProcessStartTimePub?.Dispose();
				_Step?.Dispose();
				_SubProcess?.Dispose();
			}

			_Disposed = true;
		}

		#endregion
	}
}
