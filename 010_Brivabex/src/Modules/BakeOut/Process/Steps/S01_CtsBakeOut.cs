/*
 * Bakes the system through the bypass valve path, then holds until both traps cool before ending,
 * with every tick guarded by a catch that logs and reports errors. Each Tick closes the cryo valve
 * and positions the valves. IsDefaultBakeOut writes bake-out setpoints and keeps the M1 bake-out
 * and desorb valves open for the bake window. After that window the zones are set to idle, and the
 * step either keeps cooling while a trap reads above 100 or closes the M1 valves, zeroes the cryo
 * heater max and stops its timer. Finish reapplies the idle settings and shuts all valves.
 */
namespace Brivabex.Modules.BakeOut.Process.Steps
{
    using Brivabex.Modules.BakeOut.Process.Parameters;

    using Brivabex.Models.Core.Base;

    using Belrador.IMS.Enums;

    internal sealed class S01_CtsBakeOut : BakeOutStepBase
    {
        public S01_CtsBakeOut(
            CoreBase core,
            ProcessParameters parameters)
            : base(core, parameters, "CtsBakeOut")
        {
            // Adds ten minutes to the bake window for the step timeout, with a floor of 5. A
            // BakeOutTimeOut of 30 gives 40, and a negative value small enough to sum below 5 is
            // raised to 5.
            this.TimeOutMinutes = this.TemperaturesModel.BakeOutTimeOut + 10;
            if (this.TimeOutMinutes < 5)
            {
                this.TimeOutMinutes = 5;
            }
        }

        /// <summary>
        /// SetIdleTemperatures runs before TurnOffAllValves, so the M1 bake-out and desorb valves
        /// are already closed and the idle setpoints already sent when every valve is switched off.
        /// </summary>
        protected override bool Finish()
        {
            this.SetIdleTemperatures();
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void Tick()
        {
            try
            {
                this.Valves.MasterCryoValve = false;

                // A failed valve move ends the tick early. No setpoint or heater change is made
                // until the valves report success on a later tick.
                if (!this.SetValvesAndGetSuccess(
                            EightPortValvePositions.BypassTrapARinse,
                            Brivabex.Infrastructure.Enums.TrapValvePositions.M1M2,
                            Brivabex.Infrastructure.Enums.LoopValvePositions.Inline))
                {
                    return;
                }

                // While Elapsed is under BakeOutTimeOut this returns true and the tick stops here.
                // Otherwise the bake-out setpoints it just wrote are replaced by idle ones below.
                if (this.IsDefaultBakeOut())
                {
                    return;
                }

                this.SetIdleTemperatures();

                // Cooling continues if either trap reads above 100. Both must be at or below 100
                // to proceed, so readings of 100 and 100 finish, while 101 and 20 do not.
                if (this.Instrument.Instrument7200.TemperatureZones.Trap1.Value > 100
                  || this.Instrument.Instrument7200.TemperatureZones.Trap2.Value > 100)
                {
                    // Reopens the valves that SetIdleTemperatures closed a moment earlier, so they
                    // stay open throughout cooling.
                    this.StartM1BakeOut();
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                    this.SetStatus("Cooling Traps below 100");

                    return;
                }

                // This point is reached only when both traps are at or below 100. The M1 valves
                // close and the cryo heater max is set to 0 before StopTimer.
                this.StopM1BakeOut();
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                this.StopTimer();
            }
            catch (System.Exception e)
            {
                Belrador.Logging.DebugLog.WriteToLog(Brivabex.Infrastructure.Directories.Paths.Current.Logs, e);
                // Any exception in the tick is logged to the logs directory and passed to SetError
                // with the flag true, instead of propagating out of Tick.
                this.SetError(e.Message, true);
            }
        }

        /// <summary>
        /// Bake-out setpoints and heater max values are applied unconditionally. The bool reports
        /// only whether Elapsed is still inside BakeOutTimeOut, in which case the M1 valves are
        /// opened and progress is shown.
        /// </summary>
        private bool IsDefaultBakeOut()
        {
            this.SetBakeOutTemperatures();
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTrap1);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTrap2);

            if (this.Elapsed.TotalMinutes < this.TemperaturesModel.BakeOutTimeOut)
            {
                this.StartM1BakeOut();
                this.SetStatusByMinutes("System Bake Out", this.Elapsed.TotalMinutes, this.TemperaturesModel.BakeOutTimeOut);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Closes the M1 bake-out and desorb valves, restores the trap heater max to 255, and sends
        /// idle setpoints to the traps and the six other 7200 zones. Pump isolation and gas
        /// injection are left as they are.
        /// </summary>
        private void SetIdleTemperatures()
        {
            this.StopM1BakeOut();
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.TemperaturesModel.IdleM1BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.TemperaturesModel.IdleM2BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(this.TemperaturesModel.IdleGCTransferLine);
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.TemperaturesModel.IdleSampleTransferLine);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.TemperaturesModel.IdleBackRotary);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.TemperaturesModel.IdleFrontRotary);
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.TemperaturesModel.IdleTrap1);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.TemperaturesModel.IdleTrap2);
        }

        /// <summary>
        /// Covers the bulkheads, rotaries and transfer lines, setting each heater max before its
        /// setpoint. The traps are handled separately in IsDefaultBakeOut.
        /// </summary>
        private void SetBakeOutTemperatures()
        {
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.TemperaturesModel.BakeOutM1BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.TemperaturesModel.BakeOutM2BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.TemperaturesModel.BakeOutBackRotary);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.TemperaturesModel.BakeOutFrontRotary);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetHeaterMax(192);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(this.TemperaturesModel.BakeOutGCTransferLine);
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetHeaterMax(192);
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.TemperaturesModel.BakeOutSampleTransferLine);
        }

        /// <summary>
        /// Sets the same three valves that StopM1BakeOut clears. Calling one right after the other
        /// within a tick leaves them in the state of the later call.
        /// </summary>
        private void StartM1BakeOut()
        {
            this.Valves.M1BakeOut = true;
            this.Valves.M1DesorbIn = true;
            this.Valves.M2DesorbIn = true;
        }

        private void StopM1BakeOut()
        {
            this.Valves.M1BakeOut = false;
            this.Valves.M1DesorbIn = false;
            this.Valves.M2DesorbIn = false;
        }
    }
}
