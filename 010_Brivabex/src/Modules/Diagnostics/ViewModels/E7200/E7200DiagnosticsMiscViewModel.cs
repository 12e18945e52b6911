/*
 * Turns diagnostic toggle commands into direct writes on the instrument. The targets are two
 * status LEDs, the two GC start outputs, the stream, trap and loop rotary valves, and the
 * proportional valve DAC. All nine commands share one CanExecute that reads whether the 7200 is
 * communicating, so they enable and disable together. Each handler turns its argument into text
 * and parses it as a boolean, and does nothing when parsing fails. Only the internal constructor,
 * given both an instrument and a master cryo test process, runs Initialize to build the commands.
 */
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Common.Modules.Process.Commands;
using Belrador.IMS.RotaryValvePositions;
using Belrador.IMS.RotaryValvePositions.EightPort;
using Belrador.MVVM.Commands;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Diagnostics.Collections.DropDownOptions;
using Brivabex.Modules.Diagnostics.Modules.MasterCryoTest.Process;
using Brivabex.Models.Instruments;
using Belrador.Logging;
using Brivabex.Infrastructure;
using Prism.Events;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7200
{
    public class E7200DiagnosticsMiscViewModel : DiagnosticsViewModelBase
    {
        #region Fields

        /// <summary>
        /// Assigned only by the internal constructor; every handler and CanExecute reads the
        /// instrument through it.
        /// </summary>
        private readonly Instrument _Instrument;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the instrument, the process and all command properties unset; Initialize is not
        /// called here.
        /// </summary>
        public E7200DiagnosticsMiscViewModel() { }
        /// <summary>
        /// Either argument being null throws ArgumentNullException before Initialize runs, so
        /// commands are only built once both references are stored.
        /// </summary>
        internal E7200DiagnosticsMiscViewModel(IEventAggregator eventAggregator, Instrument instrument, MasterCryoTestProcess masterCryoTestProcess)
            : base(eventAggregator)
        {
            _Instrument = instrument ??
                throw new ArgumentNullException("Instrument is null");

            MasterCryoTestCommands = masterCryoTestProcess ??
                throw new ArgumentNullException("masterCryoTestProcess");

            Initialize();
        }

        #endregion

        #region Properties

        public BelradorCommand StatusLight1Command { get; private set; }

        public BelradorCommand StatusLight2Command { get; private set; }

        public BelradorCommand StartGCACommand { get; private set; }

        public BelradorCommand StartGCBCommand { get; private set; }

        public BelradorCommand StreamCommand { get; private set; }

        public BelradorCommand TrapCommand { get; private set; }

        public BelradorCommand LoopCommand { get; private set; }

        public BelradorCommand OffCommand { get; private set; }

        public BelradorCommand PVCommand { get; private set; }

        /// <summary>
        /// Exposes the master cryo test process through its IProcessCommands interface, set once by
        /// the internal constructor.
        /// </summary>
        public IProcessCommands MasterCryoTestCommands { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Binds each command to its own handler and the shared CanExecute; it runs after
        /// _Instrument is assigned because CanExecute reads it.
        /// </summary>
        private void Initialize()
        {
            StatusLight1Command =
                new BelradorCommand(StatusLight1CommandExecute, CanExecute);

            StatusLight2Command =
                new BelradorCommand(StatusLight2CommandExecute, CanExecute);

            StartGCACommand =
                new BelradorCommand(StartGCACommandExecute, CanExecute);

            StartGCBCommand =
                new BelradorCommand(StartGCBCommandExecute, CanExecute);

            StreamCommand =
                new BelradorCommand(StreamCommandExecute, CanExecute);

            TrapCommand =
                new BelradorCommand(TrapCommandExecute, CanExecute);

            LoopCommand =
                new BelradorCommand(LoopCommandExecute, CanExecute);

            OffCommand =
                new BelradorCommand(OffCommandExecute, CanExecute);

            PVCommand =
                new BelradorCommand(PVCommandExecute, CanExecute);
        }

        /// <summary>
        /// Enablement follows live communication state, so the result can change between calls
        /// without any command being rebuilt.
        /// </summary>
        private bool CanExecute(object arg) =>
            _Instrument.Communication.Is7200Communicating;

        private void StatusLight1CommandExecute(object arg)
        {
            // For example "True" or "true" lights the Preconcentrating LED, "False" turns it off,
            // and any other text leaves it as it was.
            if (bool.TryParse(arg.ToString(), out bool result))
                _Instrument.LEDs.Preconcentrating = result;
        }

        private void StatusLight2CommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
                _Instrument.LEDs.Pressurizing = result;
        }

        private void StartGCACommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
                _Instrument.GCReady.GCStartA = result;
        }

        private void StartGCBCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
                _Instrument.GCReady.GCStartB = result;
        }

        private void StreamCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
            {
                // True selects the stream valve; false does not just deselect it but sends the
                // controller to the Off valve.
                if (result)
                    _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Stream);
                else
                    _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Off);
            }
        }

        private void TrapCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
            {
                if (result)
                    _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Trap);
                else
                    _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Off);
            }
        }

        private void LoopCommandExecute(object arg)
        {
            // Unlike the other valve toggles, this one returns early when the base E7200Value is
            // E7200Types.Is7200, and it is the only handler that catches exceptions.
            if (E7200Value == E7200Types.Is7200)
                return;

            try
            {
                if (bool.TryParse(arg.ToString(), out bool result))
                {
                    if (result)
                        _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Loop);
                    else
                        _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Off);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the valve controller is published as its message through
                // ErrorPublisher instead of escaping the command.
                ErrorPublisher.SetValue(ex.Message);
            }
        }

        private void OffCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
            {
                // Only a true argument acts; false and unparsable input leave the valves
                // unchanged.
                if (result)
                    _Instrument.Instrument7200.RotaryValveController.SetValve(RotaryValveTypes.Off);
            }
        }

        private void PVCommandExecute(object arg)
        {
            if (bool.TryParse(arg.ToString(), out bool result))
            {
                // Only two DAC values are ever written by this command: 255 for true and 0 for
                // false.
                if (result)
                    _Instrument.Instrument7200.Valves.ProportionalValveDAC = 255;
                else
                    _Instrument.Instrument7200.Valves.ProportionalValveDAC = 0;
            }
        }

        #endregion
    }
}
