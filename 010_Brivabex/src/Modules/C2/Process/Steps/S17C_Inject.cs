/*
 * Drives the C2 column (CryoTrap3 zone) toward its injection temperature, with a heater limit
 * derived from the method's ramp percentage, and holds it for the column preheat duration. Master
 * cryo is held true, and the C2 trap is controlled with fixed arguments. Finish stops the GC
 * before recording data and turning all valves off.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;
    using System;

    internal sealed class S17C_Inject : C2StepBase
    {
        public S17C_Inject(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "17C") => this.GroupId = "17";

        #region Methods

        protected override bool Finish()
        {
            this.StopGC();
            this.RecordEndOfStepData();

            // make sure all the unicard valves are off.
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }

            this.Valves.MasterCryoValve = true;

            this.ControlC2Trap(30, 127, 3, 3);

            // Injecting at gc
            var mx = (this.Method.C2ColumnRampPercentage * .01) * (double)255;
            // The percentage is mapped onto 0-255 with round-to-nearest: 5% gives 12.75, which
            // becomes 13, and the check below then turns that into 12. Above 100% the byte
            // conversion throws; for example, 100.2% yields 256.
            var i1 = Convert.ToInt32(mx);
            var b1 = Convert.ToByte(i1);

            // Only an exact 13 is changed; 12 and 14 pass through unchanged.
            if (b1 == 13)
            {
                b1 = 12;
            }

            this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(b1);
            this.Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(this.Method.C2ColumnInjectionTemperature);

            if (this.Elapsed.TotalMinutes < this.Method.C2ColumnPreheatDuration)
            {
                this.SetStatus(string.Format("C2 Column Preheat Hold {0} ({1})", this.Elapsed.TotalMinutes.ToString("N2"), this.Method.C2ColumnPreheatDuration.ToString("N2")));
                return;
            }

            this.StopTimer();
        }

        #endregion
    }
}
