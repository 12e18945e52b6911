/*
 * Exposes diagnostic toggle commands that switch individual heater zones, fans and cryo traps of
 * the 7200 instrument on or off. Each command turns its argument into a bool with
 * GetBoolParameter, then either sets a fan flag on the instrument's valves or calls
 * SetHeaterOn/SetHeaterOff. SetHeaterOn writes a power limit byte and then a setpoint to the
 * zone's controller. The setpoint comes from the shared HeaterSetpoint property, clamped to
 * per-zone bounds, and the clamped value is written back to HeaterSetpoint. Every command is
 * enabled only while the 7200 reports that it is communicating.
 */
using Brivabex.Models.Instruments;
using Belrador.MVVM.Commands;
using Prism.Events;
using System;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Models;

namespace Brivabex.Modules.Diagnostics.ViewModels.E7200
{
    /// <summary>
    /// Every toggle command is built in Initialize, so only the internal constructor yields usable
    /// commands.
    /// </summary>
    public class E7200DiagnosticsHeatersViewModel : DiagnosticsViewModelBase
    {
        #region Constants
        // Max is 230 Celcius for heaters
        private const double MAX_SETPOINT = 230;
        /// <summary>
        /// Lower bound used by the heater-on commands; a setpoint below 70 is raised to 70 before
        /// it is sent.
        /// </summary>
        private const double MIN_HEATER_SETPOINT = 70;
        /// <summary>
        /// Lower bound of ValidateSetpoint, and both the upper and lower bound of the trap
        /// commands, which therefore always send -200.
        /// </summary>
        private const double MIN_SETPOINT = -200;
        #endregion Constants

        #region Private Members
        private readonly Instrument _Instrument;
        /// <summary>
        /// One value shared by every heater-on command; SetHeaterSetpointOn can overwrite it
        /// through the property setter when it clamps.
        /// </summary>
        private double _HeaterSetpoint;
        #endregion Private Members

        #region Constructor(s)
        /// <summary>
        /// Leaves _Instrument null and skips Initialize, so every command property stays null.
        /// </summary>
        public E7200DiagnosticsHeatersViewModel()
            : base()
        {
        }
        internal E7200DiagnosticsHeatersViewModel(IEventAggregator eventAggregator, Instrument instrument)
            : base(eventAggregator)
        {
            // A null instrument throws here, before Initialize runs, so no half-built commands can
            // exist.
            _Instrument = instrument ?? throw new ArgumentNullException("Instrument is null");
            Initialize();
        }
        #endregion Constructor(s)

        #region Properties

        /// <summary>
        /// Read afresh on each access, so every command acts on whatever zone set Instrument7200
        /// holds at that moment.
        /// </summary>
        private TemperatureZones _TemperatureZones => _Instrument.Instrument7200.TemperatureZones;

        #region Commands
        public BelradorCommand BackRotaryToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand C2ColumnFanToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand C2ColumnHeaterToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand C2TrapFanToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand C2TrapHeaterToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand FrontRotaryToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand GCLineToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand HeaterTrap1ToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand HeaterTrap2ToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand M1BulkHeadToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand M1FanToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand M2BulkHeadToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand M2FanToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand SampleLineToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand Trap1ToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand Trap2ToggleCommand
        {
            get;
            private set;
        }

        public BelradorCommand Trap3ToggleCommand
        {
            get;
            private set;
        }
        #endregion Commands

        #endregion Properties

        #region Methods

