namespace Brivabex.Modules.C2.Process.Steps
{
    using Brivabex.Infrastructure;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Models.Core.Base;
    using Brivabex.Modules.C2.Process.Parameters;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Temperatures.Models;
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Injection step of the sample cycle, grouped under "17" with other step 17 variants.
    /// </summary>
    internal sealed class S17A_Inject : C2StepBase
    {
        public S17A_Inject(CoreBase core, C2Parameters parameters) :
            base(core, parameters, "17A")
        {
            GroupId = "17";

            // Timeout is the injection duration plus five minutes of slack, floored at five, e.g.
            // a 2.5 minute injection gives 7.5 minutes.
            TimeOutMinutes = Math.Round(Method.InjectionDuration + 5, 2);
            if (TimeOutMinutes < 5) TimeOutMinutes = 5;
        }

        /// <summary>
        /// Stops the GC trap controller and records end-of-step data before any valve is turned
        /// off.
        /// </summary>
        protected override bool Finish()
        {
            //  turn off the gc trap temperature controller.

            StopGC();

            RecordEndOfStepData();

            //  turn off all the valves.

            Valves.TurnOffValves(UnicardTypes.Four);
            Valves.EvacControlValve = false;
            Valves.PressureFillGasValve = false;
            Valves.C2McctsFan = false;
            // Only the type Four and type Six valve cards and these named valves are cleared, so
            // the loop valve keeps its state into the next step.
            Valves.CtsLoopFlush = false;
            //  do not turn off the loop valve.
            Valves.TurnOffValves(UnicardTypes.Six);

            return base.Finish();
        }

        protected override void OnTimeOut()
        {
            base.OnTimeOut();

            // The base timeout handling runs before the error is set, and the error is passed true
            // as its second argument.
            SetError("Injection Time Out", true);
        }

        protected override void Tick()
        {
            //  the 2 position valve is to the M2M3 Position
            //  the 8 Port is to position 10
            //  the Trap Select is in the MctsTrapPosition

            if (!SetValvesAndGetSuccess(Belrador.IMS.Enums.EightPortValvePositions.M1Sample, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
            // The cryo valve is turned on only after the valve positions are confirmed, because a
            // failed positioning returns early.
            Valves.MasterCryoValve = true;

            //  The InjectTime == null is if you manually put a sample on the methods tab. In this case we set the time to now so it will look correct when you broswe back through the results.
            if (!Parameters.SequenceItem.InjectTime.HasValue)
                Parameters.SequenceItem.InjectTime = DateTime.Now;

            //  setup the gills and thermo-electric coolers.
            StartGC();
            TurnOffAllFans();
            // The column is held at its trapping temperature while both traps heat to their desorb
            // setpoints.
            ControlC2Column(Method.C2ColumnTrappingTemperature);

            //  configure the heaters    
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2M2InjectTemperature);
            // Heater max 255 is set before each desorb setpoint on Trap2 and the C2 trap.
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);
            Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.C2Trap.Controller.SetSetpoint(Method.C2DesorbTemperature);

            //  inject until the inject duration amount of time has passed.
            if (Elapsed.TotalMinutes < Method.InjectionDuration)
            {
                //  let the user know how long is left
                SetStatusByMinutes("M2 Injection", Elapsed.TotalMinutes, Method.InjectionDuration);
            }
            else
            {
                //  time we are done
                StopGC();
                // Stopping the timer ends the step, and Finish then does the valve cleanup.
                StopTimer();

            }
        }

    }
}
