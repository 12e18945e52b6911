/*
 * Drives a sixteen-port rotary valve through an IMS-backed one-way valve controller, and reads the
 * valve's position from an encoder voltage sensor. The constructor creates the voltage sensor
 * model and sets its calibration, loads the default sixteen-port position table, builds the
 * controller and then calls Start. GotoPosition turns the enum into a named position from that
 * table, then resets the controller and moves it, polling against the current voltage. Refresh and
 * Communicate pass through to the controller as well as the base.
 */
#region

using Belrador.IMS.Controllers;
using Belrador.IMS.Enums;
using Belrador.IMS.RotaryValvePositions.SixteenPort;
using Belrador.IMS.Valves;
using Belrador.IMS.Valves.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.SL2.Models;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016D
{
    public sealed class Instrument7016D : RotaryInstrumentBase<Instrument7016DMap>
    {
        #region Fields

        private const int ENCODER_GAIN = 1000;
        /// <summary>
        /// The multiple is applied to EncoderVoltage through SetValueMultiple, and the gain of 1000
        /// and zero of 0 are written into the same calibration.
        /// </summary>
        private const double ENCODER_VOLTAGE_MULTIPLE = 0.0012207;
        private const int ENCODER_ZERO = 0;

        /// <summary>
        /// Assigned in InitializeRotaryValveController before Start. IMSComport, GoSteps7016,
        /// GotoPosition, Refresh and Communicate all use it without a null check.
        /// </summary>
        private OneWayValveControllerBase _ValveController;

        #endregion

        #region Constructors

        public Instrument7016D(Instrument7016DParameters parameters, bool isTestMode = false) : base(parameters, new Instrument7016DMap(parameters.CalibrationPath, parameters.SettingsPath), isTestMode)
        {
            // This must come before ConfigureVoltageSensors, which writes through
            // VoltageSensors.EncoderVoltage and would otherwise dereference null.
            VoltageSensors = new VoltageSensors(this);

            ConfigureVoltageSensors();
            InitializePositions();
            InitializeRotaryValveController(parameters);
            Start();
        }

        #endregion

        #region Properties

        public SixteenPortPositionCollection RotaryPositions { get; } = new SixteenPortPositionCollection();
        /// <summary>
        /// The comport is read back from the controller rather than from the parameters.
        /// </summary>
        public byte IMSComport => _ValveController.Comport;
        public override double Position => PositionViewModel.PositionAsDouble;
        /// <summary>
        /// This voltage is what GotoPosition passes to MoveThenPollForSuccess. It is read once, at
        /// the moment of the call.
        /// </summary>
        public override double Voltage => PositionViewModel.VoltageAsDouble;

        #endregion

        #region RotaryInstrumentBase overrides

        protected override void ConfigureTemperatureZones()
        {
            var temperatureLimitEnabled = false;

            ConfigureTemperatureZone("RotaryValve")
                .SetSafetyConfig(new SafetyConfig(true, -20, 150, System.TimeSpan.FromMinutes(2), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("Sample")
                .SetSafetyConfig(new SafetyConfig(false, -20, 150, System.TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("TransferLine")
            .SetSafetyConfig(new SafetyConfig(true, -20, 150, System.TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));
        }

        #endregion

        #region Models

        internal VoltageSensors VoltageSensors { get; private set; }

        #endregion

        #region Methods

        public void GoSteps7016(int steps)
        {
            _ValveController.MoveValveXSteps(steps);
        }

        public override bool GotoPosition(E7016Positions position)
        {
            // The enum is converted to its string name and looked up in the sixteen-port table.
            var valvePositionFromEnum = RotaryPositions.GetPosition(E7016PositionsConverter.ConvertToString(position));

            // An unmatched name leaves the valve untouched, and no controller call is made.
            if (valvePositionFromEnum == RotaryPositions.UnknownPosition)
                return false;

            // Reset comes before the move. Any exception from either gives false, and a move that
            // completes gives true.
            try
            {
                _ValveController.Reset();
                _ValveController.MoveThenPollForSuccess(valvePositionFromEnum, Voltage);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override void Refresh()
        {
            VoltageSensors.Refresh();
            // Sensors are refreshed first, then the controller, then the base.
            _ValveController.Refresh();

            base.Refresh();
        }
        
        protected override void Communicate()
        {
            // The base communicates first, then the valve controller.
            base.Communicate();
            _ValveController.Communicate();
        }

        #endregion

        #region Private methods

        private IMSController BuildIMSController(Instrument7016DParameters parameters)
        {
            // The factory leaves IMSComport at 0 when the override is off and no Port4 result is
            // found. In that case the parameterless IMSController is used. With a port such as 7,
            // a SixteenPort controller is built on port 7 with the event aggregator and an empty
            // string.
            return parameters.IMSComport == 0
                ? new IMSController()
                : new IMSController(parameters.EventAggregator, InstrumentType.SixteenPort, parameters.IMSComport, "");
        }

        private void ConfigureVoltageSensors()
        {
            ConfigureVoltageSensor("EncoderVoltage")
                .SetValueMultiple(ENCODER_VOLTAGE_MULTIPLE);

            VoltageSensors.EncoderVoltage.Gain.SetValue(ENCODER_GAIN);
            VoltageSensors.EncoderVoltage.Zero.SetValue(ENCODER_ZERO);
        }

        private void InitializePositions()
        {
            // The position table is filled before the unknown position is set, and GotoPosition
            // compares lookups against that unknown position.
            RotaryPositions.SetPositions(DefaultSixteenPortPositions.Positions);
            RotaryPositions.SetUnknownPosition(DefaultSixteenPortPositions.UnknownPosition);
        }

        private void InitializeRotaryValveController(Instrument7016DParameters e7016Dparameters)
        {
            // The IMS controller is built first and wrapped in sixteen-port valve parameters,
            // together with the fixed numeric arguments. The one-way controller is then created
            // from those parameters.
            var valveParameters = ValveParametersFactory.Create(ValveControllerType.SixteenPortValveController, BuildIMSController(e7016Dparameters), 4, 5, 1375000, 4.97);
            _ValveController = ValveControllerFactory.CreateOneWayValveController(valveParameters);
        }

        #endregion
    }
}
