/*
 * Runs the bake-out step of a run. Each tick it routes the valves, stops cryo cooling and drives
 * six heated zones to the method's bake-out temperatures, holding the pump isolation valve open
 * until BakeOutDuration minutes have elapsed, and then stops the timer. When the configuration
 * enables 7650 F1 bake flush and the current sample comes from the 7650, Start first moves to the
 * F1 bake position and opens the loop valve, and the bake also opens the pressure fill gas valve.
 * Finish, which OnTimeOut also calls, returns eight zones to idle setpoints and turns off all
 * valves.
 */
#region Namespace Imports

using System.Diagnostics;
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Ctd.Process.Parameters;
using Belrador.IMS.Enums;
using System.ComponentModel.DataAnnotations;
using System.Collections.Concurrent;
using Telerik.Windows.Controls;

#endregion // Namespace Imports



namespace Brivabex.Modules.Ctd.Process.Steps
{
    #region Usings

    #endregion // Usings



    /// <summary>
    /// 
    /// </summary>
    internal sealed class S20_BakeOut : CtdStepBase
    {
        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="core"></param>
        /// <param name="parameters"></param>
        public S20_BakeOut(Brivabex.Models.Core.Base.CoreBase core, CtdParameters parameters)
            : base(core, parameters, "20")
        {
            // The timeout is the bake duration plus five minutes, with a floor of five minutes. A
            // 30-minute bake times out at 35. A duration of 0 gives 5, and a negative one such as
            // -2 gives 3, which is raised to 5.
            this.TimeOutMinutes = this.Method.BakeOutDuration + 5.0;
            if (this.TimeOutMinutes < 5.0) this.TimeOutMinutes = 5.0;
        }

        #endregion // Constructors



        #region Methods

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override bool Finish()
        {
            // End-of-step data is recorded before the idle setpoints and valve shutdown below are
            // sent.
            RecordEndOfStepData();

            //Make sure cyrotrap stops cooling
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint((double)TemperaturesModel.IdleTrap1);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint((double)TemperaturesModel.IdleTrap2);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint((double)TemperaturesModel.IdleM1BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint((double)TemperaturesModel.IdleM2BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint((double)TemperaturesModel.IdleBackRotary);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint((double)TemperaturesModel.IdleFrontRotary);
            // Tick does not drive the two transfer lines during the bake, but they are still reset
            // to idle here along with the six baked zones.
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint((double)TemperaturesModel.IdleSampleTransferLine);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint((double)TemperaturesModel.IdleGCTransferLine);

            // Finish does not call StopBakeOut, so turning off all valves here is the only valve
            // shutdown on this path, including after a timeout.
            this.Valves.TurnOffAllValves();

            return base.Finish();
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnTimeOut()
        {
            // The loop valve opened by Start is commanded closed only when the 7650 is
            // communicating; with the 7650 offline this command is skipped.
            if (this.Instrument.Instrument7650.IsCommunicating)
            {
                this.Instrument.Instrument7650.Valves.LoopValve = false;
            }

            // Finish runs before base.OnTimeOut, so zones are set to idle and valves are turned
            // off before the base timeout handling proceeds.
            Finish();

            base.OnTimeOut();
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Tick()
        {
            // The master cryo valve is forced closed on every tick, not just once, so it stays
            // closed for the whole bake.
            this.Valves.MasterCryoValve = false;

            //Set Valves
            if (this.Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
            {
                // In F1 bake flush mode with a 7650 sample, the eight-port valve goes to position
                // Five; otherwise it goes to Two. The trap and loop valves go to M1M2 and Inline
                // in both cases. If setting the valves fails, the tick returns at once, which
                // leaves the heaters and the bake timer untouched until a later tick succeeds.
                if (!SetValvesAndGetSuccess(EightPortValvePositions.Five, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;
            }
            else
            {
                //All valves but not Injection valve
                if (!SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            }


            this.Instrument.Instrument7200.TemperatureZones.TurnOffAllCryo();

            //Enable Asset Heaters - New Eport interface
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(255);
            // Heater limits and setpoints are resent on every successful tick, not only on the
            // first, so any value changed elsewhere during the bake is overwritten on the next
            // tick.
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(this.Method.Trap1BakeOutTemperature);

            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2BakeOutTemperature);

            // Both rotary valve zones share the method's single
            // RotaryValveBlockBakeOutTemperature.
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockBakeOutTemperature);

            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(this.Method.RotaryValveBlockBakeOutTemperature);

            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(this.Method.BulkHead1BakeOutTemperature);

            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(this.Method.BulkHead2BakeOutTemperature);

            // Elapsed is compared with BakeOutDuration in minutes. With a 30-minute bake, ticks
            // before minute 30 keep the pump isolation valve open and report progress; the first
            // tick at or after 30 closes it and stops the timer. A duration of 0 or less goes
            // straight to the stop branch on the first successful tick.
            if (this.Elapsed.TotalMinutes < this.Method.BakeOutDuration)
            {
                StartBakeOut();
                SetStatusByMinutes("System Bake", this.Elapsed.TotalMinutes, this.Method.BakeOutDuration);
            }
            else
            {
                StopBakeOut();
                StopTimer();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override bool Start()
        {
            // The same flag-and-sample test is repeated in Tick, StartBakeOut and StopBakeOut, so
            // changing the condition means changing it in all four places.
            if (this.Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample())
            {
                bool bResult = GotoF1BakePosition();

                if (bResult == true)
                {
                    //Open Loop Valve
                    Instrument.Instrument7650.Valves.LoopValve = true;
                    // The loop valve is opened only after the move to the F1 bake position
                    // succeeds.
                    return base.Start();
                }
                else
                {
                    // If the move to the F1 bake position fails, the loop valve stays closed and
                    // base.Start still runs, but the method returns false instead of base.Start's
                    // result.
                    base.Start();
                    return bResult;
                }
            }
            else return base.Start();
        }

        /// <summary>
        /// 
        /// </summary>
        private void StartBakeOut()
        {
            // Called on each tick while the bake is running, so the valves are set again on every
            // tick rather than opened once.
            this.Valves.PumpIsoValve = true;

            if (this.Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample()) this.Valves.PressureFillGasValve = true;
        }

        /// <summary>
        /// 
        /// </summary>
        private void StopBakeOut()
        {
            // Mirrors StartBakeOut. Tick calls it once the bake duration has passed, just before
            // the timer stops.
            this.Valves.PumpIsoValve = false;

            if (this.Parameters.Configuration.Is7650F1BakeFlushEnabled && GetIs7650Sample()) this.Valves.PressureFillGasValve = false;
        }

        #endregion // Methods
    }
}
