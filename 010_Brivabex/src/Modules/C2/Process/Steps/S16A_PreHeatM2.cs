/*
 * Preheats the second-stage trap while the C2 trap heads to its desorb temperature. Once the
 * valves are positioned, each tick sets master cryo true, turns the fans off, and writes setpoints
 * for the column, both rotary blocks, Trap2, both bulkheads and the C2 trap. While Trap2 is more
 * than 10 degrees below its preheat target, both desorb inlets are held true. When Trap2 reaches
 * that point, CleanUp sets them false and the timer stops. Finish clears the unicard groups and
 * named valves and calls CleanUp again, so the inlets end false whenever Finish runs.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;

    /// <summary>
    /// Pre-heat of the M2.
    /// </summary>
    /// <seealso cref="Brivabex.Modules.C2.Process.Steps.StepBase" />
    internal sealed class S16A_PreHeatM2 : C2StepBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="S16A_PreHeatM2" /> class.
        /// </summary>
        /// <param name="core"></param>
        /// <param name="parameters">The parameters.</param>
        public S16A_PreHeatM2(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "16A") => this.GroupId = "16";

        #region Methods

        protected override bool Finish()
        {
            this.RecordEndOfStepData();

            // make sure all the unicard valves are off.
            this.Valves.TurnOffValves(Infrastructure.Enums.UnicardTypes.Four);

            this.Valves.EvacControlValve = false;
            this.Valves.PressureFillGasValve = false;
            this.Valves.C2McctsFan = false;
            this.Valves.CtsLoopFlush = false;

            this.Valves.TurnOffValves(Infrastructure.Enums.UnicardTypes.Six);

            this.CleanUp();

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                // After a failed valve move nothing else is written on that tick, including master
                // cryo and the fans.
                return;
            }

            this.Valves.MasterCryoValve = true;
            this.TurnOffAllFans();

            // back and front rotorary valve blocks.
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);

            // Both rotary blocks get full heater output and the M2 preheat setpoint.
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM2PreheatTemperature);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM2PreheatTemperature);

            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2PreheatTemperature);

            // The M1 bulkhead keeps the M2 preheat setpoint that steps 13 and 14 also write, while
            // the M2 bulkhead moves to its desorb value.
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1M2PreheatTemperature);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Method.BulkHead2DesorbTemperature);

            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(this.Method.C2DesorbTemperature);

            // With a Trap2 preheat of 180, a reading of 169 keeps both inlets true and the step
            // waiting; a reading of 170 passes.
            if (this.Instrument.Instrument7200.TemperatureZones.Trap2.Value < this.Method.Trap2PreheatTemperature - 10)
            {
                this.Valves.M1DesorbIn = true;
                this.Valves.M2DesorbIn = true;
                this.SetStatus(string.Format("Preheating M2 {0}", this.Instrument.Instrument7200.TemperatureZones.Trap2.Status));
                return;
            }

            this.CleanUp();
            this.StopTimer();
        }

        /// <summary>
        /// Sets both desorb inlets false. It is called from the completing tick and again from
        /// Finish.
        /// </summary>
        private void CleanUp()
        {
            // relapse desorption path.
            this.Valves.M1DesorbIn = false;
            this.Valves.M2DesorbIn = false;
        }

        #endregion
    }
}
