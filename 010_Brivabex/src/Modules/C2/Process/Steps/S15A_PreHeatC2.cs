/*
 * Heats the C2 trap to its preheat temperature once the valves reach Position5, M1M2 and loop Off.
 * The master cryo valve is held true until the valves are in place and set false afterwards. The
 * column stays at its trapping temperature while the C2 trap heater runs at full output. The step
 * ends once the trap is within 10 degrees of its setpoint, and Finish turns off all valves.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Modules.C2.Process.Parameters;
    using global::Brivabex.Models.Core.Base;

    /// <summary>
    /// Preheat of C2 trap.
    /// </summary>
    internal sealed class S15A_PreHeatC2 : C2StepBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="S15A_PreHeatC2" /> class.
        /// </summary>
        /// <param name="core">The core.</param>
        /// <param name="parameters">The parameters.</param>
        public S15A_PreHeatC2(CoreBase core, C2Parameters parameters)
            : base(core, parameters, "15A")
        {
            this.GroupId = "15";
        }

        #endregion Constructors

        #region Methods

        protected override bool Finish()
        {
            this.RecordEndOfStepData();
            this.Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!this.SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5, Infrastructure.Enums.TrapValvePositions.M1M2,
                            Infrastructure.Enums.LoopValvePositions.Off))
            {
                // Master cryo stays true on every tick where the valves have not yet reached their
                // positions.
                this.Valves.MasterCryoValve = true;
                return;
            }

            this.Valves.MasterCryoValve = false;
            this.ControlC2Column(this.Method.C2ColumnTrappingTemperature);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(this.Method.C2PreheatTemperature);

            // With a preheat of 250, the step waits at 239.9 and ends at 240.
            if (this.Instrument.Instrument7200.TemperatureZones.C2Trap.Value < this.Method.C2PreheatTemperature - 10)
            {
                this.SetStatus(string.Format("Preheating C2 Trap {0}", this.Instrument.Instrument7200.TemperatureZones.C2Trap.Status));
                return;
            }

            this.StopTimer();
        }

        #endregion Methods
    }
}
