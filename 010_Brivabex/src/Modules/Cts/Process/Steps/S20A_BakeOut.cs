/*
 * Bakes out the CTS traps and bulkheads for M2BakeOutDuration minutes. Start can move a 7650
 * sample to the F1 bake position and open the 7650 loop valve. Each Tick then sets the valve path
 * for that mode, drives the bulkhead and trap heaters, and holds the bake-out valves open until
 * the duration has passed; after that it closes them and stops the timer. Finish and OnTimeOut
 * both close the bake-out valves and shut the valve set down.
 */
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.SL2.Controllers;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S20A_BakeOut : CtsStepBase
    {
        #region Constructor

        public S20A_BakeOut(CoreBase core, CtsParameters parameters)
            : base(core, parameters, "20A")
        {
            GroupId = "20";

            // Example: a 30 minute bake gives a 35 minute timeout, and any duration of zero or
            // below is clamped to 5.
            TimeOutMinutes = Method.M2BakeOutDuration + 5;
            if (TimeOutMinutes < 5)
                TimeOutMinutes = 5;
        }

        #endregion
       
        #region Method Overrides

        protected override bool Finish()
        {
            RecordEndOfStepData();


            // The bake-out valves, and outside F1 mode the evacuation valve, are closed before the
            // valve shutdown below.
            StopM1BakeOut();

            if (this.Method.GCSplitOption.Equals(GCSplitOption.Split))
            {
                Valves.TurnOffValves(UnicardTypes.Four);
                Valves.TurnOffValves(UnicardTypes.Five);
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

        protected override void OnTimeOut()
        {
            // The cast gives access to IsCommunicating, so the loop valve opened in Start is
            // closed only when the 7650 can be reached. Finish then runs before the base timeout
            // handling.
            if (((MultiUnicardController)Instrument.Instrument7650).IsCommunicating)
                Instrument.Instrument7650.Valves.LoopValve = false;

            Finish();

            base.OnTimeOut();
        }

        /// <summary>
        /// Goto the F1 Bake and Flush Position
        /// </summary>
        protected override bool Start()
        {
            // In F1 mode a failed move returns false without calling base.Start or opening the
            // loop valve. Otherwise base.Start is called and its result is returned.
            if ((Parameters.Configuration.Is7650F1BakeFlushEnabled) && GetIs7650Sample())
            {
                bool isOk = GotoF1BakePosition();

                if (isOk)
                {
                    Instrument.Instrument7650.Valves.LoopValve = true;
                    return base.Start();
                }

                return isOk;
            }
            else
                return base.Start();
        }

        protected override void Tick()
        {
            // This uses the same mode test as Start to pick Port5 or Port10. If the valves cannot
            // be set, Tick returns and tries again on a later tick.
            if ((Parameters.Configuration.Is7650F1BakeFlushEnabled) && GetIs7650Sample())
            {
                if (!SetValvesAndGetSuccess(
               //  F1 Bake and Flush position
               EightPortValvePositions.Port5,
               TrapValvePositions.M1M2,
               LoopValvePositions.Inline))
                    return;
            }
            else
            {
                if (!SetValvesAndGetSuccess(
              //  CTS i2o evac
              EightPortValvePositions.Port10,
              TrapValvePositions.M1M2,
              LoopValvePositions.Inline))
                    return;
            }

            TurnOffAllFans();
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Method.BulkHead2BakeOutTemperature);

            // While the bake is running, IsDefaultBakeOut returns true and the timer keeps going.
            // The first tick past the duration closes the bake-out valves and ends the step.
            if (IsDefaultBakeOut() == true)
                return;

            StopM1BakeOut();
            StopTimer();
        }

        #endregion

        #region Private Methods


        /// <summary>
        /// Sets both trap heaters on every call and returns true while Elapsed minutes are below
        /// M2BakeOutDuration, re-opening the bake-out valves each tick. For example, at 12.5 of 30
        /// minutes it updates the progress status and returns true.
        /// </summary>
        private bool IsDefaultBakeOut()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Method.Trap1BakeOutTemperature);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2BakeOutTemperature);

            if (Elapsed.TotalMinutes < this.Method.M2BakeOutDuration)
            {
                StartM1BakeOut();
                SetStatusByMinutes("System Bake Out", Elapsed.TotalMinutes, Method.M2BakeOutDuration);
                return true;
            }
            else
                return false;
        }


        private void StartM1BakeOut()
        {
            //Start CTS valves to inlet 2 (550) heater panel
            this.Valves.M1BakeOut = true;
            this.Valves.M1DesorbIn = true;
            this.Valves.M2DesorbIn = true;

            // The evacuation control valve is used only outside F1 mode. StopM1BakeOut applies the
            // same test, so it closes only the valve opened here.
            if (!Parameters.Configuration.Is7650F1BakeFlushEnabled ||
            !GetIs7650Sample())
                Valves.CtsEvacControlValve = true;
        }

        private void StopM1BakeOut()
        {
            Valves.M1BakeOut = false;
            Valves.M1DesorbIn = false;
            Valves.M2DesorbIn = false;

            if (!Parameters.Configuration.Is7650F1BakeFlushEnabled ||
                !GetIs7650Sample())
                Valves.CtsEvacControlValve = false;
        }

        #endregion

    }
}
