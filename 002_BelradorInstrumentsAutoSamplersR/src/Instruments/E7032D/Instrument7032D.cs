/*
 * Drives the E7032D rotary autosampler. On top of the Unicard base it owns two IMS valve
 * controllers: a sixteen-port stream select valve, and a loop valve built as an eight-port or
 * ten-port two-way model. Each valve is judged by its own encoder voltage sensor, Stream or Loop,
 * and moves go through MoveThenPollForSuccess with that sensor's current value. The constructor
 * order matters: Unicard components must exist before sensors are configured, the valve
 * controllers before their run current is set, and Start comes last. Refresh and Communicate fan
 * out to the sensors, both valve controllers and the base.
 */
using Belrador.Common.Extensions;
using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves;
using Belrador.IMS.Valves.Base;
using Belrador.IMS.Valves.TwoWayValves;
using Belrador.IMS.Valves.ValveParametersBase;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.Instruments.AutoSamplers.Rotary.Models.E7032D;
using Belrador.SL2.Controllers;
using Belrador.SL2.Models;
using Belrador.SL2.Models.Base;
using Prism.Events;
using System;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032D
{
    public sealed class Instrument7032D : RotaryInstrumentBase<Instrument7032DMap>
    {
        /// <summary>
        /// Public counterpart of TwoWayValvePositions; both converters map each member to the one
        /// with the same name and throw for any other value.
        /// </summary>
        public enum LoopValvePositions
        {
            Unknown,
            Load,
            Off,
            Inject
        }
        private const double VOLTAGE_WINDOW = 0.07;
        private const double VOLTAGE_CAP = 4.98;
        /// <summary>
        /// Steps for one full turn of the stream valve. The stream model and
        /// MoveStreamSelectFullRotation both use this fixed count, whereas the loop valve count is
        /// held by its controller and can be changed at run time.
        /// </summary>
        private const int SIXTEEN_PORT_STEPS_PER_FULL_REVOLUTION = 1380000;
        private const int ENCODER_GAIN = 1000;
        private const double ENCODER_VOLTAGE_MULTIPLE = 0.0012207;
        private const int ENCODER_ZERO = 0;
        private const int EIGHT_PORT_STEPS_PER_FULL_ROTATION = 710000;
        /// <summary>
        /// The eight-port backlash offset is 12,000 steps, against 1 step for the ten-port valve.
        /// </summary>
        private const int EIGHT_PORT_BACK_LASH_OFFSET = 12000;
        /// <summary>
        /// Eight-port thresholds in ascending order: lower stall 1.29, inject target 1.36, lower
        /// flow 1.43, lower off 1.55, off target 1.68, upper off 1.81, upper flow 1.93, load target
        /// 2.0, upper stall 2.07. The upper set belongs to Load and the lower set to Inject, as
        /// named in the valve model.
        /// </summary>
        private const double EIGHT_PORT_LOOP_LOWER_FLOW_VOLTAGE = 1.43;
        private const double EIGHT_PORT_LOOP_LOWER_OFF_VOLTAGE = 1.55;
        private const double EIGHT_PORT_LOOP_LOWER_STALL_VOLTAGE = 1.29;
        private const double EIGHT_PORT_LOOP_TARGET_INJECT = 1.36;
        private const double EIGHT_PORT_LOOP_TARGET_LOAD = 2.0;
        private const double EIGHT_PORT_LOOP_TARGET_OFF = 1.68;
        private const double EIGHT_PORT_LOOP_UPPER_FLOW_VOLTAGE = 1.93;
        private const double EIGHT_PORT_LOOP_UPPER_OFF_VOLTAGE = 1.81;
        private const double EIGHT_PORT_LOOP_UPPER_STALL_VOLTAGE = 2.07;
        private const int TEN_PORT_STEPS_PER_FULL_REVOLUTION = 755000;
        private const int TEN_PORT_BACK_LASH_OFFSET = 1;
        /// <summary>
        /// Ten-port thresholds in the same order are 1.43, 1.5, 1.55, 1.65, 1.75, 1.81, 1.93, 2.0,
        /// 2.07. The upper values match the eight-port ones; only the lower side and the off target
        /// move up.
        /// </summary>
        private const double TEN_PORT_LOOP_LOWER_FLOW_VOLTAGE = 1.55;
        private const double TEN_PORT_LOOP_LOWER_OFF_VOLTAGE = 1.65;
        private const double TEN_PORT_LOOP_LOWER_STALL_VOLTAGE = 1.43;
        private const double TEN_PORT_LOOP_TARGET_INJECT = 1.5;
        private const double TEN_PORT_LOOP_TARGET_LOAD = 2.0;
        private const double TEN_PORT_LOOP_TARGET_OFF = 1.75;
        private const double TEN_PORT_LOOP_UPPER_FLOW_VOLTAGE = 1.93;
        private const double TEN_PORT_LOOP_UPPER_OFF_VOLTAGE = 1.81;
        private const double TEN_PORT_LOOP_UPPER_STALL_VOLTAGE = 2.07;
        private OneWayValveControllerBase _StreamValveController;
        private TwoWayValveControllerBase _TwoWayValveController;
        /// <summary>
        /// Set from the same parameters.LogDirectory as the base LogDirectory;
        /// SetSampleIsSafetyEnabled reads this copy.
        /// </summary>
        private readonly string _LogDirectory;

        /// <summary>
        /// Filled in InitializePositions; GotoPosition and SetStreamPositionAndGetSuccess look up
        /// stream valve positions here by name.
        /// </summary>
        public SixteenPortPositionCollection RotaryPositions { get; } = new SixteenPortPositionCollection();

        /// <summary>
        /// The base constructor has already run ConfigureTemperatureZones once. The lines below
        /// then replace its GC-ready contact type with one derived from parameters.GCType.
        /// </summary>
        public Instrument7032D(Instrument7032DParameters parameters, bool isTestMode = false) : base(parameters, new Instrument7032DMap(parameters.CalibrationPath, parameters.SettingsPath), isTestMode)
        {
            SetGCReadyContactType(parameters.GCType.GetContactType());
            SetIsSolenoidsInversed(true);
            SetIsTwoPosValvesInversed(true);
            // Must come before ConfigureVoltageSensors and ConfigurePressurSensors, which read the
            // VoltageSensors and PressureSensors objects created here.
            InitializeUnicardComponents();
            InitializePositions();
            InitializeRotaryValveControllers(parameters);
            _LogDirectory = parameters.LogDirectory;
            // Applies the same three zone configurations a second time, now from the derived
            // constructor.
            ConfigureTemperatureZones();
            ConfigureVoltageSensors();
            ConfigurePressurSensors();
            // Needs both valve controllers, so it must follow InitializeRotaryValveControllers.
            SetRunCurrent(parameters.IMSRunCurrent);
            Start();
        }

        /// <summary>
        /// Applies one byte to both controllers; SetTwoWayRunCurrent can later change the loop
        /// valve alone.
        /// </summary>
        private void SetRunCurrent(byte value)
        {
            _StreamValveController.SetRunCurrent(value);
            _TwoWayValveController.SetRunCurrent(value);
        }

        /// <summary>
        /// Converts the loop position to the controller's enum and returns the controller's
        /// nullable target voltage unchanged.
        /// </summary>
        public double? GetTwoWayTargetVoltage(LoopValvePositions loopPosition)
        {
            return _TwoWayValveController.GetTargetVoltage(ConvertLoopValvePositionToTwoWayValvePosition(loopPosition));
        }

        public void SetTwoWayRunCurrent(byte value) { 
            _TwoWayValveController.SetRunCurrent(value);
        }

        public void SetTwoWayStepsPerFullRevolution(int steps)
        {
            _TwoWayValveController.SetStepsPerFullRevolution(steps);
        }

        public void SetTwoWayBackLashOffset(int offset)
        {
            _TwoWayValveController.SetBackLashOffset(offset);
        }

        /// <summary>
        /// Both properties read the live controller, so they reflect values changed through the two
        /// setters above.
        /// </summary>
        public int TwoWayValveBackLashOffset => _TwoWayValveController.BackLashOffset;
        public int TwoWayValveStepsPerFullRotation => _TwoWayValveController.StepsPerFullRotation;

        protected override void ConfigureTemperatureZones()
        {
            // RotaryValve and TransferLine get true as the first SafetyConfig argument and Sample
            // gets false. All three share every other argument, including a false
            // rotary-valve-control flag.
            var isRotaryValveControlEnabled = false;

            ConfigureTemperatureZone("RotaryValve").SetSafetyConfig(new SafetyConfig(true, -20.0, 150.0,
                TimeSpan.FromMinutes(5.0), 2.0, 5, 3.75, isRotaryValveControlEnabled, true, LogDirectory, 30));

            ConfigureTemperatureZone("Sample").SetSafetyConfig(new SafetyConfig(false, -20.0, 150.0,
                TimeSpan.FromMinutes(5.0), 2.0, 5, 3.75, isRotaryValveControlEnabled, true, LogDirectory, 30));

            ConfigureTemperatureZone("TransferLine").SetSafetyConfig(new SafetyConfig(true, -20.0,
                150.0, TimeSpan.FromMinutes(5), 2.0, 5, 3.75, isRotaryValveControlEnabled, true, LogDirectory, 30));
        }

        /// <summary>
        /// Rebuilds only the Sample zone config, with the caller's flag first and the
        /// rotary-valve-control flag set to true. Even a call with false therefore differs from the
        /// startup config in that second flag.
        /// </summary>
        public void SetSampleIsSafetyEnabled(bool isSafetyEnabled)
        {
            var isRotaryValveControlEnabled = true;

            ConfigureTemperatureZone("Sample").SetSafetyConfig(new SafetyConfig(isSafetyEnabled, -20.0, 150.0,
                TimeSpan.FromMinutes(5), 2.0, 5, 3.75, isRotaryValveControlEnabled, true, _LogDirectory, 30));
        }

        public LoopValvePositions GetLoopValvePosition()
        {
            // The controller classifies whatever value the Loop sensor holds at the moment of the
            // call.
            var position = _TwoWayValveController.GetPosition(VoltageSensors.Loop.Value);
            switch (position)
            {
                case TwoWayValvePositions.Unknown: return LoopValvePositions.Unknown;
                case TwoWayValvePositions.Load: return LoopValvePositions.Load;
                case TwoWayValvePositions.Off: return LoopValvePositions.Off;
                case TwoWayValvePositions.Inject: return LoopValvePositions.Inject;
                // Reached only for a TwoWayValvePositions value outside the four handled members.
                default: throw new ArgumentOutOfRangeException(nameof(position));
            }
        }

        public void MoveStreamSelectFullRotation()
        {
            _StreamValveController.MoveValveXSteps(SIXTEEN_PORT_STEPS_PER_FULL_REVOLUTION);
        }

        public void MoveTwoWayFullRotation()
        {
            // Reads the controller's current count, so it uses the last
            // SetTwoWayStepsPerFullRevolution value. Until that is called, the count is 710,000
            // for an eight-port model and 755,000 for a ten-port one.
            var steps = _TwoWayValveController.StepsPerFullRotation;
            _TwoWayValveController.MoveValveXSteps(steps);
        }

        /// <summary>
        /// Resets the stream controller first, then the loop controller.
        /// </summary>
        public void ResetRotaryValveCounters()
        {
            _StreamValveController.Reset();
            _TwoWayValveController.Reset();
        }

        public void PrintAllParameters()
        {
            _TwoWayValveController.PrintAllParameters();
            _StreamValveController.PrintAllParameters();
        }

        public E7032DGCController GCController { get; private set; }
        public byte TwoWayValveComport => _TwoWayValveController.Comport;
        public byte IMSStreamComport => _StreamValveController.Comport;
        public E7032DLEDs LEDs { get; private set; }
        /// <summary>
        /// Position and Voltage replace the base zeros with values from the position view model
        /// taken from the parameters.
        /// </summary>
        public override double Position => PositionViewModel.PositionAsDouble;
        public E7032DPressureSensors PressureSensors { get; private set; }
        public E7032DValves Valves { get; private set; }
        public override double Voltage => PositionViewModel.VoltageAsDouble;
        public E7032DVoltageSensors VoltageSensors { get; private set; }
        /// <summary>
        /// Hides the base TemperatureZones, so code typed as RotaryInstrumentBase sees the
        /// Models.TemperatureZones instance created by the base constructor.
        /// </summary>
        public E7032DTemperatureZones TemperatureZones { get; private set; }
        /// <summary>
        /// GoSteps7016 and GoStepsStream both pass the step count straight to the stream valve
        /// controller.
        /// </summary>
        public void GoSteps7016(int steps)
        {
            _StreamValveController.MoveValveXSteps(steps);
        }
        public void GoStepsStream(int steps)
        {
            _StreamValveController.MoveValveXSteps(steps);
        }

        public string StreamSelectStatusMessage => _StreamValveController.CyclingMessage;
        public string LoopValveStatusMessage => _TwoWayValveController.CyclingMessage;

        /// <summary>
        /// Returns false when the position has no mapping or when the move throws; a move that starts
        /// gives true.
        /// </summary>
        public override bool GotoPosition(E7016Positions position)
        {
            // The enum's string name is matched against RotaryPositions; a result equal to
            // UnknownPosition ends the call with false before the valve is touched.
            var convertedPosition = RotaryPositions.GetPosition(E7016PositionsConverter.ConvertToString(position));
            if (convertedPosition == RotaryPositions.UnknownPosition) return false;
            else
            {
                // Reset and the move share one try block, so an exception from either one returns
                // false.
                try
                {
                    _StreamValveController.Reset();
                    _StreamValveController.MoveThenPollForSuccess(convertedPosition, VoltageSensors.Stream.Value);
                }
                catch { return false; }
                return true;
            }
        }
        public bool SetStreamPositionAndGetSuccess(E7032Positions position, bool ignoreThreeWayValve = false)
        {
            //Get the appropriate position for the stream valve
            var sixteenPortPosition = E7032PositionsConverter.GetE7016PositionFromE7032Position(position);
            // Two conversions happen here: the E7032 enum is turned into an E7016 position, then
            // the name of that position is looked up in RotaryPositions.
            var streamValvePosition = RotaryPositions.GetPosition(E7016PositionsConverter.ConvertToString(sixteenPortPosition));
            // A null state means this position leaves the three-way valve as it is;
            // ignoreThreeWayValve sends non-null states down that same path.
            var threeWayValveState = E7032PositionsConverter.GetThreeWayValveState(position);
            if (threeWayValveState == null || ignoreThreeWayValve)
            {   //The 3 way valve is not used so move and return the success
                return _StreamValveController.MoveThenPollForSuccess(streamValvePosition, VoltageSensors.Stream.Value);
            }
            else
            {   //Move and return the success
                // The three-way valve is switched before the stream move starts, and the poll
                // result of the move is returned as is.
                Valves.ThreeWayValve = (bool)threeWayValveState;
                return _StreamValveController.MoveThenPollForSuccess(streamValvePosition, VoltageSensors.Stream.Value);
            }
        }
        public bool SetTwoWayPositionAndGetSuccess(LoopValvePositions position)
        {
            // Returns the controller's poll result for the converted target, judged against the
            // current Loop sensor value.
            return _TwoWayValveController.MoveThenPollForSuccess(
                ConvertLoopValvePositionToTwoWayValvePosition(position),
                VoltageSensors.Loop.Value);
        }

        public void MoveTwoWayValveXSteps(long steps)
        {
            _TwoWayValveController.MoveValveXSteps(steps);
        }

        /// <summary>
        /// Voltage sensors refresh first, then the stream and loop controllers, then the base,
        /// which also refreshes the base-class temperature zones.
        /// </summary>
        public override void Refresh()
        {
            VoltageSensors.Refresh();
            _StreamValveController.Refresh();
            _TwoWayValveController.Refresh();
            base.Refresh();
        }

        /// <summary>
        /// Base communication runs before the stream controller and then the loop controller
        /// communicate.
        /// </summary>
        protected override void Communicate()
        {
            base.Communicate();
            _StreamValveController.Communicate();
            _TwoWayValveController.Communicate();
        }

        private IMSController BuildIMSStreamController(Instrument7032DParameters parameters)
        {
            // A port of 0 gives a parameterless IMSController. Any other port gets an
            // IMSController for that port with the E7032D type and an empty final argument.
            if (parameters.IMSStreamComport == 0) return new IMSController();
            return new IMSController(parameters.EventAggregator, Belrador.IMS.Enums.InstrumentType.E7032D, parameters.IMSStreamComport, "");
        }

        private IMSController BuildTwoWayValveIMSController(IEventAggregator eventAggregator, byte twoWayValveComport)
        {
            // Same rule as the stream builder, applied to the loop valve port.
            if (twoWayValveComport == 0) return new IMSController();
            return new IMSController(eventAggregator, Belrador.IMS.Enums.InstrumentType.E7032D, twoWayValveComport, "");
        }

        private void ConfigureVoltageSensors()
        {
            // Loop and Stream get the same multiple, a gain of 1000 and a zero of 0. Their values
            // are what the valve controllers receive when they read or poll a position.
            ConfigureVoltageSensor("Loop").SetValueMultiple(ENCODER_VOLTAGE_MULTIPLE);
            VoltageSensors.Loop.Gain.SetValue(ENCODER_GAIN);
            VoltageSensors.Loop.Zero.SetValue(ENCODER_ZERO);
            ConfigureVoltageSensor("Stream").SetValueMultiple(ENCODER_VOLTAGE_MULTIPLE);
            VoltageSensors.Stream.Gain.SetValue(ENCODER_GAIN);
            VoltageSensors.Stream.Zero.SetValue(ENCODER_ZERO);
        }

        private void ConfigurePressurSensors()
        {
            // Both sensors get range 50, but only P2 gets an explicit gain of 1000 and zero of 0.
            ConfigurePressureSensor("P1").SetSensorRange(50);
            ConfigurePressureSensor("P2").SetSensorRange(50);
            PressureSensors.P2.Gain.SetValue(1000);
            PressureSensors.P2.Zero.SetValue(0);
        }

        private TwoWayValveControllerBase CreateEightPortTwoWayValveController(IEventAggregator eventAggregator, byte twoWayValveComport)
        {
            // Both loop models share the 4.98 voltage cap, a 4-second attempt delay and 4
            // attempts. They differ in name, steps per rotation, backlash offset and thresholds.
            var eightPortValveModel = new TwoWayValveParametersModel("EightPortLoop", BuildTwoWayValveIMSController(eventAggregator, twoWayValveComport), LogDirectory)
            {
                StepsPerFullRotation = EIGHT_PORT_STEPS_PER_FULL_ROTATION,
                BackLashOffset = EIGHT_PORT_BACK_LASH_OFFSET,
                VoltageCap = VOLTAGE_CAP,
                AttemptDelay = TimeSpan.FromSeconds(4),
                MaxAttemptsCount = 4,
                UpperVoltageName = "Load",
                LowerVoltageName = "Inject",
                LowerStallVoltage = EIGHT_PORT_LOOP_LOWER_STALL_VOLTAGE,
                TargetLower = EIGHT_PORT_LOOP_TARGET_INJECT,
                LowerFlowVoltage = EIGHT_PORT_LOOP_LOWER_FLOW_VOLTAGE,
                LowerOffVoltage = EIGHT_PORT_LOOP_LOWER_OFF_VOLTAGE,
                TargetOff = EIGHT_PORT_LOOP_TARGET_OFF,
                UpperOffVoltage = EIGHT_PORT_LOOP_UPPER_OFF_VOLTAGE,
                UpperFlowVoltage = EIGHT_PORT_LOOP_UPPER_FLOW_VOLTAGE,
                TargetUpper = EIGHT_PORT_LOOP_TARGET_LOAD,
                UpperStallVoltage = EIGHT_PORT_LOOP_UPPER_STALL_VOLTAGE
            };
            return new TwoWayEightPortValveController(eightPortValveModel);
        }

        private TwoWayValveControllerBase CreateTenPortTwoWayValveController(IEventAggregator eventAggregator, byte twoWayValveComport)
        {
            var tenPortValveModel = new TwoWayValveParametersModel("TenPortLoop", BuildTwoWayValveIMSController(eventAggregator, twoWayValveComport), LogDirectory)
            {
                StepsPerFullRotation = TEN_PORT_STEPS_PER_FULL_REVOLUTION,
                BackLashOffset = TEN_PORT_BACK_LASH_OFFSET,
                VoltageCap = VOLTAGE_CAP,
                AttemptDelay = TimeSpan.FromSeconds(4),
                MaxAttemptsCount = 4,
                UpperVoltageName = "Load",
                LowerVoltageName = "Inject",
                TargetUpper = TEN_PORT_LOOP_TARGET_LOAD,
                TargetLower = TEN_PORT_LOOP_TARGET_INJECT,
                TargetOff = TEN_PORT_LOOP_TARGET_OFF,
                UpperStallVoltage = TEN_PORT_LOOP_UPPER_STALL_VOLTAGE,
                UpperFlowVoltage = TEN_PORT_LOOP_UPPER_FLOW_VOLTAGE,
                UpperOffVoltage = TEN_PORT_LOOP_UPPER_OFF_VOLTAGE,
                LowerOffVoltage = TEN_PORT_LOOP_LOWER_OFF_VOLTAGE,
                LowerFlowVoltage = TEN_PORT_LOOP_LOWER_FLOW_VOLTAGE,
                LowerStallVoltage = TEN_PORT_LOOP_LOWER_STALL_VOLTAGE
            };
            return new TwoWayTenPortValveController(tenPortValveModel);
        }

        private TwoWayValveControllerBase CreateTwoWayValveController(Instrument7032DParameters parameters)
        {
            switch (parameters.TwoWayValveType)
            {

                case ValveControllerType.TwoWayEightPort:
                    return CreateEightPortTwoWayValveController(parameters.EventAggregator, parameters.IMSTwoWayValveComport);
                case ValveControllerType.TwoWayTenPort:
                    return CreateTenPortTwoWayValveController(parameters.EventAggregator, parameters.IMSTwoWayValveComport);
            }
            // Any other valve type falls back to an eight-port controller with a null event
            // aggregator and port 0, which BuildTwoWayValveIMSController turns into a
            // parameterless IMSController.
            return CreateEightPortTwoWayValveController(null, 0);
        }

        private void InitializePositions()
        {
            // Both the positions and the unknown marker come from DefaultSixteenPortPositions;
            // GotoPosition compares its lookup against that marker.
            RotaryPositions.SetPositions(Belrador.IMS.RotaryValvePositions.SixteenPort.DefaultSixteenPortPositions.Positions);
            RotaryPositions.SetUnknownPosition(Belrador.IMS.RotaryValvePositions.SixteenPort.DefaultSixteenPortPositions.UnknownPosition);
        }

        private void InitializeRotaryValveControllers(Instrument7032DParameters parameters)
        {
            // The stream valve is always a one-way sixteen-port model with 1,380,000 steps per
            // revolution and the shared voltage cap. The loop controller is chosen from
            // parameters.TwoWayValveType.
            var streamValveModel = ValveParametersFactory.Create(ValveControllerType.OneWaySixteenPort, BuildIMSStreamController(parameters), 4,
                10, SIXTEEN_PORT_STEPS_PER_FULL_REVOLUTION, VOLTAGE_CAP, null, LogDirectory);
            _StreamValveController = ValveControllerFactory.CreateOneWayValveController(streamValveModel);
            _TwoWayValveController = CreateTwoWayValveController(parameters);
        }

        private void InitializeUnicardComponents()
        {
            // Every component receives this instrument. The TemperatureZones created here is the
            // E7032D set, separate from the zones built in the base constructor.
            GCController = new Models.E7032D.E7032DGCController(this);
            LEDs = new Models.E7032D.E7032DLEDs(this);
            PressureSensors = new E7032DPressureSensors(this);
            TemperatureZones = new E7032DTemperatureZones(this);
            Valves = new Models.E7032D.E7032DValves(this);
            VoltageSensors = new E7032DVoltageSensors(this);
        }
        /// <summary>
        /// The inverse of the switch in GetLoopValvePosition; an undefined value, such as a cast
        /// integer, throws ArgumentOutOfRangeException.
        /// </summary>
        private TwoWayValvePositions ConvertLoopValvePositionToTwoWayValvePosition(LoopValvePositions position)
        {
            switch (position)
            {
                case LoopValvePositions.Unknown: return TwoWayValvePositions.Unknown;
                case LoopValvePositions.Load: return TwoWayValvePositions.Load;
                case LoopValvePositions.Off: return TwoWayValvePositions.Off;
                case LoopValvePositions.Inject: return TwoWayValvePositions.Inject;
                default: throw new ArgumentOutOfRangeException(nameof(position));
            }
        }
    }
}
