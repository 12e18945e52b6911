/*
 * Holds trap M2 after preheat for Trap2PreheatDuration minutes, with fans off and the M2 bulkhead
 * at its injection temperature. Trap2's setpoint and the valve positions are not changed during
 * the hold. Finish turns valves off the same way as the preheat step, keeping the GC split valve
 * on when splitting.
 */
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S16_M2Hold : CtsStepBase
    {
        public S16_M2Hold(CoreBase core, CtsParameters parameters) : base(core, parameters, "16")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            // Split path matches S15_PreHeatM2: cards 4 and 5 and the listed valves go off and
            // GCSplitValve stays on.
            if (Method.GCSplitOption.Equals(Infrastructure.Enums.GCSplitOption.Split))
            {
                Valves.TurnOffValves(Infrastructure.Enums.UnicardTypes.Four);
                Valves.TurnOffValves(Infrastructure.Enums.UnicardTypes.Five);
                Valves.GCSplitValve = true;
                Valves.EvacReservoir = false;
                Valves.Unused6v3 = false;
                Valves.C2Fan = false;
                Valves.M1BakeOut = false;
                Valves.M1DesorbIn = false;
                Valves.M2DesorbIn = false;
                Valves.An4Out = false;
                Valves.An5Out = false;
            }
            else
            {
                Valves.TurnOffAllValves();
            }

            return base.Finish();
        }

        protected override void Tick()
        {
            // Preheat
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2M2InjectTemperature);

            TurnOffAllFans();

            // Elapsed is measured in minutes: a duration of 1.5 ends the step on the first tick at
            // or after 90 s.
            if (Elapsed.TotalMinutes < Method.Trap2PreheatDuration)
            {
                SetStatus($"M2 Preheat Hold {Elapsed.TotalMinutes.ToString("N2")} ({Method.Trap2PreheatDuration.ToString("N2")})");
                return;
            }

            StopTimer();
        }
    }
}
