/*
 * Holds the second-stage trap for the method's Trap2 preheat duration. Each tick, once the valves
 * are confirmed, it sets master cryo true, moves the M2 bulkhead to its inject temperature, turns
 * the fans off and keeps the column at its trapping temperature. No Trap2 or C2 trap setpoint is
 * written here. The step ends on elapsed minutes alone. Finish clears the same valve set as the M2
 * preheat step but does not touch the desorb inlets.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;

    /// <summary>
    /// Holds the 2nd stage trap while heating.
    /// </summary>
    /// <seealso cref="Brivabex.Modules.C2.Process.Steps.StepBase" />
    internal sealed class S16B_M2Hold : C2StepBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="S16B_M2Hold" /> class.
        /// </summary>
        /// <param name="core"></param>
        /// <param name="parameters">The parameters.</param>
        public S16B_M2Hold(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "16B") => this.GroupId = "16";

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

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }

            this.Valves.MasterCryoValve = true;

            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Method.BulkHead2M2InjectTemperature);

            this.TurnOffAllFans();

            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);

            // Elapsed is in minutes, so a duration of 0.5 holds for about thirty seconds; the
            // status shows elapsed time against the target to two decimals.
            if (this.Elapsed.TotalMinutes < this.Method.Trap2PreheatDuration)
            {
                this.SetStatus(string.Format("M2 Preheat Hold {0} ({1})", this.Elapsed.TotalMinutes.ToString("N2"), this.Method.Trap2PreheatDuration.ToString("N2")));
                return;
            }

            this.StopTimer();
        }

        #endregion Methods
    }
}
