/*
 * Prepares the bake-out. Once the valves reach standby nine with M1M2 traps, it pumps through M2
 * for 15 seconds, then isolates the pump for a 5 second equilibration. It then opens the M1
 * bake-out and both desorb-in valves and stops the timer. Finish keeps the GC split valve open in
 * split mode while clearing unicards four and five and a set of named valves; otherwise it turns
 * every valve off.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;
using System.Timers;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S19_BakeOut : CtsStepBase
    {
        public S19_BakeOut(CoreBase core, CtsParameters parameters) : base(core, parameters, "19")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            // In split mode, only unicards four and five and the listed valves are turned off, and
            // the split valve is opened; any other valve keeps its state.
            if (Method.GCSplitOption.Equals(GCSplitOption.Split)) {
                Valves.TurnOffValves(UnicardTypes.Four);
                Valves.TurnOffValves(UnicardTypes.Five);

                Valves.GCSplitValve = true;
                Valves.Unused6v3 = false;
                Valves.C2Fan = false;
                Valves.M1BakeOut = false;
                Valves.M1DesorbIn = false;

                Valves.M2DesorbIn = false;
                Valves.An4Out = false;
                Valves.An5Out = false;
            }
            else {
                Valves.TurnOffAllValves();
            }

            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.StandbyPositionNine, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            const int preM2BakeOutSeconds = 15;
            // Equilibration ends 20 seconds after the step starts: 15 seconds of pumping, then 5
            // seconds with the pump isolated.
            const int preM2BakeOutEquillibrationSeconds = preM2BakeOutSeconds + 5;
            if (Elapsed.TotalSeconds < preM2BakeOutSeconds) {
                Valves.M2DesorbIn = true;
                Valves.CtsPumpIsoValve = true;
                SetStatus($"Pre M2 Bake Out. {Elapsed.TotalSeconds.ToString("N0")} ({preM2BakeOutSeconds.ToString("N0")})");
            }
            else {
                // Closed on every tick after 15 seconds; M2 desorb in stays open from the pumping
                // phase.
                Valves.CtsPumpIsoValve = false;
                if (Elapsed.TotalSeconds < preM2BakeOutEquillibrationSeconds) {
                    SetStatus($"Pre M2 Bake Out Equilibration. {Elapsed.TotalSeconds.ToString("N0")} ({preM2BakeOutEquillibrationSeconds.ToString("N0")})");
                }
                else {
                    Valves.M1DesorbIn = true;
                    Valves.M1BakeOut = true;
                    Valves.M2DesorbIn = true;
                    // These valves open only on the final tick, and both branches of Finish close
                    // them again.
                    StopTimer();
                }
            }
        }
    }
}
