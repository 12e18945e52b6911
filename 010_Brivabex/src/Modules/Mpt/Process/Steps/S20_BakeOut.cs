/*
 * System bake-out step. Tick sets the valves to Position5 when the 7650 F1 bake flush applies
 * (configuration flag plus a 7650 sample) and to Position2 otherwise. It then turns off all cryo,
 * raises six heater zones to their bake-out setpoints and keeps the pump isolation valve open for
 * BakeOutDuration minutes. Finish restores idle setpoints from TemperaturesModel for eight zones
 * and turns off all valves.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;

namespace Brivabex.Modules.Mpt.Process.Steps
{ 
    internal sealed class S20_BakeOut : MptStepBase
    {
        public S20_BakeOut(Brivabex.Models.Core.Base.CoreBase core, MptParameters parameters) : base(core, parameters, "20")
        {
            // The timeout is the bake duration plus five minutes, with a floor of five and, unlike
            // S17, no rounding; a 30 minute bake gives 35.
            TimeOutMinutes = Method.BakeOutDuration + 5.0;
            if (TimeOutMinutes < 5.0) TimeOutMinutes = 5.0;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(TemperaturesModel.IdleTrap1);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(TemperaturesModel.IdleTrap2);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM1BulkHead);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(TemperaturesModel.IdleM2BulkHead);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(TemperaturesModel.IdleBackRotary);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(TemperaturesModel.IdleFrontRotary);
            Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleSampleTransferLine);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(TemperaturesModel.IdleGCTransferLine);
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // The loop valve, which Start opens in the F1 flush path, is closed only if the 7650
            // is communicating. Finish then restores idle setpoints before the base timeout
            // handling runs.
            if(Instrument.Instrument7650.IsCommunicating)
                Instrument.Instrument7650.Valves.LoopValve = false;

            Finish();

            base.OnTimeOut();
        }

        protected override bool Start()
        {
            // In the F1 flush path, the loop valve is opened only if the move to the F1 bake
            // position succeeds. On failure base.Start still runs, but false is returned.
            if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
            {
                bool result = GotoF1BakePosition();
                if (result)
                {
                    Instrument.Instrument7650.Valves.LoopValve = true;
                    return base.Start();
                }
                else
                {
                    base.Start();
                    return result;
                }
            }
            else
                return base.Start();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = false;

            // This condition is re-evaluated on every tick and again in StartBakeOut and
            // StopBakeOut, so all three agree only while the flag and sample type stay unchanged.
            if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
            {
                if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position5,
                                            TrapValvePositions.M1M2,
                                            LoopValvePositions.Inline))
                    return;
            }
            else
            {
                if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.Position2,
                                            TrapValvePositions.M1M2,
                                            LoopValvePositions.Inline))
                    return;
            }

            Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();

            // Each zone gets heater max 255 before its setpoint; both rotary blocks share
            // RotaryValveBlockBakeOutTemperature.
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.Trap1BakeOutTemperature);

            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2BakeOutTemperature);

            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockBakeOutTemperature);

            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockBakeOutTemperature);

            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1BakeOutTemperature);

            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2BakeOutTemperature);    

            // StartBakeOut is called on every tick while the bake runs. A 30 minute bake ends on
            // the first tick at or after 30 minutes of Elapsed, when the valves are closed and the
            // timer stopped.
            if (Elapsed.TotalMinutes < Method.BakeOutDuration)
            {
                StartBakeOut();
                SetStatusByMinutes("System Bake", Elapsed.TotalMinutes, Method.BakeOutDuration);
            }
            else
            {
                StopBakeOut();
                StopTimer();
            }
        }

        private void StartBakeOut()
        {
            Valves.PumpIsoValve = true;
            // The pressure fill gas valve opens alongside the pump isolation valve only in the F1
            // flush path.
            if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample()) Valves.PressureFillGasValve = true;
        }

        private void StopBakeOut()
        {
            Valves.PumpIsoValve = false;
            if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample()) Valves.PressureFillGasValve = false;
        }
    }
}
