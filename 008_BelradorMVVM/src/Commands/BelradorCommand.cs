/*
 * Runs a command's delegate on a BackgroundWorker, optionally handing it to the WPF application
 * dispatcher, and refuses new runs while the worker is busy. Execute starts the worker. DoWork and
 * RunWorkerCompleted each raise an IsBusy change, and a private wrapper watching the command's own
 * PropertyChanged turns that change into CanExecuteChanged, dispatched to the UI thread. Enable
 * and Disable use the same route through the name "_IsEnabled", and MonitorPropertyForCanExecute
 * adds other sources to it. Completed is raised through the dispatcher only after a run that threw
 * nothing. Dispose detaches the worker handlers and every watcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using BackgroundWorker = System.ComponentModel.BackgroundWorker;
using System.ComponentModel;
using Prism.Mvvm;
using Belrador.MVVM.Utils.DesignMode;

#pragma warning disable 1591

namespace Belrador.MVVM.Commands
{
    /// <summary>
    /// BindableBase supplies the PropertyChanged the command raises about itself, ICommand is what
    /// bindings call, and IDisposable releases the worker and the watcher subscriptions.
    /// </summary>
    public class BelradorCommand : BindableBase, ICommand, IDisposable
    {
        #region Fields

        /// <summary>
        /// Null when no can-execute delegate is given; CanExecute then checks only the enabled and
        /// busy state.
        /// </summary>
        protected readonly Func<object, bool> _canExecuteMethod;
        /// <summary>
        /// Every constructor stores the action as a Task-returning delegate whose task is already
        /// complete when the action returns.
        /// </summary>
        protected readonly Func<object, Task> _executeMethod;

        /// <summary>
        /// Created in Initialize and set to null by Dispose; its IsBusy backs the command's IsBusy.
        /// </summary>
        private BackgroundWorker _BackgroundWorker;
        /// <summary>
        /// When true, DoWork hands the action to the application dispatcher instead of running it
        /// on the worker thread.
        /// </summary>
        private readonly bool _IsPerformedOnUI;

        private bool _Disposed;
        /// <summary>
        /// Toggled by Enable and Disable; it starts true so a new command can run.
        /// </summary>
        private bool _IsEnabled = true;

        /// <summary>
        /// Watchers whose changes each raise CanExecuteChanged; MonitorPropertyForCanExecute
        /// rejects a second watcher for the same container and property name.
        /// </summary>
        private readonly List<BelradorCommandCanExecutePropertyWrapper>
            _CanExecutePropertiesToMonitor =
                new List<BelradorCommandCanExecutePropertyWrapper>();

        #endregion Fields

        #region Constructors

        public BelradorCommand(Action<object> executeMethod)
        {
            // Task.Delay(0) returns an already completed task, so the action has run synchronously
            // by the time the delegate returns.
            _executeMethod = (o) => { executeMethod(o); return Task.Delay(0); };
            _canExecuteMethod = null;
            _IsPerformedOnUI = false;

            Initialize();
        }

        public BelradorCommand(Action<object> executeMethod, bool isPerformedOnUI)
        {
            _executeMethod = (o) => { executeMethod(o); return Task.Delay(0); };
            _canExecuteMethod = null;
            _IsPerformedOnUI = isPerformedOnUI;

            Initialize();
        }

        public BelradorCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            _executeMethod = (o) => { executeMethod(o); return Task.Delay(0); };
            // Wrapping keeps _canExecuteMethod non-null whenever this overload is used, so
            // CanExecute calls the supplied delegate.
            _canExecuteMethod = (o) => canExecuteMethod(o);

            _IsPerformedOnUI = false;

            Initialize();
        }

        /// <summary>
        /// Subscribes the command to changes of one named property of an INotifyPropertyChanged
        /// source, so each change raises CanExecuteChanged; Initialize uses it to watch the command
        /// itself.
        /// </summary>
        public void MonitorPropertyForCanExecute(INotifyPropertyChanged propertyContainer, string propertyName)
        {
            var newItem = new BelradorCommandCanExecutePropertyWrapper(propertyContainer, propertyName);
            // Contains uses the wrapper's Equals, which compares hash codes built from the
            // container and the name, so registering the same pair twice keeps only the first.
            if (_CanExecutePropertiesToMonitor.Contains(newItem))
            {
                // The new wrapper subscribed to its container in its constructor, so it must be
                // disposed to detach again.
                newItem.Dispose();
                return;
            }

            newItem.PropertyChanged += CanExecutePropertyChangedWrapper_PropertyChanged;
            _CanExecutePropertiesToMonitor.Add(newItem);
        }

        private void CanExecutePropertyChangedWrapper_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCanExecuteChanged();
        }

        public BelradorCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod,
        bool isPerformedOnUI)
        {
            _executeMethod = (o) => { executeMethod(o); return Task.Delay(0); };
            _canExecuteMethod = (o) => canExecuteMethod(o);
            _IsPerformedOnUI = isPerformedOnUI;

            Initialize();
        }

        #endregion Constructors

        #region Methods

        public event EventHandler CanExecuteChanged;

        public event EventHandler Completed;

        public bool CanExecute(object parameter)
        {
            // Checked in order: disabled, then busy, then the caller's delegate; the delegate is
            // not consulted while a run is in progress.
            if (!_IsEnabled)
                return false;

            if (IsBusy)
                return false;

            return _canExecuteMethod == null ? true : _canExecuteMethod(parameter);
        }

        public void Execute(object parameter)
        {
            if (_executeMethod == null)
                return;

            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException when the worker is
            // already busy, so a second Execute during a run is silently ignored.
            if (IsBusy)
                return;

            // The parameter reaches DoWork as e.Argument.
            _BackgroundWorker.RunWorkerAsync(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            if (this.CanExecuteChanged == null)
                return;

            // Handlers run synchronously on the dispatcher with a null sender; with no current
            // application the event is not raised at all.
            InvokeOnUI(() => this.CanExecuteChanged(null, new EventArgs()));
        }

        private void RaiseCompleted()
        {
            if (Completed == null)
                return;

            // Same dispatcher route as CanExecuteChanged, so Completed handlers run on the UI
            // thread or not at all.
            InvokeOnUI(() => Completed(null, new EventArgs()));
            
        }

        /// <summary>
        /// Runs the action through the application dispatcher and tells whether it did; with no
        /// current application, or no WPF runtime (the test machines), nothing runs.
        /// </summary>
        private static bool InvokeOnUI(Action action)
        {
            bool isInvoked = false;
            // isInvoked stays false if the callback does not run or finds no dispatcher, which
            // tells DoWork to run the action itself.
            DesignModeHelper.RunWpf(() =>
            {
                var dispatcher = System.Windows.Application.Current?.Dispatcher;
                if (dispatcher == null)
                    return;

                // Invoke blocks the calling thread until the action finishes on the UI thread, and
                // an exception from the action propagates back to the caller.
                dispatcher.Invoke(action);
                isInvoked = true;
            });
            return isInvoked;
        }

        public void Disable()
        {
            _IsEnabled = false;
            // "_IsEnabled" is not a property name; it only has to match the name Initialize
            // monitors, so that this notification reaches CanExecuteChanged.
            RaisePropertyChanged("_IsEnabled");
        }

        public void Enable()
        {
            _IsEnabled = true;
            RaisePropertyChanged("_IsEnabled");
        }

        private void Initialize()
        {
            // The command watches its own PropertyChanged, so raising IsBusy or "_IsEnabled"
            // becomes CanExecuteChanged.
            MonitorPropertyForCanExecute(this, nameof(IsBusy));
            MonitorPropertyForCanExecute(this, "_IsEnabled");

            _BackgroundWorker = new BackgroundWorker()
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true
            };

            SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            if (_BackgroundWorker != null)
            {
                _BackgroundWorker.DoWork += BgMain_DoWork;
                _BackgroundWorker.ProgressChanged += BgMain_ProgressChanged;
                _BackgroundWorker.RunWorkerCompleted += BgMain_RunWorkerCompleted;
            }
        }

        private void UnsubscribeFromEvents()
        {
            if(_BackgroundWorker != null)
            {
                _BackgroundWorker.DoWork -= BgMain_DoWork;
                _BackgroundWorker.ProgressChanged -= BgMain_ProgressChanged;
                _BackgroundWorker.RunWorkerCompleted -= BgMain_RunWorkerCompleted;
            }
            
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The null-conditional read gives false before Initialize creates the worker and after
        /// Dispose sets it to null.
        /// </summary>
        public bool IsBusy { get => _BackgroundWorker?.IsBusy == true ? true : false; }

        #endregion Properties

        #region EventHandlers

        private void BgMain_DoWork(object sender, DoWorkEventArgs e)
        {
            // This is raised from the worker thread while IsBusy is already true, so listeners see
            // CanExecute return false; the resulting CanExecuteChanged is dispatched to the UI and
            // the worker waits for it.
            RaisePropertyChanged(nameof(IsBusy));

            // When performed on UI, the worker thread blocks until the dispatcher has finished the
            // action; otherwise, or with no application to dispatch to, the action runs on the
            // worker thread. The returned task is not awaited in either case.
            if (!_IsPerformedOnUI || !InvokeOnUI(() => _executeMethod(e.Argument)))
                _executeMethod?.Invoke(e.Argument);

            e.Result = true;
        }

        private void BgMain_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private void BgMain_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The worker has already cleared IsBusy when RunWorkerCompleted runs, so this
            // notification makes the command executable again.
            RaisePropertyChanged(nameof(IsBusy));
            // An exception thrown by the action arrives in e.Error; Completed is then skipped and
            // the exception is not rethrown here.
            if (e.Error != null)
                return;
            RaiseCompleted();
        }

        #endregion EventHandlers

        #region Dispose Pattern Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~BelradorCommand()
        {
            // The finalizer only marks the command disposed; subscriptions are not touched on this
            // path.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
                return;

            if (disposing)
            {
                // With the worker handlers detached, a run still finishing raises neither IsBusy
                // nor Completed afterwards.
                UnsubscribeFromEvents();

                // Each wrapper is detached from the command and disposed, which also detaches it
                // from its container, including the command itself.
                var toDispose = _CanExecutePropertiesToMonitor.ToList();
                foreach (var item in toDispose)
                {
                    item.PropertyChanged -= CanExecutePropertyChangedWrapper_PropertyChanged;
                    item.Dispose();
                }
                _CanExecutePropertiesToMonitor.Clear();

                if (_BackgroundWorker != null)
                    _BackgroundWorker.Dispose();
                _BackgroundWorker = null;
            }

            _Disposed = true;
        }

        #endregion Dispose Pattern Implementation
        
        /// <summary>
        /// Summary description for BelradorCommandCanExecutePropertyWrapper.
        /// </summary>
        private sealed class BelradorCommandCanExecutePropertyWrapper :
        BindableBase, IEquatable<BelradorCommandCanExecutePropertyWrapper>, IDisposable
        {
            /// <summary>
            /// Both stay null when the constructor rejects its arguments.
            /// </summary>
            private readonly string _PropertyName;
            private readonly INotifyPropertyChanged _PropertyContainer;

            private bool disposedValue = false;

            #region Constructors
            public BelradorCommandCanExecutePropertyWrapper(INotifyPropertyChanged propertyContainer, string propertyName)
            {
                // A null container or a blank name leaves the wrapper unsubscribed, so it never
                // raises anything.
                if (propertyContainer == null)
                    return;

                if (string.IsNullOrWhiteSpace(propertyName))
                    return;

                _PropertyContainer = propertyContainer;
                _PropertyName = propertyName;

                _PropertyContainer.PropertyChanged += _PropertyContainer_PropertyChanged;
            }
            #endregion Constructors


            #region Operator Overloads
            public static bool operator !=(BelradorCommandCanExecutePropertyWrapper item1,
            BelradorCommandCanExecutePropertyWrapper item2)
            {
                return !(item1 == item2);
            }

            public static bool operator ==(BelradorCommandCanExecutePropertyWrapper item1,
            BelradorCommandCanExecutePropertyWrapper item2)
            {
                // The object casts compare references, so testing for null does not re-enter this
                // operator.
                if ((object)item1 == null)
                {
                    return (object)item2 == null;
                }

                return item1.Equals(item2);
            }
            #endregion Operator Overloads

            #region Public Methods

            public bool Equals(BelradorCommandCanExecutePropertyWrapper other)
            {
                if ((object)other == null)
                    return false;

                //refs are the same, obj obviously equals other
                if ((object)this == (object)other)
                    return true;

                // Two distinct wrappers count as equal when their hash codes match.
                return GetHashCode() == other.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;

                if ((object)this == obj)
                    return true;

                var other = obj as BelradorCommandCanExecutePropertyWrapper;
                if ((object)other != null)
                    return Equals(other);

                return false;
            }

            /// <summary>
            /// Each step multiplies the running hash and adds one field's hash; a null field makes
            /// the int? sum null, which resets the hash to 0. A wrapper whose constructor rejected
            /// its arguments has both fields null, so both steps give 0; every such wrapper hashes
            /// to 0 and compares equal.
            /// </summary>
            public override int GetHashCode()
            {
                int runningHash = 1816595785;

                runningHash = ((runningHash * -1521134295) +
                        _PropertyContainer?.GetHashCode()) ?? 0;
                runningHash = ((runningHash * -1521134295) +
                        _PropertyName?.GetHashCode()) ?? 0;

                return runningHash;
            }
            #endregion Public Methods

            #region Event Handlers
            private void _PropertyContainer_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Re-raised under the fixed name "Changed"; the command's handler ignores the name
                // and raises CanExecuteChanged.
                if (e.PropertyName == _PropertyName)
                    RaisePropertyChanged("Changed");
            }

            #endregion Event Handlers



            #region IDisposable Support
            /// <summary>
            ///   Releases the resources used by this <see cref="BelradorCommandCanExecutePropertyWrapper" /> instance.
            /// </summary>
            /// <param name="disposing">
            ///   <c>true</c> to release both managed and unmanaged resources;
            ///   otherwise, <c>false</c> to release only unmanaged resources.
            /// </param>
            private void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        // Unsubscribing lets the container drop its reference to this wrapper.
                        if (_PropertyContainer != null)
                            _PropertyContainer.PropertyChanged -= _PropertyContainer_PropertyChanged;
                    }

                    disposedValue = true;
                }
            }

            /// <summary>
            ///   Releases the resources used by this <see cref="BelradorCommandCanExecutePropertyWrapper" /> instance.
            /// </summary>
            public void Dispose()
            {
                // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
                Dispose(true);
            }
            #endregion IDisposable Support
        }
    }

}
