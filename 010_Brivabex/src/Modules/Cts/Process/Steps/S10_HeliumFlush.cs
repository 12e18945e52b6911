/*
 * Runs the helium flush step. On start it moves the valves to the flush position, unless the
 * method's flush volume is zero. On each tick it re-applies the flush valve position and does
 * nothing more until that succeeds, then holds both traps at their trapping temperatures. For the
 * first FlushPreFlushDuration seconds it opens the CTS reservoir evacuation and control valves;
 * after that it closes them and stops the step timer. Finish records end-of-step data and turns
 * off all valves.
 */
using Belrador.Common.Data.E7200;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S10_HeliumFlush : CtsStepBase
    {
        public S10_HeliumFlush(CoreBase core, CtsParameters parameters) : base(core, parameters, "10")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override bool Start()
        {
            // With a zero flush volume the move to the flush position is skipped and the step
            // starts at once.
            if (Method.FlushVolume == 0)
                return base.Start();

            // A failed move to the flush position returns false, so the step does not start.
            var success = GotoFlushPosition();
            if (success)
                return base.Start();

            return success;
        }

        protected override void Tick()
        {
            var success = SetFlushPosition();
            if (!success) return;

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3, -1);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3, -1);

            // Elapsed is compared in seconds: with FlushPreFlushDuration 30 the two evacuation
            // valves stay open on ticks from 0 to 29.9 s and are closed on the first tick at or
            // after 30 s.
            if (Elapsed.TotalSeconds < Method.FlushPreFlushDuration)
            {
                Valves.CtsEvacReservoir = true;
                Valves.CtsEvacControlValve = true;

                SetStatus($"PreFlushing with Sweep Purge Gas {Elapsed.TotalSeconds.ToString("N0")} ({Method.FlushPreFlushDuration.ToString("N0")})");
            }
            else
            {
                Valves.CtsEvacReservoir = false;
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }

    //-------------------------------------------------------

        private bool DefaultFlushPosition()
        {
            return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveFlush,
                                          Infrastructure.Enums.TrapValvePositions.M2M3,
                                          Infrastructure.Enums.LoopValvePositions.Off);
        }

        /// <summary>
        /// Picks the eight-port position by sample type. With a positive flush volume, 7650 and
        /// 7410 samples get the sample-flush utility position and any other sample gets the
        /// default. A zero flush volume also gets the default. The loop valve is Off in every case.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0)
            {
                if (GetIs7650Sample())
                {
                    return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveSampleFlush,
                                                  Infrastructure.Enums.TrapValvePositions.M2M3,
                                                  Infrastructure.Enums.LoopValvePositions.Off);
                }
                else if (GetIs7410Sample())
                {
                    return SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveSampleFlush,
                                                  Infrastructure.Enums.TrapValvePositions.M2M3,
                                                  Infrastructure.Enums.LoopValvePositions.Off);
                }
                else
                {
                    return DefaultFlushPosition();
                }
            }

            return DefaultFlushPosition();
        }
    }
}
