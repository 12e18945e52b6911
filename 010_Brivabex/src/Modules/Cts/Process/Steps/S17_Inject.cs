/*
 * Injects from trap M2 to the GC. Each tick sets the hold valve position with traps M2M3. Once it
 * is reached, the tick stamps the inject time once, starts the GC, turns fans off, and sets the M2
 * bulkhead and Trap2 to their inject and desorb setpoints with full Trap2 heater output. It then
 * drops the Trap2 setpoint alias. After InjectionDuration minutes it stops the GC and the timer.
 * Finish stops the GC again, turns off valves like the preceding steps and disables the alias.
 */
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S17_Inject : CtsStepBase
    {
        public S17_Inject(CoreBase core, CtsParameters parameters) : base(core, parameters, "17")
        {
            // The timeout is the injection duration plus 5 minutes, rounded to two decimals, with
            // a floor of 5: 3.456 gives 8.46, and -2 gives 3, which is raised to 5.
            TimeOutMinutes = Math.Round(Method.InjectionDuration + 5, 2);
            if (TimeOutMinutes < 5)
                TimeOutMinutes = 5;
        }

        protected override bool Finish()
        {
            // StopGC is called here too, so the GC is stopped however the step ends through
            // Finish.
            StopGC();
            RecordEndOfStepData();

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

            DisableTrap2SetpointAlias();

            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            // The alias is disabled before the base timeout handling, then the error is raised
            // with the flag set to true.
            DisableTrap2SetpointAlias();
            base.OnTimeOut();
            SetError("Injection Time Out",true);
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveHold, Infrastructure.Enums.TrapValvePositions.M2M3, Infrastructure.Enums.LoopValvePositions.Inline))
                return;

            // The inject time comes from the first tick that reaches the valve position; later
            // ticks leave it unchanged.
            if (!Parameters.SequenceItem.InjectTime.HasValue)
                Parameters.SequenceItem.InjectTime = DateTime.Now;

            // StartGC is called on every tick once the valves are in place.
            StartGC();

            TurnOffAllFans();

            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2M2InjectTemperature);

            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);
            // After the real setpoint moves to the desorb temperature, the alias enabled during M2
            // preheat is turned off, so the controller's setpoint is used as set.
            DisableTrap2SetpointAlias();

            if (Elapsed.TotalMinutes < Method.InjectionDuration)
            {
                SetStatusByMinutes("M2 Injection", Elapsed.TotalMinutes, Method.InjectionDuration);
                return;
            }

            StopGC();
            StopTimer();
        }
    }
}
