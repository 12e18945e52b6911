/*
 * Drives a rotary inlet with a multi-position valve, a pair of two-position valves, a pressure
 * sensor, analog outputs and GC start outputs. The constructor sets up the pressure sensor with a
 * range of 50, configures the temperature zones, creates each model from this instance and then
 * calls Start. GotoPosition writes the enum value into the multi-position valve, returning false
 * if that write throws. SetInjectPosition and SetLoadPosition switch the two-position valves to
 * opposite states.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.SL2.Models;
using System;
using System.Diagnostics;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7032
{
    public sealed class Instrument7032 : RotaryInstrumentBase<Instrument7032Map>
    {
        public Instrument7032(Instrument7032Parameters parameters, bool isTestMode = false)
            : base(parameters, new Instrument7032Map(parameters.CalibrationPath, parameters.SettingsPath), isTestMode)
        {
            // The pressure model is created before Pressure1 is configured.
            PressureSensors = new PressureSensors(this);

            ConfigurePressureSensor("Pressure1")
                  .SetSensorRange(50);

            ConfigureTemperatureZones();

            MultiPositionValves = new MultiPositionValves(this);
            Valves = new Valves(this);
            AnalogOuts = new AnalogOuts(this);
            GCStart = new GCStart(this);

            // Every model property is assigned before Start.
            Start();
        }

        #region RotaryInstrumentBase overrides

        protected override void ConfigureTemperatureZones()
        {
            var temperatureLimitEnabled = false;

            // All three zones pass a 5-minute TimeSpan here. Sample again passes false as its
            // first argument, and the temperature limit flag is off.
            ConfigureTemperatureZone("RotaryValve")
                .SetSafetyConfig(new SafetyConfig(true, -20, 150, TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("Sample")
                .SetSafetyConfig(new SafetyConfig(false, -20, 150, TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("TransferLine")
                 .SetSafetyConfig(new SafetyConfig(true, -20, 150, TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));
        }

        #endregion

        #region Models

        public AnalogOuts AnalogOuts { get; private set; }

        public GCStart GCStart { get; private set; }

        public MultiPositionValves MultiPositionValves { get; private set; }

        public override double Position => PositionViewModel.PositionAsDouble;

        public PressureSensors PressureSensors { get; private set; }

        public Valves Valves { get; private set; }

        #endregion

        #region Methods

        public override bool GotoPosition(E7016Positions position)
        {
            try
            {
                // The enum's integer value becomes the valve position. Any exception from the
                // setter is traced to the debug output and results in false.
                MultiPositionValves.MultiPositionValve1 = (int)position;
                return true;
            }
            catch (Exception exception)
            {
                Debug.WriteLine(exception.Message);
                Debug.WriteLine(exception.StackTrace);
            }

            return false;
        }

        public override void Refresh()
        {
            // Of this class's models, only MultiPositionValves is refreshed here, before the base
            // refresh.
            MultiPositionValves.Refresh();

            base.Refresh();
        }

        /// <summary>
        /// Inject and load are mirror images: TwoPosA and TwoPosB always end in opposite states. In
        /// both methods A is written before B.
        /// </summary>
        public void SetInjectPosition()
        {
            Valves.TwoPosA = false;
            Valves.TwoPosB = true;
        }

        public void SetLoadPosition()
        {
            Valves.TwoPosA = true;
            Valves.TwoPosB = false;
        }

        #endregion
    }
}
