/*
 * Runs the sweep/purge gas preflush. Each Tick opens the master cryo valve and drives the valves
 * to a flush position. It then holds heater 1 at the trap 1 trapping temperature, runs reservoir
 * evacuation, and keeps the evac control valve open until FlushPreFlushDuration seconds have
 * elapsed. After that it closes the valve and calls StopTimer. Start moves to the flush position
 * only when FlushVolume is nonzero, and Finish records end-of-step data before switching the
 * valves off.
 */
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.SL2.Interfaces;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S10_HeliumFlush : MptStepBase
    {
        public S10_HeliumFlush(CoreBase core, MptParameters parameters) : base(core, parameters, "10")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            // Until the valves report the requested positions, the tick ends here, so heating and
            // the preflush timing wait for a later tick.
            if (!SetFlushPosition())
                return;

            ControlHeater1(Method.Trap1TrappingTemperature);

            // The return value is ignored, so evacuation runs alongside the preflush instead of
            // blocking it.
            IsEvacuatingReservoir();

            // With FlushPreFlushDuration 30, ticks before 30 s keep the valve open, and the first
            // tick at or after 30 s closes it and stops the timer.
            if (Elapsed.TotalSeconds < Method.FlushPreFlushDuration)
            {
                Valves.EvacControlValve = true;

                SetStatus($"Preflushing with Sweep Purge Gas {Elapsed.TotalSeconds.ToString("N0")} ({Method.FlushPreFlushDuration.ToString("N0")})");
            }
            else
            {
                Valves.EvacControlValve = false;

                StopTimer();
            }
        }

        protected override bool Start()
        {
            bool success = base.Start();

            if (Method.FlushVolume == 0.0)
                return success;

            // GotoFlushPosition is called before success is checked, so it still runs when
            // base.Start failed; both must succeed.
            return GotoFlushPosition() && success;
        }

        /// <summary>
        /// A positive FlushVolume with a 7650 or 7410 sample selects eight-port Position_5, and
        /// every other case, including zero volume, uses DefaultFlushPosition. The trap valve goes
        /// to M2M3 only for an Is7200WithLoop configuration, and the loop valve stays Off in every
        /// branch.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0.0)
            {
                if (GetIs7650Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.M2M3, LoopValvePositions.Off);
                    }
                    else
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.Off, LoopValvePositions.Off);
                    }
                }
                else if (GetIs7410Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.M2M3, LoopValvePositions.Off);
                    }
                    else
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.Position_5, TrapValvePositions.Off, LoopValvePositions.Off);
                    }
                }
            }

            return DefaultFlushPosition();
        }

        private bool DefaultFlushPosition()
        {
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.M2M3, LoopValvePositions.Off);
            }
            else
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.Off, LoopValvePositions.Off);
            }
        }
    }
}
