/*
 * Drives a rotary inlet whose position is set through a multi-position valve model. GotoPosition
 * writes the requested enum value into that model and reports success as a bool, catching any
 * exception. Refresh updates the valve model before the base refresh. The constructor assigns the
 * valve model before calling Start.
 */
#region

using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.SL2.Models;
using System;
using System.Diagnostics;

#endregion

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.E7016CA2
{
    public sealed class Instrument7016CA2 : RotaryInstrumentBase<Instrument7016CA2Map>
    {
        public Instrument7016CA2(Instrument7016CA2Parameters parameters, bool isTestMode = false) : base(parameters, new Instrument7016CA2Map(parameters.CalibrationPath, parameters.SettingsPath), isTestMode)
        {
            // Refresh and GotoPosition use this model without a null check, so it is assigned
            // before Start.
            MultiPositionValves = new MultiPositionValves(this);
            Start();
        }

        #region RotaryInstrumentBase

        protected override void ConfigureTemperatureZones()
        {
            var temperatureLimitEnabled = false;

            // The RotaryValve zone passes a 2-minute TimeSpan, and Sample and TransferLine pass 5
            // minutes. Sample differs in passing false as its first argument. The temperature
            // limit flag is false for all three zones.
            ConfigureTemperatureZone("RotaryValve")
                .SetSafetyConfig(new SafetyConfig(true, -20, 150, TimeSpan.FromMinutes(2), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("Sample")
                .SetSafetyConfig(new SafetyConfig(false, -20, 150, TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));

            ConfigureTemperatureZone("TransferLine")
            .SetSafetyConfig(new SafetyConfig(true, -20, 150, TimeSpan.FromMinutes(5), 2, 5, 3.75, temperatureLimitEnabled, true, LogDirectory));
        }

        #endregion

        #region Properties

        public override double Position => PositionViewModel.PositionAsDouble;

        #endregion

        #region Models

        public MultiPositionValves MultiPositionValves { get; private set; }

        #endregion

        #region Methods

        public override void Refresh()
        {
            // The valve model is refreshed first, so the base refresh runs after it.
            MultiPositionValves.Refresh();
            base.Refresh();
        }
        public override bool GotoPosition(E7016Positions position)
        {
            try
            {
                // The enum's underlying integer is used directly as the valve position, so the
                // enum values must follow the valve's numbering. For example, a member with value
                // 3 writes 3.
                MultiPositionValves.MultiPositionValve1 = (int)position;
                return true;
            }
            catch (Exception exception)
            {
                // A failed write is only traced to the debug output; the caller sees it as a false
                // return.
                Debug.WriteLine(exception.Message);
                Debug.WriteLine(exception.StackTrace);
            }

            return false;
        }

        #endregion
    }
}
