/*
 * Runs a timed preflush that uses sweep purge gas. When the flush volume is nonzero, Start first
 * moves to the flush position. Each tick then sets the flush valve layout, holds trapping
 * temperatures and keeps the reservoir evac and evac control valves open until
 * FlushPreFlushDuration seconds pass, then closes them and stops the timer.
 */
using Belrador.Common.Functions.Formats.Numerics;
using Brivabex.Modules.C2.Process.Parameters;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;

using static Brivabex.Infrastructure.C2.PositionReferences;

namespace Brivabex.Modules.C2.Process.Steps
{
    internal sealed class S10_HeliumFlush : C2StepBase
    {
        public S10_HeliumFlush(CoreBase core, C2Parameters parameters) : base(core, parameters, "10")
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
            if (Method.FlushVolume == 0) return base.Start();

            var result = GotoFlushPosition(); 
            if (result) return base.Start();
            return result;
        }

        protected override void Tick()
        {
            if (!SetFlushPosition()) return;

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 3);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3);
            ControlC2Trap(Method.C2TrappingTemperature, 25, 3);
            ControlC2Column(Method.C2ColumnTrappingTemperature, 25, 3);

            // Elapsed is in seconds; with a duration of 30, the valves stay open through the first
            // 30 seconds.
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

        private bool DefaultFlushPosition()
        {
            return SetValvesAndGetSuccess((EightPortValvePositions)Ports.P2, TrapValvePositions.M2M3, LoopValvePositions.Off);
        }


        /// <summary>
        /// With a nonzero flush volume, 7650 and 7410 samples use port M5. Every other case,
        /// including zero volume, uses the P2 default; all layouts keep trap M2M3 with the loop
        /// off.
        /// </summary>
        private bool SetFlushPosition()
        {
            if (Method.FlushVolume > 0)
            {
                if (GetIs7650Sample())
                {
                    return SetValvesAndGetSuccess((EightPortValvePositions)Ports.M5, TrapValvePositions.M2M3, LoopValvePositions.Off);
                }

                if (GetIs7410Sample())
                {
                    return SetValvesAndGetSuccess((EightPortValvePositions)Ports.M5, TrapValvePositions.M2M3, LoopValvePositions.Off);
                }
            }


            return DefaultFlushPosition();
        }
    }
}