        #region Init(s)
        /// <summary>
        /// Every command shares one CanExecute, so all of them are enabled or disabled together.
        /// </summary>
        private void Initialize()
        {
            HeaterTrap1ToggleCommand = new BelradorCommand(HeaterTrap1ToggleCommandExecute, CanExecute);
            HeaterTrap2ToggleCommand = new BelradorCommand(HeaterTrap2ToggleCommandExecute, CanExecute);
            M1BulkHeadToggleCommand = new BelradorCommand(M1BulkHeadToggleCommandExecute, CanExecute);
            SampleLineToggleCommand = new BelradorCommand(SampleLineToggleCommandExecute, CanExecute);
            FrontRotaryToggleCommand = new BelradorCommand(FrontRotaryToggleCommandExecute, CanExecute);
            C2TrapHeaterToggleCommand = new BelradorCommand(C2TrapHeaterToggleCommandExecute, CanExecute);
            C2ColumnHeaterToggleCommand = new BelradorCommand(C2ColumnHeaterToggleCommandExecute, CanExecute);
            Trap1ToggleCommand = new BelradorCommand(Trap1ToggleCommandExecute, CanExecute);
            Trap2ToggleCommand = new BelradorCommand(Trap2ToggleCommandExecute, CanExecute);
            Trap3ToggleCommand = new BelradorCommand(Trap3ToggleCommandExecute, CanExecute);
            M1FanToggleCommand = new BelradorCommand(M1FanToggleCommandExecute, CanExecute);
            M2FanToggleCommand = new BelradorCommand(M2FanToggleCommandExecute, CanExecute);
            M2BulkHeadToggleCommand = new BelradorCommand(M2BulkHeadToggleCommandExecute, CanExecute);
            GCLineToggleCommand = new BelradorCommand(GCLineToggleCommandExecute, CanExecute);
            BackRotaryToggleCommand = new BelradorCommand(BackRotaryToggleCommandExecute, CanExecute);
            C2TrapFanToggleCommand = new BelradorCommand(C2TrapFanToggleExecute, CanExecute);
            C2ColumnFanToggleCommand = new BelradorCommand(C2ColumnFanToggleExecute, CanExecute);
        }
        #endregion Init(s)

        public double HeaterSetpoint
        {
            get
            {
                return _HeaterSetpoint;
            }
            set
            {
                // Passing through ValidateSetpoint caps every stored value to -200..230; for
                // example, setting 500 stores 230.
                SetProperty(ref _HeaterSetpoint, ValidateSetpoint(value));
            }
        }
        #region Commands

        private void BackRotaryToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            // The upper bound of 260 is above the 230 cap the setter already applies, so it never
            // lowers the value here.
            if (b)
                SetHeaterOn(_TemperatureZones.BackRotary, 260, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.BackRotary);
        }

        private void C2ColumnFanToggleExecute(object arg)
        {
            // A fan toggle writes the flag directly and sends no power limit or setpoint.
            _Instrument.Instrument7200.Valves.C2McctsFan = GetBoolParameter(arg);
        }

