/*
 * Bakes the system through the bypass valve path, then cools the traps before ending. Each Tick
 * closes the cryo valve and positions the valves. IsDefaultBakeOut then writes bake-out setpoints
 * and, while Elapsed is below BakeOutTimeOut, opens the M1 bake-out and desorb valves and ends the
 * tick. After the window, the zones go to idle and the step waits for both trap readings to reach
 * 100 or less, keeping the M1 valves open and the cryo heater max at 255 meanwhile. It then closes
 * those valves, sets the cryo heater max to 0 and stops its timer.
 */
namespace Brivabex.Modules.BakeOut.Process.Steps
{
    using Brivabex.Modules.BakeOut.Process.Parameters;

    using Brivabex.Models.Core.Base;

    using Belrador.IMS.Enums;

    internal sealed class S01_C2BakeOut : BakeOutStepBase
    {
        public S01_C2BakeOut(
            CoreBase core,
            ProcessParameters parameters)
            : base(core, parameters, "C2BakeOut")
        {
            // The timeout is the bake window plus ten minutes, clamped to at least 5.
            // BakeOutTimeOut 60 gives 70, while -10 gives 0 and becomes 5.
            this.TimeOutMinutes = this.TemperaturesModel.BakeOutTimeOut + 10;

            if (this.TimeOutMinutes < 5)
            {
                this.TimeOutMinutes = 5;
            }
        }

        /// <summary>
        /// Idle setpoints, which also close the M1 bake-out and desorb valves, are written before
        /// every valve is turned off.
        /// </summary>
        protected override bool Finish()
        {
            this.SetIdleTemperatures();
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void Tick()
        {
            this.Valves.MasterCryoValve = false;

            // Until the valves report success, the tick exits without touching any heater, so
            // neither the bake nor the cooling starts with the valves out of position.
            if (!this.SetValvesAndGetSuccess(
                        EightPortValvePositions.BypassTrapARinse,
                        Brivabex.Infrastructure.Enums.TrapValvePositions.M1M2,
                        Brivabex.Infrastructure.Enums.LoopValvePositions.Inline))
            {
                return;
            }

            // Bake-out setpoints are written on every tick, including the first tick past the
            // window, where SetIdleTemperatures overwrites them straight after.
            if (this.IsDefaultBakeOut())
            {
                return;
            }

            this.SetIdleTemperatures();

            // Either trap above 100 keeps the step cooling. With readings of 105 and 80 it still
            // cools; it ends only when both read 100 or less.
            if (this.Instrument.Instrument7200.TemperatureZones.Trap1.Value > 100
              || this.Instrument.Instrument7200.TemperatureZones.Trap2.Value > 100)
            {
                // SetIdleTemperatures has just closed these three valves, so each cooling tick
                // reopens them.
                this.StartM1BakeOut();
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                this.SetStatus("Cooling Traps below 100");
            }
            else
            {
                // This branch is reached only once both traps read 100 or less. The valves close
                // and the cryo heater max goes to 0 before the timer stops.
                this.StopM1BakeOut();
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                this.StopTimer();
            }
        }

        /// <summary>
        /// It always writes bake-out setpoints for both traps and the six other zones first. The
        /// return value only tells Tick whether the bake window is still open (true) or has ended
        /// (false).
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
        /// Setpoints here take no second argument, and the trap heater max is put at 255 before the
        /// idle trap setpoints are written. Pump isolation and gas injection are not touched.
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
        /// Each zone's heater max is set before its setpoint. The two traps are handled in
        /// IsDefaultBakeOut instead.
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
        /// Opens M1BakeOut, M1DesorbIn and M2DesorbIn together. StopM1BakeOut closes the same
        /// three, so the pair always moves them as a set.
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
