/*
 * Runs the C2 trap stage of the bake out for StageThreeBakeOutDuration minutes and has no enable
 * check of its own. Each Tick positions the valves with the trap select at M2M3 and holds traps 1
 * and 2 and the C2 column at 30. It heats the C2 trap to C2BakeOutTemperature, re-sends the
 * bulkhead and rotary setpoints, and keeps M1 desorb and the pump isolation valve open until the
 * duration ends. Finish closes all valves and turns off the fans.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;

    internal sealed class S20C_BakeOut : C2StepBase
    {
        public S20C_BakeOut(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "20")
        {
            // This shares step id 20 with S20B_BakeOut and is told apart by UniqueId.
            UniqueId = "20C";

            // The timeout is five minutes beyond the stage duration with a floor of five, so a 4
            // minute stage times out after 9 minutes.
            TimeOutMinutes = Method.StageThreeBakeOutDuration + 5;
            if (TimeOutMinutes < 5) TimeOutMinutes = 5;
        }

        protected override bool Finish()
        {
            RecordEndOfStepData();

            Valves.TurnOffAllValves();
            TurnOffAllFans();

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
            //  the 2 position valve is to the M2M3 Position
            //  the 8 Port is to position 10
            //  the Trap Select is in the MctsTrapPosition

            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;

            ControlHeater1(30, 10, 3, 3);
            ControlHeater2(30, 10, 3, 3); 
            ControlC2Trap(Method.C2BakeOutTemperature, 127, 3, 3);

            ControlC2Column(30, 10, 3, 3); 
            

            //  configure the heaters
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);         

            // The stage is timed by Elapsed from this step's own start. The first tick at or after
            // StageThreeBakeOutDuration minutes closes the two valves and stops the timer.
            if (Elapsed.TotalMinutes < Method.StageThreeBakeOutDuration)
            {
                StartM1BakeOut();
                SetStatusByMinutes("C2 Trap Forward Bake Out", Elapsed.TotalMinutes, Method.StageThreeBakeOutDuration);
            }
            else
            {
              
                StopM1BakeOut();

                //  stop the timer    
                StopTimer();
            }           
        }

        /// <summary>
        /// Opens only M1 desorb and the pump isolation valve; M1 bake out and M2 desorb are not set
        /// by this step's Tick.
        /// </summary>
        private void StartM1BakeOut()
        {
            Valves.M1DesorbIn = true;
            Valves.CtsPumpIsoValve = true;
        }

        private void StopM1BakeOut()
        {
            Valves.M1DesorbIn = false;
            Valves.CtsPumpIsoValve = false;
        }
    }
}
