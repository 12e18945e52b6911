/*
 * Runs the optional second bake out stage, which ends at once when Method.IsTwoStageBakeOutEnabled
 * is false. While it is enabled, each Tick positions the valves and re-sends the heater and zone
 * setpoints. It keeps M2 desorb and the pump isolation valve open until StageTwoBakeOutDuration
 * minutes have passed, then closes them and stops the timer. Finish closes all valves and turns
 * off the fans.
 */
namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;

    internal sealed class S20B_BakeOut : C2StepBase
    {
        public S20B_BakeOut(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "20")
        {
            // The base gets the shared step id 20 while UniqueId is set to 20B, so this stage
            // shares its id with S20C_BakeOut and is told apart by UniqueId.
            UniqueId = "20B";

            TimeOutMinutes = Method.StageTwoBakeOutDuration + 5;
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
            if (!Method.IsTwoStageBakeOutEnabled)
            {
                // With two-stage bake out off, the step ends on its first tick without touching
                // any valves or heaters.
                StopTimer();

                return;
            }

            //  the 2 position valve is to the M1M2 Position
            //  the 8 Port is to position 10
            //  the Trap Select is in the MctsTrapPosition

           if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            // Trap 1 is driven above its desorb temperature by StageTwoBakeOutTemperature: a
            // desorb of 200 plus 50 gives a setpoint of 250.
            ControlHeater1(Method.Trap1DesorbTemperature + Method.StageTwoBakeOutTemperature, 127, 3, 3);
            ControlHeater2(30, 127, 3, 3); 

            ControlC2Column(Method.C2ColumnBakeOutTemperature, 127, 3, 3);

            //  configure the heaters
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            // The bulkheads are held at their trapping temperatures here, not the bake out values
            // that S20A_BakeOut uses.
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);

            if (Elapsed.TotalMinutes < Method.StageTwoBakeOutDuration)
            {
                StartM1BakeOut();
                SetStatusByMinutes("M1 Forward Bake Out", Elapsed.TotalMinutes, Method.StageTwoBakeOutDuration);
            }
            else
            { 
                StopM1BakeOut();

                //  stop the timer    
                StopTimer();
            }
        }

        /// <summary>
        /// Unlike S20A_BakeOut's method of the same name, this one keeps M1 bake out and M1 desorb
        /// closed and opens only M2 desorb and the pump isolation valve.
        /// </summary>
        private void StartM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;      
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
