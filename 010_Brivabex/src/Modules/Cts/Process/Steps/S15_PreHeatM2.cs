/*
 * Heats trap M2 to its preheat temperature with the valves in the hold position and traps M1M2.
 * During heating the fans are off and the rotary blocks and both bulkheads are on their setpoints.
 * Trap2's controller gets the preheat temperature as a setpoint alias and a real setpoint 20
 * degrees higher. The step ends when Trap2's reading reaches the preheat temperature. When
 * pressure reduction is disabled, the M1 and M2 desorb-in valves stay open while heating and
 * CleanUp closes them. With the GC split option, Start opens the split valve and Finish keeps it
 * open.
 */
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S15_PreHeatM2 : CtsStepBase
    {
        /// <summary>
        /// Added to the preheat temperature for the real Trap2 setpoint: a preheat of 180 gives a
        /// setpoint of 200, while the status shows the alias 180.
        /// </summary>
        private const double PREHEAT_SETPOINT_ADJUSTMENT = 20;

        public S15_PreHeatM2(CoreBase core, CtsParameters parameters) : base(core, parameters, "15")
        {
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            CleanUp();

            if (Method.GCSplitOption.Equals(Infrastructure.Enums.GCSplitOption.Split))
            {
                // Split path: unicards 4 and 5 and the listed valves are cleared one by one,
                // leaving GCSplitValve on, instead of turning off all valves.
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

        protected override bool Start()
        {
            if (Method.GCSplitOption.Equals(Infrastructure.Enums.GCSplitOption.Split))
                Valves.GCSplitValve = true;

            return base.Start();
        }

        protected override void Tick()
        {
            var success = SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveHold, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline);
            if(!success)
                return;

            TurnOffAllFans();

            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockM2PreheatTemperature);

            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockM2PreheatTemperature);

            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpointAlias(Method.Trap2PreheatTemperature);
            // The alias stays enabled after this step; S17_Inject disables it.
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.EnableSetpointAlias();
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2PreheatTemperature + PREHEAT_SETPOINT_ADJUSTMENT);

            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1M2PreheatTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2DesorbTemperature);

            // The exit compares the reading with the preheat temperature, not the higher setpoint.
            // With a preheat of 180, the step ends once Trap2 reads 180 while the controller still
            // aims at 200.
            if ( Instrument.Instrument7200.TemperatureZones.Trap2.Value < Method.Trap2PreheatTemperature )
            {
                if (!Method.IsPressureReductionEnabled)
                {
                    Valves.M1DesorbIn = true;
                    Valves.M2DesorbIn = true;
                }

                string s = $"{Instrument.Instrument7200.TemperatureZones.Trap2.Value.ToString("N0")} ({Instrument.Instrument7200.TemperatureZones.Trap2.SetpointAlias.ToString("N0")})";
                SetStatus($"Waiting for Preheat M2 {s}");
            }
            else
            {
                CleanUp();
                StopTimer();
            }
           
        }

        /// <summary>
        /// Does nothing when pressure reduction is enabled, matching Tick, which does not open
        /// these valves in that mode.
        /// </summary>
        private void CleanUp()
        {
            if(!Method.IsPressureReductionEnabled)
            {
                Valves.M1DesorbIn = false;
                Valves.M2DesorbIn = false;
            }
        }
    }
}
