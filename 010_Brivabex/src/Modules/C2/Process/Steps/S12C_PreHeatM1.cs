/*
 * Preheats the first-stage trap (Trap1) once the second-stage trap has cooled, then holds it at
 * temperature for a number of minutes set by the method. Each Tick re-asserts the valves and the
 * Trap2 and C2 trap setpoints, then passes two gates in order. First, Trap2 must fall to within 5
 * degrees of its trapping temperature. Only then are Trap1, the column, the M1 bulkhead and both
 * rotary blocks driven to their preheat values. Trap1 must then come within 10 degrees of its
 * preheat target before the hold clock starts, and StopTimer ends the step once the hold has
 * elapsed.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models;
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;
    using System;

    /// <summary>
    /// Step PreHeatM1.
    /// </summary>
    internal sealed class S12C_PreHeatM1 : C2StepBase
    {
        /// <summary>
        /// Date Time for the preheat hold.
        /// </summary>
        private DateTime? _DateTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="S12C_PreHeatM1" /> class.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="parameters">The parameters.</param>
        public S12C_PreHeatM1(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "12C") => this.GroupId = "12";

        /// <summary>
        /// Finishes this step.
        /// </summary>
        /// <returns></returns>
        protected override bool Finish()
        {
            this.RecordEndOfStepData();
            return base.Finish();
        }

        /// <summary>
        /// On time out.
        /// </summary>
        protected override void OnTimeOut()
        {
            // Finish runs before SetError, so end-of-step data is recorded first; the error
            // message carries the step id and the status of both trap zones.
            base.OnTimeOut();
            this.Finish();
            this.SetError(string.Format("{0}) Timed Out. M1 {1} M2 {2}", this.UniqueId, this.Instrument.Instrument7200.TemperatureZones.Trap1.Status, this.Instrument.Instrument7200.TemperatureZones.Trap2.Status));
        }

        /// <summary>
        /// Does work on another thread.
        /// </summary>
        protected override void Tick()
        {
            this.Valves.M1DesorbIn = true;

            // Nothing else runs until the eight-port, trap and loop valves report the requested
            // positions, so no heater is touched on those ticks.
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, TrapValvePositions.M1M2, LoopValvePositions.Inline))
            {
                return;
            }

            // Controlling Heaters
            this.ControlHeater2(this.Method.Trap2TrappingTemperature);
            this.ControlC2Trap(this.Method.C2TrappingTemperature);

            // Cool down larger Trap2 then go into the rest of the operation.
            if (this.Method.Trap2TrappingTemperature + 5 <= this.Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                // The step keeps waiting while Trap2 reads at or above its trapping temperature
                // plus 5. With a trapping temperature of -30, a reading of -24 waits because -25
                // <= -24, while a reading of -25.5 proceeds.
                this.SetStatusByTemperature("Cooling Trap 2", this.Instrument.Instrument7200.TemperatureZones.Trap2.Value, this.Instrument.Instrument7200.TemperatureZones.Trap2.Setpoint);
                return;
            }

            // The return value is ignored, and the call repeats on every tick that gets past the
            // Trap2 gate.
            this.IsEvacuatingReservoir(true);
            this.ControlTrap1();
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature, max_offset: 10);

            // bulk head
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1PreheatTemperature);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax((byte)255);

            // back and front rotorary valve blocks.
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM1PreheatTemperature);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax((byte)255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockM1PreheatTemperature);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax((byte)255);

            // Heating continues until Trap1 is no more than 10 degrees below its preheat target: a
            // target of 200 waits at 189 and passes at 190.
            if (this.Method.Trap1PreheatTemperature - 10 > this.Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                this.SetStatus(string.Format("Preheating {0}", this.Instrument.Instrument7200.TemperatureZones.Trap1.Status));
                return;
            }

            // The hold start is stamped only once. If Trap1 later drops out of the band, those
            // ticks return at the check above, but the clock still counts from the first pass.
            if (!this._DateTime.HasValue)
            {
                this._DateTime = DateTime.Now;
            }

            var min = DateTime.Now.Subtract(this._DateTime.Value).TotalMinutes;

            // The duration is in minutes because it is compared against TotalMinutes, so a hold of
            // 1.5 ends 90 seconds after the stamp.
            if (min < this.Method.M1PreheatHoldDuration)
            {
                this.SetStatus(string.Format("Preheat hold {0} (min)", min.ToString("N2")));
                return;
            }

            // we are done - stop the timer.
            this.StopTimer();
        }

        /// <summary>
        /// Controls the trap1.
        /// </summary>
        private void ControlTrap1()
        {
            // The cryo heater output is set to 0 and the Trap1 heater to the full byte value 255
            // before the preheat setpoint is written.
            this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax((byte)0);
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Method.Trap1PreheatTemperature);
        }
    }
}
