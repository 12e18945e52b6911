/*
 * Holds C2 separation for a time set by the method, with the loop back at Inline and the column
 * driven to its separation temperature. The C2 trap keeps its preheat setpoint at full heater
 * output. When the duration has passed, the master cryo valve is set true just before the timer
 * stops. Finish clears the Four and Six unicard groups and four named valves instead of calling
 * TurnOffAllValves.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;

    internal sealed class S15C : C2StepBase
    {
        public S15C(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "15C") => this.GroupId = "15";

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
                this.Valves.MasterCryoValve = true;
                return;
            }

            this.Valves.MasterCryoValve = false;
            // The column targets the separation temperature instead of the trapping temperature,
            // and passes max_offset 60, where step 12C passes 10.
            this.ControlC2Column(this.Method.C2ColumnSeperationTemperature, max_offset: 60);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(this.Method.C2PreheatTemperature);

            if (this.Elapsed.TotalMinutes < this.Method.C2TrapSeperationDuration)
            {
                this.SetStatus(string.Format("C2 Seperation {0} ({1})", this.Elapsed.TotalMinutes.ToString("N2"), this.Method.C2TrapSeperationDuration.ToString("N2")));
                return;
            }

            // This is set only on the finishing tick, so the valve is already true when Finish
            // runs.
            this.Valves.MasterCryoValve = true;

            this.StopTimer();
        }

        #endregion
    }
}