        private void C2ColumnHeaterToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            // Drives the CryoTrap3 zone, the same zone that Trap3ToggleCommand drives to -200.
            if (b)
                SetHeaterOn(_TemperatureZones.CryoTrap3, 240, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.CryoTrap3);
        }

        private void C2TrapFanToggleExecute(object arg)
        {
            _Instrument.Instrument7200.Valves.C2Fan = GetBoolParameter(arg);
        }

        private void C2TrapHeaterToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);
            
            if (b)
                SetHeaterOn(_TemperatureZones.C2Trap, 260, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.C2Trap);
        }

        /// <summary>
        /// Reads the communication flag on each query, so the result tracks the current link state.
        /// </summary>
        private bool CanExecute(object arg)
        {
            return _Instrument.Communication.Is7200Communicating;
        }

        private void FrontRotaryToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            // Example: with HeaterSetpoint at 230, this clamps to 165 and sends 165; with 20 it
            // raises the value to 70 and sends 70.
            if (b)
                SetHeaterOn(_TemperatureZones.FrontRotary, 165, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.FrontRotary);
        }

        private void GCLineToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
                SetHeaterOn(_TemperatureZones.GCTransferLine, 150, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.GCTransferLine);
        }

        private bool GetBoolParameter(object arg)
        {
            // A null argument or text that bool.TryParse rejects yields false, so an unrecognized
            // argument takes the off branch. A boxed true gives "True", which parses.
            if (!bool.TryParse(arg?.ToString(), out bool b)) return false;
            
            return b;
        }

        private void HeaterTrap1ToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            // Passing true selects the 255 power limit instead of 127.
            if (b)
                SetHeaterOn(_TemperatureZones.Trap1, MAX_SETPOINT, MIN_HEATER_SETPOINT, true);
            else
                SetHeaterOff(_TemperatureZones.Trap1);
        }

        private void HeaterTrap2ToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
                SetHeaterOn(_TemperatureZones.Trap2, MAX_SETPOINT, MIN_HEATER_SETPOINT, true);
            else
                SetHeaterOff(_TemperatureZones.Trap2);
        }

        private void M1BulkHeadToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
                SetHeaterOn(_TemperatureZones.M1BulkHead, 200, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.M1BulkHead);
        }

        private void M1FanToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
            {
                // Only the power limit of CryoTrap1 changes; its setpoint is left as it was.
                SetHeaterMaxOn(_TemperatureZones.CryoTrap1, true);
            }
            else
            {
                SetHeaterMaxOff(_TemperatureZones.CryoTrap1);
            }
        }

        private void M2BulkHeadToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
                SetHeaterOn(_TemperatureZones.M2BulkHead, 200, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.M2BulkHead);
        }

        private void M2FanToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
            {
                SetHeaterMaxOn(_TemperatureZones.CryoTrap2, true);
            }
            else
            {
                SetHeaterMaxOff(_TemperatureZones.CryoTrap2);
            }
        }

        private void SampleLineToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
                SetHeaterOn(_TemperatureZones.SampleTransferLine, 150, MIN_HEATER_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.SampleTransferLine);
        }

        private void SetHeaterMaxOff(ITemperatureZone<double> heater)
        {
            // A limit of 0 is sent regardless of the zone's current HeaterMax.
            heater.Controller.SetHeaterMax((byte)0);
        }

        private void SetHeaterMaxOn(ITemperatureZone<double> heater, bool allowMaxHeaterPower = false)
        {
            // 255 when full power is allowed, otherwise 127.
            byte b = allowMaxHeaterPower ? (byte)255 : (byte)127;

            // The limit is sent only when the zone's current HeaterMax is 50 or less; above that,
            // nothing is sent to the controller.
            if (heater.HeaterMax <= 50) //Bug only allows 50-200 (/4 max)
                heater.Controller.SetHeaterMax(b);
        }

        private void SetHeaterOff(ITemperatureZone<double> heater)
        {
            // Power limit first, then setpoint; both go to the zone's own controller.
            SetHeaterMaxOff(heater);
            SetHeaterSetpointOff(heater);
        }

        private void SetHeaterOn(ITemperatureZone<double> heater, double maxSetpoint = MAX_SETPOINT, double minSetpoint = MIN_SETPOINT, bool allowMaxHeaterPower = false)
        {
            // The power limit is set before the setpoint. Because of the HeaterMax check in
            // SetHeaterMaxOn, the limit may be skipped while the setpoint is still sent.
            SetHeaterMaxOn(heater, allowMaxHeaterPower);
            SetHeaterSetpointOn(heater, maxSetpoint, minSetpoint);
        }

        private void SetHeaterSetpointOff(ITemperatureZone<double> heater)
        {
            heater.Controller.SetSetpoint(0);
        }

        private void SetHeaterSetpointOn(ITemperatureZone<double> heater, double maxSetpoint, double minSetpoint)
        {
            // The clamps assign through the property, so the shared HeaterSetpoint changes for
            // every later command. Example: 230 with max 150 becomes 150.
            if (HeaterSetpoint > maxSetpoint) HeaterSetpoint = maxSetpoint;
            if (HeaterSetpoint < minSetpoint) HeaterSetpoint = minSetpoint;

            heater.Controller.SetSetpoint(HeaterSetpoint);
        }

        private void Trap1ToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
            {
                // Both bounds are -200, so both zones get -200 and HeaterSetpoint is left at -200
                // for the next heater-on command.
                SetHeaterOn(_TemperatureZones.CryoTrap1, MIN_SETPOINT, MIN_SETPOINT);
                SetHeaterOn(_TemperatureZones.Trap1, MIN_SETPOINT, MIN_SETPOINT);
            }
            else
            {
                SetHeaterOff(_TemperatureZones.CryoTrap1);
                SetHeaterOff(_TemperatureZones.Trap1);
            }
        }

        private void Trap2ToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            if (b)
            {
                SetHeaterOn(_TemperatureZones.CryoTrap2, MIN_SETPOINT, MIN_SETPOINT);
                SetHeaterOn(_TemperatureZones.Trap2, MIN_SETPOINT, MIN_SETPOINT);
            }
            else
            {
                SetHeaterOff(_TemperatureZones.CryoTrap2);
                SetHeaterOff(_TemperatureZones.Trap2);
            }
        }

        private void Trap3ToggleCommandExecute(object arg)
        {
            bool b = GetBoolParameter(arg);

            // Same -200 clamp as Trap1 and Trap2, applied to CryoTrap3 alone.
            if (b)
                SetHeaterOn(_TemperatureZones.CryoTrap3, MIN_SETPOINT, MIN_SETPOINT);
            else
                SetHeaterOff(_TemperatureZones.CryoTrap3);
        }

        private double ValidateSetpoint(double value)
        {
            // Bounds are inclusive: -200 and 230 pass through unchanged.
            if (value < MIN_SETPOINT)
                return MIN_SETPOINT;
            if (value > MAX_SETPOINT)
                return MAX_SETPOINT;

            return value;
        }
        #endregion Commands
        #endregion Methods
    }
}
