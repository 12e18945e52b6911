/*
 * Step 11 of the Mil chain. On start it sets LoopValve to false. For the first minute of elapsed
 * time it keeps the Sample and Pressurize valves set to true and shows a Pre Bake Out progress
 * status. Once a minute has passed it stops its timer.
 */
using Brivabex.Modules.Mil.Process.Parameters;
using Brivabex.Models.Core.Base;
using Belrador.Common.Globalization.Dictionaries;

namespace Brivabex.Modules.Mil.Process.Steps
{
    internal sealed class S11 : MilStepBase
    {
        private double _BakeOutDuration;
        private double _GCSplitBakeOutDuration;
        private double _PressurizeDuration;

        private const double MIN_PRESSURE_VALVE_DURATION = 0.2;

        public S11(CoreBase core, MilParameters parameters) :
            base(core, parameters, "11")
        {
        }

        protected override bool Start()
        {
            Instrument.Instrument7650.Valves.LoopValve = false;
            return base.Start();
        }

        protected override void Tick()
        {
            // The valves are set again on every tick during the first minute, not only once.
            if (Elapsed.TotalMinutes < 1)
            {
                Instrument.Instrument7650.Valves.Sample = true;
                Instrument.Instrument7650.Valves.Pressurize = true;
                SetStatusByMinutes($"Pre Bake Out ", Elapsed.TotalMinutes, _BakeOutDuration);
            }
            else
            {
                StopTimer();
            }
        }
    }
}
