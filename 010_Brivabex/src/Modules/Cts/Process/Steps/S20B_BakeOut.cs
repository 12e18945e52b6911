/*
 * Runs a second bake-out stage on M1 only when the method enables two-stage bake out; otherwise
 * Start just calls the base and the first tick completes the step. When it is enabled, Start moves
 * a 7650 sample to the F1 bake position and turns the 7650 loop valve on if the F1 bake flush is
 * configured, and opens the GC split valve for splitless methods. Each tick then sets valves and
 * zone setpoints and bakes trap 1 for StageTwoBakeOutDuration minutes. Finish turns off valves and
 * fans.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S20B_BakeOut : CtsStepBase
    {
        #region PUBLIC CONSTRUCTOR
        public S20B_BakeOut(CoreBase core, CtsParameters parameters) : base(core, parameters, "20")
        {
            // Id stays 20 while UniqueId marks this step as 20B.
            UniqueId = "20B";

            // Timeout is the bake duration plus 5 minutes, with a floor of 5. For example, a
            // 10-minute bake times out at 15, and a duration of 0 or below gives 5.
            TimeOutMinutes = Method.StageTwoBakeOutDuration + 5.0;

            if(TimeOutMinutes<5.0)
            {
                TimeOutMinutes = 5.0;
            }
        }
        #endregion

        #region PUBLIC METHODS
        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            TurnOffAllFans();
            return base.Finish();
        }

        /// <summary>
        /// Turns off the 7650 loop valve only when the 7650 is communicating, then finishes the
        /// step (valves and fans off) before the base timeout handling.
        /// </summary>
        protected override void OnTimeOut()
        {
            //Close the CTS FVP
            if (Instrument.Instrument7650.IsCommunicating)
            {
                Instrument.Instrument7650.Valves.LoopValve = false;
            }

            Finish();
            base.OnTimeOut();
        }

        protected override bool Start()
        {
            if (!Method.IsTwoStageBakeOutEnabled)
            {
                return base.Start();
            }
            else
            {
                if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
                {
                    // If the move fails, Start returns false without calling base.Start and
                    // without touching the loop or split valves.
                    bool gotoSuccess = GotoF1BakePosition();
                    if (gotoSuccess)
                    {
                        Instrument.Instrument7650.Valves.LoopValve = true; //Get CTSInvalid errors. So flush with CTS valve open.
                        if (Method.GCSplitOption.Equals(GCSplitOption.Splitless))
                        { Valves.GCSplitValve = true; }
                        return base.Start();
                    }
                    else
                    {
                        return gotoSuccess;
                    }
                }
                else
                {
                    if (Method.GCSplitOption.Equals(GCSplitOption.Splitless))
                    { Valves.GCSplitValve = true; }
                    return base.Start();
                }
            }
        }

        protected override void Tick()
        {
            if (!Method.IsTwoStageBakeOutEnabled)
            {
                StopTimer();
                return;
            }

            if (Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
            {
                // The stream position matches the Start branch: F1ReturnBlock when the 7650 F1
                // bake flush applies, otherwise M1Trap. Both use the M1M2 trap and inline loop.
                if (!SetValvesAndGetSuccess(EightPortValvePositions.F1ReturnBlock, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                { return; }
            }
            else
            {
                if (!SetValvesAndGetSuccess(EightPortValvePositions.M1Trap, TrapValvePositions.M1M2, LoopValvePositions.Inline))
                { return; }
            }

            ControlHeater1(Method.Trap1DesorbTemperature + Method.StageTwoBakeOutTemperature, 127, 3, 3); //Increase power/deltalimit of both traps so setpoints are reached.
            ControlHeater2(30, 127, 3, 3); //Go cold to save time recooling.

            // Bulkheads and rotaries are held at their trapping and valve-block setpoints on every
            // tick while trap 1 bakes.
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(Method.BulkHead1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(Method.BulkHead2TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.RotaryValveBlockTemperature);

            // Example: duration 8 keeps the bake-out valves set through 8 minutes elapsed. The
            // first tick after that closes them and stops the timer, inside the 13-minute timeout.
            if (Elapsed.TotalMinutes < Method.StageTwoBakeOutDuration)
            {
                StartM1BakeOut();
                SetStatusByMinutes("Forward Bake Out", Elapsed.TotalMinutes, Method.StageTwoBakeOutDuration);
            }
            else
            {
                StopM1BakeOut();
                StopTimer();
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Called on every bake tick, so this valve state is re-asserted each time: M2DesorbIn and
        /// evac on, M1BakeOut and M1DesorbIn off.
        /// </summary>
        private void StartM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = true;
            Valves.CtsEvacControlValve = true;
        }

        /// <summary>
        /// Turns off all four bake-out valves before the timer stops; Finish then turns off every
        /// valve and the fans.
        /// </summary>
        private void StopM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;
            Valves.CtsEvacControlValve = false;
        }
        #endregion
    }
}
