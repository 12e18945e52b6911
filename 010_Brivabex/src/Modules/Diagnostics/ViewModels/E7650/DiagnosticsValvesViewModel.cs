/*
 * Builds the 7650 valve diagnostics panel with toggle commands for eight valves and start and stop
 * commands for the GC. Each valve toggle reads the matching flag from the instrument's valves and
 * writes back its opposite. A separate ValvesViewModel, built from the same event aggregator,
 * gives the view its valve state. Every command is gated by the instrument's IsCommunicating flag.
 * A communication event subscription re-raises CanExecuteChanged on all ten commands so the
 * buttons update when the link changes. Dispose removes that subscription.
 */
using Belrador.SL2.Controllers;
using Belrador.SLX.Events;
using System;
using Belrador.MVVM.Commands;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7650
{
    /// <summary>
    /// It holds an event subscription, so it must be disposed to stop receiving communication
    /// events.
    /// </summary>
    public class DiagnosticsValvesViewModel : Belrador.MVVM.ViewModels.Base.BelradorViewModelBase, IDisposable
    {
        private readonly Brivabex.Models.Instruments.E7650.InstrumentE7650 _Instrument;
        private bool _Disposed;

        #region Constructor(s)

        /// <summary>
        /// The design-time branch and the runtime path both leave the instrument and every command
        /// unset.
        /// </summary>
        public DiagnosticsValvesViewModel()
        {
            if (IsDesignTime)
            {
                return;
            }
        }


        internal DiagnosticsValvesViewModel(Prism.Events.IEventAggregator eventAggregator, Brivabex.Models.Instruments.E7650.InstrumentE7650 instrument)
            : base(eventAggregator)
        {
            // In design mode the early return leaves the instrument, Valves and all commands null.
            if (IsDesignTime)
            {
                return;
            }

            _Instrument = instrument;
            // Built from the event aggregator alone; the toggle commands below write to the
            // instrument's own Valves, not to this object.
            Valves = new ValvesViewModel(eventAggregator);
            // Subscribes before the commands are assigned.
            SubscribeToEvents();
            V1ToggleCommand = new BelradorCommand(V1ToggleExecute, CanExecute);
            V2ToggleCommand = new BelradorCommand(V2ToggleExecute, CanExecute);
            V3ToggleCommand = new BelradorCommand(V3ToggleExecute, CanExecute);
            V4ToggleCommand = new BelradorCommand(V4ToggleExecute, CanExecute);
            V5ToggleCommand = new BelradorCommand(V5ToggleExecute, CanExecute);
            V6ToggleCommand = new BelradorCommand(V6ToggleExecute, CanExecute);
            V7ToggleCommand = new BelradorCommand(V7ToggleExecute, CanExecute);
            V8ToggleCommand = new BelradorCommand(V8ToggleExecute, CanExecute);
            GCStartCommand = new BelradorCommand(GCStartExecute, CanExecute);
            GCStopCommand = new BelradorCommand(GCStopExecute, CanExecute);
        }

        #endregion Constructor(s)

        #region Event Handling
        private void SubscribeToEvents()
        {
            // With a null aggregator no subscription is made and no error is raised.
            EventAggregator?.GetEvent<MultiUnicardCommunicationEvent>().Subscribe(CommunicationEventCallBack);
        }


        private void UnsubscribeFromEvents()
        {
            // Removes the same method group that was subscribed, so the handler stops firing after
            // this call.
            EventAggregator?.GetEvent <MultiUnicardCommunicationEvent>().Unsubscribe(CommunicationEventCallBack);
        }

        #endregion Event Handling

        #region Properties
        public ValvesViewModel Valves
        {
            get;
            private set;
        }
        
        #region Commands
        public BelradorCommand GCStartCommand { get; private set; }
        public BelradorCommand GCStopCommand { get; private set; }
        public BelradorCommand V1ToggleCommand { get; private set; }
        public BelradorCommand V2ToggleCommand { get; private set; }
        public BelradorCommand V3ToggleCommand { get; private set; }
        public BelradorCommand V4ToggleCommand { get; private set; }
        public BelradorCommand V5ToggleCommand { get; private set; }
        public BelradorCommand V6ToggleCommand { get; private set; }
        public BelradorCommand V7ToggleCommand { get; private set; }
        public BelradorCommand V8ToggleCommand { get; private set; }
        #endregion Commands
        #endregion Properties

        #region Event Callbacks
        /// <summary>
        /// The event arguments are ignored; every event makes each command query CanExecute again.
        /// </summary>
        private void CommunicationEventCallBack(MultiUnicardCommunicationEventArgs obj)
        {
            V1ToggleCommand.RaiseCanExecuteChanged();
            V2ToggleCommand.RaiseCanExecuteChanged();
            V3ToggleCommand.RaiseCanExecuteChanged();
            V4ToggleCommand.RaiseCanExecuteChanged();
            V5ToggleCommand.RaiseCanExecuteChanged();
            V6ToggleCommand.RaiseCanExecuteChanged();
            V7ToggleCommand.RaiseCanExecuteChanged();
            V8ToggleCommand.RaiseCanExecuteChanged();
            GCStartCommand.RaiseCanExecuteChanged();
            GCStopCommand.RaiseCanExecuteChanged();
        }
        #endregion Event Callbacks

        #region Commands
        /// <summary>
        /// Same condition for all ten commands.
        /// </summary>
        private bool CanExecute(object obj)
        {
            return _Instrument.IsCommunicating;
        }

        private void GCStartExecute(object obj)
        {
            _Instrument.GCReady.StartGC();
        }

        private void GCStopExecute(object obj)
        {
            _Instrument.GCReady.StopGC();
        }

        private void V1ToggleExecute(object arg)
        {
            // The command argument is ignored; the new state is always the opposite of the current
            // LoopValve flag.
            if (_Instrument.Valves.LoopValve)
            {
                _Instrument.Valves.LoopValve = false;
            }
            else
            {
                _Instrument.Valves.LoopValve = true;
            }
        }

        /// <summary>
        /// The same read-and-invert pattern repeats for each valve command below, on its own flag.
        /// </summary>
        private void V2ToggleExecute(object obj)
        {
            if (_Instrument.Valves.Pressurize)
            {
                _Instrument.Valves.Pressurize = false;
            }
            else
            {
                _Instrument.Valves.Pressurize = true;
            }
        }

        private void V3ToggleExecute(object obj)
        {
            if (_Instrument.Valves.Sample)
            {
                _Instrument.Valves.Sample = false;
            }
            else
            {
                _Instrument.Valves.Sample = true;
            }
        }

        private void V4ToggleExecute(object obj)
        {
            if (_Instrument.Valves.IntStd)
            {
                _Instrument.Valves.IntStd = false;
            }
            else
            {
                _Instrument.Valves.IntStd = true;
            }
        }

        private void V5ToggleExecute(object obj)
        {
            if (_Instrument.Valves.BV1)
            {
                _Instrument.Valves.BV1 = false;
            }
            else
            {
                _Instrument.Valves.BV1 = true;
            }
        }

        private void V6ToggleExecute(object obj)
        {
            if (_Instrument.Valves.BV2)
            {
                _Instrument.Valves.BV2 = false;
            }
            else
            {
                _Instrument.Valves.BV2 = true;
            }
        }

        private void V7ToggleExecute(object obj)
        {
            if (_Instrument.Valves.BV3)
            {
                _Instrument.Valves.BV3 = false;
            }
            else
            {
                _Instrument.Valves.BV3 = true;
            }
        }

        private void V8ToggleExecute(object obj)
        {
            if (_Instrument.Valves.BV4)
            {
                _Instrument.Valves.BV4 = false;
            }
            else
            {
                _Instrument.Valves.BV4 = true;
            }
        }
        #endregion Commands

        #region Destructor
        /// <summary>
        /// Passes false, so the finalizer never unsubscribes from events.
        /// </summary>
        ~DiagnosticsValvesViewModel()
        {
            Dispose(false);
        }
        #endregion Destructor

        #region Dispose
        /// <summary> 
        ///     Performs application-defined tasks associated with
        ///     freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Once disposal has run, the finalizer is not needed, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Standard Dispose pattern with boolean value indicating whether or not
        ///     the method was called programmatically or in response to the finalizer call.
        /// </summary>
        /// <param name="disposing">
        ///     If set to true then the method has been called directly or indirectly
        ///     by a user's code.  Managed and unmanaged resources can be disposed. 
        ///     If set to false then the method has been called by the 
        ///     runtime from inside the finalizer so only unmanaged resources should
        ///     be disposed.
        /// </param>
        /// <remarks>
        ///     If the disposing parameter equals false then the method has been called by
        ///     the runtime from inside the finalize method.  You should not refrence (access)
        ///     any managed object in the finalizer.
        /// </remarks>
        public virtual void Dispose(bool disposing)
        {
            // Calling it again does nothing, so repeated Dispose calls are harmless.
            if (_Disposed)
            {
                return;
            }

            // Unsubscribing runs only on an explicit Dispose, never from the finalizer.
            if (disposing)
            {
                UnsubscribeFromEvents();
            }

            _Disposed = true;
        }
        #endregion Dispose
    }
}
