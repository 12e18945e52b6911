/*
 * Preheats trap M1 while keeping trap M2 cold. Each tick opens M1 desorb-in and sets the hold
 * valve position with traps M1M2. It then holds Trap2 at its trapping temperature and waits until
 * Trap2 is less than 5 degrees above it. After that it runs reservoir evacuation and drives Trap1,
 * the M1 bulkhead and both rotary blocks to their preheat setpoints. Once Trap1 is within 10
 * degrees of its preheat temperature a hold clock starts, and after M1PreheatHoldDuration minutes
 * the timer is stopped.
 */
using Belrador.SL2.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S12C_PreHeatM1 : CtsStepBase
    {
        /// <summary>
        /// Start of the preheat hold: null until Trap1 first comes within range, then set once and
        /// never reset in this class.
        /// </summary>
        private DateTime? _DateTime;

        public S12C_PreHeatM1(CoreBase core, CtsParameters parameters) : base(core, parameters, "12C")
        {
            GroupId = "12";
        }

        /// <summary>
        /// Only records end-of-step data; no valves are turned off here.
        /// </summary>
        protected override bool Finish()
        {
            RecordEndOfStepData();
            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();
            Finish();
            // Finish runs before the error, and the error message carries the Trap1 and Trap2 zone
            // status.
            SetError($"{UniqueId}) Timed Out. M1 {Instrument.Instrument7200.TemperatureZones.Trap1.Status} M2 {Instrument.Instrument7200.TemperatureZones.Trap2.Status}",true);
        }

        protected override void Tick()
        {
            Valves.M1DesorbIn = true;

            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.UtilityValveHold, Infrastructure.Enums.TrapValvePositions.M1M2, Infrastructure.Enums.LoopValvePositions.Inline))
                return;

            ControlHeater2(Method.Trap2TrappingTemperature, 25, 3, -1);

            // With a trapping temperature of -30 and Trap2 reading -22, -25 <= -22 holds and the
            // step keeps waiting; at -26 it goes on.
            if (Method.Trap2TrappingTemperature + 5 <= Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                SetStatusByTemperature($"Cooling Trap 2", Instrument.Instrument7200.TemperatureZones.Trap2.Value, Instrument.Instrument7200.TemperatureZones.Trap2.Setpoint);
                return;
            }

            // Called with true on every tick once Trap2 is cold enough; its result does not gate
            // the rest of the tick.
            IsEvacuatingReservoir(true);
            ControlTrap1();

            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1PreheatTemperature);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);

            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockM1PreheatTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);

            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockM1PreheatTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);


            // With a preheat of 250, the hold starts when Trap1 reads 240 or more. If Trap1 later
            // drops below 240, the status goes back to Preheating but the hold clock keeps running
            // from its first start. The timer can only stop from the hold branch.
            if (Method.Trap1PreheatTemperature -10  > Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                SetStatus($"Preheating {Instrument.Instrument7200.TemperatureZones.Trap1.Status}");
            }
            else
            {
                if (!_DateTime.HasValue)
                    _DateTime = DateTime.Now;

                var duration = (DateTime.Now - _DateTime.Value).TotalMinutes;

                if (duration < Method.M1PreheatHoldDuration)
                    SetStatus($"Preheat hold {duration.ToString("N2")} (min)");
                else
                    StopTimer();
            }
           
        }

        /// <summary>
        /// Sets the CryoTrap1 heater output to 0 and gives Trap1 full heater output at the preheat
        /// setpoint.
        /// </summary>
        private void ControlTrap1()
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.Trap1PreheatTemperature);
        }
    }
}
