/*
 * Preheats trap 1 with the trap valve on the M1M2 path and the loop Inline. Each tick sets the
 * valves and runs reservoir evacuation without waiting on it. For a method that is not cryo free,
 * it drives heater 1 through ControlTrap1 and heater 2 to the M1M2 temperature. The timer stops
 * only once trap 1 is within 10 below its preheat temperature and trap 2 is within 10 of its
 * setpoint either way. A cryo-free method skips all heating and stops on the first tick that
 * reaches the valve positions.
 */
using Belrador.Common.Data.E7200;
using Belrador.SL2.Interfaces;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mpt.Process.Parameters;
using System;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S12_PreHeat_M1 : MptStepBase
    {
        public S12_PreHeat_M1(CoreBase core, MptParameters parameters) : base(core, parameters, "12")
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

            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position_2, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                return;

            IsEvacuatingReservoir(true);

            if (!Method.IsDowCryoFree)
            {
                ControlTrap1();
                ControlHeater2(Method.Trap2M1M2Temperature);
                // Example: preheat 120 with trap 1 at 105 keeps waiting (110 > 105); at 111 the
                // check passes.
                if (Method.Trap1PreheatTemperature - 10 > Instrument.Instrument7200.TemperatureZones.Trap1.Value)
                {
                    SetStatus($"Preheating {Instrument.Instrument7200.TemperatureZones.Trap1.Status}");
                    return;
                }
                // This is an absolute difference, so trap 2 running more than 10 above or below
                // its setpoint keeps the step waiting.
                if (Math.Abs(Method.Trap2M1M2Temperature - Instrument.Instrument7200.TemperatureZones.Trap2.Value) > 10)
                {
                    SetStatus($"M2 Preheat to be within 10°C.");
                    return;
                }
                // Once both temperatures are in range, heater 1 gets a fixed 40 limit as its last
                // setting before StopTimer, after ControlTrap1 has already run this tick.
                ControlHeater1(Method.Trap1PreheatTemperature, 40, 7, 7);
            }
            else if (Method.IsDowCryoFree)
            {
                SetStatus($"Cryo Free Method: Skipping Preheat");
            }

            StopTimer();
        }

        /// <summary>
        /// Chooses heater 1's second argument, and the last two, from the band the preheat
        /// temperature falls in. From 10 upward, a gap above 25 between setpoint and the trap 1
        /// reading gets a larger value (150, or 175 in the bands below 40), and otherwise a band
        /// value applies. For example, preheat 120 with trap 1 at 80 (gap 40) gives 150, and at 100
        /// (gap 20) gives 55. Below 10 the reading is ignored: 40 down to -30, 20 down to -50, and
        /// 10 below that.
        /// </summary>
        private void ControlTrap1()
        {
            if (Method.Trap1PreheatTemperature >= 130.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 150, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 100, 7, 7);
                }
            }
            else if (Method.Trap1PreheatTemperature >= 100.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 150, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 55, 7, 7);
                }
            }
            else if (Method.Trap1PreheatTemperature >= 50.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 150, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 50, 7, 7);
                }
            }
            else if (Method.Trap1PreheatTemperature >= 40.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 150, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 45, 7, 7);
                }
            }
            else if (Method.Trap1PreheatTemperature >= 20.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 175, 7, 7);
                }
                else
                {
                    // The two lowest positive bands use 6 and -2 for the last arguments, instead
                    // of 7 and 7, when close to setpoint.
                    ControlHeater1(Method.Trap1PreheatTemperature, 40, 6, -2);
                }
            }
            else if (Method.Trap1PreheatTemperature >= 10.0)
            {
                if (Method.Trap1PreheatTemperature > 0.0 & (Method.Trap1PreheatTemperature - Instrument.Instrument7200.TemperatureZones.Trap1.Value) > 25)
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 175, 7, 7);
                }
                else
                {
                    ControlHeater1(Method.Trap1PreheatTemperature, 40, 6, -2);
                }
            }
            else if (Method.Trap1PreheatTemperature >= -30.0)
            {
                ControlHeater1(Method.Trap1PreheatTemperature, 40, 6, -2);
            }
            else if (Method.Trap1PreheatTemperature >= -50.0)
            {
                ControlHeater1(Method.Trap1PreheatTemperature, 20, 6, -2);
            }
            else
            {
                ControlHeater1(Method.Trap1PreheatTemperature, 10, 6, -2);
            }
        }
    }
}
