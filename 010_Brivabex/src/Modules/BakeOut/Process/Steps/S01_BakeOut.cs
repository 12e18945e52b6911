/*
 * Runs a timed system bake. Each Tick closes the cryo valve, positions the eight-port, trap and
 * loop valves, opens pump isolation and gas injection, and writes bake-out setpoints to the 7200
 * zones and, when present, the 7650 zones. Once Elapsed reaches BakeOutTimeOut, the zones drop to
 * idle setpoints and the timer is stopped. Finish repeats the idle settings and shuts every valve.
 */
namespace Brivabex.Modules.BakeOut.Process.Steps
{
    using Brivabex.Modules.BakeOut.Process.Parameters;
    using Brivabex.Models.Core.Base;

    using Belrador.IMS.Enums;

    internal sealed class S01_BakeOut : BakeOutStepBase
    {
        public S01_BakeOut(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "BakeOut")
        {
            // The step timeout is five minutes longer than the bake window that Tick checks, so
            // BakeOutTimeOut 60 gives 65. No lower bound is applied here, unlike the other
            // bake-out steps.
            this.TimeOutMinutes = this.TemperaturesModel.BakeOutTimeOut + 5;
        }

        /// <summary>
        /// Idle setpoints go first, and that call already clears PumpIsoValve and InjectGas.
        /// TurnOffAllValves then closes the rest.
        /// </summary>
        protected override bool Finish()
        {
            this.SetIdleTemperatures();
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        /// <summary>
        /// Valve states and setpoints are resent on every tick rather than once, so a value changed
        /// elsewhere during the bake is written back on the next pass.
        /// </summary>
        protected override void Tick()
        {
            try
            {
                this.Valves.MasterCryoValve = false;

                // If the valves are not confirmed in position, the tick ends before any heater or
                // gas change. Nothing below runs until a later tick gets success.
                if (!this.SetValvesAndGetSuccess(
                            EightPortValvePositions.TrapToM1,
                            Brivabex.Infrastructure.Enums.TrapValvePositions.M1M2,
                            Brivabex.Infrastructure.Enums.LoopValvePositions.Inline))
                {
                    return;
                }
                this.Valves.PumpIsoValve = true;
                this.Valves.InjectGas = true;
                this.Set7650ZoneSetpoints();
                this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTrap1, 255);
                this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTrap2, 255);
                this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.TemperaturesModel.BakeOutBackRotary, 255);
                this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.TemperaturesModel.BakeOutFrontRotary, 255);
                this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(this.TemperaturesModel.BakeOutGCTransferLine, 192);
                this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.TemperaturesModel.BakeOutSampleTransferLine, 192);
                this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.TemperaturesModel.BakeOutM1BulkHead, 255);
                this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.TemperaturesModel.BakeOutM2BulkHead, 255);
                // Elapsed is compared in fractional minutes. With BakeOutTimeOut 60, a tick at
                // 59.9 still bakes and reports progress, while 60.0 falls through to idle.
                if (this.Elapsed.TotalMinutes < this.TemperaturesModel.BakeOutTimeOut)
                {
                    this.SetStatusByMinutes("System Bake", this.Elapsed.TotalMinutes, this.TemperaturesModel.BakeOutTimeOut);

                    return;
                }
                this.SetIdleTemperatures();
                this.StopTimer();
            }
            catch (System.Exception e)
            {
                // Exceptions from valve or controller calls are logged to the logs directory and
                // reported through SetError with the flag true, so they do not escape Tick.
                Belrador.Logging.DebugLog.WriteToLog(Brivabex.Infrastructure.Directories.Paths.Current.Logs, e);
                this.SetError(e.Message, true);
            }
        }

        /// <summary>
        /// This applies only when inlet one is the E7650 type and the 7650 reports communicating.
        /// Otherwise the 7650 zones keep their current setpoints and no error is raised.
        /// </summary>
        private void Set7650ZoneSetpoints()
        {
            if (this.Configuration.InletOneValue == Brivabex.Infrastructure.Enums.InletTypes.E7650)
            {
                if (this.Instrument.Communication.Is7650Communicating)
                {
                    this.Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(this.TemperaturesModel.BakeOutOven, 200);
                    this.Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(this.TemperaturesModel.BakeOutGripper, 255);
                    this.Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTransferLine, 255);
                    this.Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(this.TemperaturesModel.BakeOutLineToJunction, 180);
                    this.Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetSetpoint(this.TemperaturesModel.BakeOutLoopBlock, 180);
                    this.Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(this.TemperaturesModel.BakeOutTransferLineTo7200, 255);
                }
            }
        }

        /// <summary>
        /// Restores idle setpoints on the eight 7200 zones that Tick raises and closes the two
        /// valves Tick opened. The 7650 zones are not returned to idle here.
        /// </summary>
        private void SetIdleTemperatures()
        {
            this.Valves.PumpIsoValve = false;
            this.Valves.InjectGas = false;

            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.TemperaturesModel.IdleTrap1, 255);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.TemperaturesModel.IdleTrap2, 255);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.TemperaturesModel.IdleM1BulkHead, 255);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.TemperaturesModel.IdleM2BulkHead, 255);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(this.TemperaturesModel.IdleGCTransferLine, 192);
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.TemperaturesModel.IdleSampleTransferLine, 192);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.TemperaturesModel.IdleBackRotary, 255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.TemperaturesModel.IdleFrontRotary, 255);
        }
    }
}
