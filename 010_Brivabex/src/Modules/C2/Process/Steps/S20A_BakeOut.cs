/*
 * Runs the main system bake out for Method.M2BakeOutDuration minutes. Each Tick positions the
 * valves, turns off the fans and calls IsDefaultBakeOut. That method re-applies the heater limits
 * and bake out setpoints and keeps the four bake out valves open until the duration has passed.
 * After that, Tick closes those valves and stops the timer. Both Finish and a timeout close the
 * bake out valves and then all valves.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using System;
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models; 

    internal sealed class S20A_BakeOut : C2StepBase
    {
        public S20A_BakeOut(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "20A")
        {
            GroupId = "20";

            // The timeout allows five minutes past the bake out duration and is never below five.
            // A 10 minute bake out times out at 15 minutes, and a duration of 0 or less still gets
            // 5.
            TimeOutMinutes = Method.M2BakeOutDuration + 5;
            if (TimeOutMinutes < 5) TimeOutMinutes = 5;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            StopM1BakeOut();

            Valves.TurnOffAllValves();

            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            //  cleanup all the valves and stop monitoring in the finish part of the base class.
            Finish();

            base.OnTimeOut();
        }
        protected override void Tick()
        {
            //  default so you can bake out m1 (or trap 1 in c2).
            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            TurnOffAllFans();

            // True means the bake out is still running, so the valves stay open and the timer
            // keeps going.
            if (IsDefaultBakeOut()) return;
        
            StopM1BakeOut();

            //  stop the timer    
            StopTimer();
        }

        /// <summary>
        /// Setpoints are sent on every call, before the duration check, so they are re-applied each
        /// tick, including the last one. Returns true while Elapsed is under the duration: with a
        /// 30 minute duration, the tick at 29.9 minutes still bakes and the one at 30 ends the
        /// step.
        /// </summary>
        private Boolean IsDefaultBakeOut()
        {
            //  configure the heaters for the bake out
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.Trap1BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(Method.C2ColumnBakeOutTemperature);
            ControlC2Trap(30, 127, 3, 3);

            if (Elapsed.TotalMinutes < Method.M2BakeOutDuration)
            {
                StartM1BakeOut();
                SetStatusByMinutes("System Bake Out", Elapsed.TotalMinutes, Method.M2BakeOutDuration);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the same four valves that StopM1BakeOut closes, including the pump isolation
        /// valve.
        /// </summary>
        private void StartM1BakeOut()
        {
            Valves.M1BakeOut = true;
            Valves.M1DesorbIn = true;
            Valves.M2DesorbIn = true;
            Valves.CtsPumpIsoValve = true;
        }

        private void StopM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;
            Valves.CtsPumpIsoValve = false;
        }
    }
}
