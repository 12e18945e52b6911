/*
 * Runs the post-injection delay step. Each tick it routes the valves, keeps the trap and block
 * zones at idle setpoints, and waits until PostInjectDelayDuration minutes have passed since the
 * sequence item's inject time; then it stops the timer. When the method enables focuser bake-out
 * and the step's FocuserBakeOutDuration is above zero, the wait continues through a focuser bake
 * delay and then a focuser bake window, both counted from the same inject time, unless the
 * method's override flag skips them. Start widens the timeout by fifteen minutes in that case.
 * Finish sets transfer line and oven setpoints and leaves either all valves off or the focuser
 * bake valve arrangement.
 */
#region Namespace Imports

using System;
using System.Diagnostics;
using Belrador.IMS.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Ctd.Process.Parameters;

#endregion // Namespace Imports



namespace Brivabex.Modules.Ctd.Process.Steps
{
    #region Usings

    #endregion // Usings



    /// <summary>
    /// 
    /// </summary>
    internal sealed class S21_Delay : CtdStepBase
    {
        #region Fields
        /// <summary>
        /// Holds the highest CryoTrap1 reading that Tick has seen while focuser bake applies. It
        /// starts at 0 for each step instance and only ever rises.
        /// IsPostInjectFocuserBakingByGCOven waits until it has reached 200 before it looks at the
        /// current temperature.
        /// </summary>
        private double _HighestTemperatureReachedByGCOven;

        #endregion // Fields



        #region Constructors

        /// <summary>
        /// 
        /// </summary>
        /// <param name="core"></param>
        /// <param name="parameters"></param>
        public S21_Delay(Brivabex.Models.Core.Base.CoreBase core, CtdParameters parameters)
            : base(core, parameters, "21")
        {
            // The timeout is the delay plus five minutes and is never under five: a 10-minute
            // delay gives 15, and a delay of 0 gives 5.
            this.TimeOutMinutes = this.Method.PostInjectDelayDuration + 5.0;
            if (this.TimeOutMinutes < 5.0) this.TimeOutMinutes = 5.0;
        }

        #endregion // Constructors


        #region Overrides

        protected override bool Start()
        {
            // Adds fifteen minutes when focuser bake applies; for example, a 10-minute delay gives
            // 15 and then 30. The check reads the FocuserBakeOutDuration property, so that
            // property must already be set when Start runs for the extension to apply.
            if (IsFocuserBakeForLastRunEnabled()) this.TimeOutMinutes = this.TimeOutMinutes + 15;
            return base.Start();
        }


        #endregion // Overrides

        #region Methods

        /// <summary>
        /// Both durations are in minutes and default to 0. They are added to
        /// PostInjectDelayDuration to form the phase boundaries. A FocuserBakeOutDuration of 0 or
        /// less disables focuser bake for this step even when the method enables it. These
        /// properties are separate from Method.FocuserBakeOutDuration, which only the GC-oven path
        /// reads.
        /// </summary>
        public double FocuserBakeOutDelayDuration { get; set; }
        public double FocuserBakeOutDuration { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override bool Finish()
        {
            RecordEndOfStepData();

            if (this.Instrument.Instrument7650.IsCommunicating)
            {
                this.Instrument.Instrument7650.Valves.LoopValve = false;
            }

            System.Diagnostics.Debug.WriteLine("Finish");
            SetStatus("Finished");

            // All valves are turned off first. The focuser branch below then turns a specific set
            // back on, while the other branch turns everything off a second time.
            this.Valves.TurnOffAllValves();

            // Transfer line setpoints are sent after the valves are off. Which zones get a
            // setpoint depends on whether the sample came from the 7650.
            SetTransferLineSetpoints();

            // When the method's IsDowCryoFree flag is set, the CryoTrap2 heater limit is set to 0
            // at finish, replacing the 255 that Tick may have set.
            if (this.Method.IsDowCryoFree) this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);

            // With focuser bake-out enabled, the step ends with inject gas and the GC split valve
            // on, reservoir and pump isolation and reservoir evacuation off, and the unicard Five
            // valves turned off. This branch checks the method flag only, so it also runs when the
            // step's FocuserBakeOutDuration is 0.
            if (this.Method.IsFocuserBakeOutEnabled)
            {
                this.Valves.ResIsoValve = false;
                this.Valves.PumpIsoValve = false;

                this.Valves.InjectGas = true;

                this.Valves.TurnOffValves(UnicardTypes.Five);

                this.Valves.GCSplitValve = true;

                this.Valves.EvacReservoir = false;

            }
            else
            {
                this.Valves.TurnOffAllValves();
            }

            return base.Finish();
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void Tick()
        {
            // The master cryo valve is forced closed and the valves are rerouted on every tick. If
            // routing fails, the tick returns before any temperature, status or timer work.
            this.Valves.MasterCryoValve = false;

            //Set Valves
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Two, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            // The peak is tracked only while focuser bake applies, so otherwise it stays at 0.
            if (IsFocuserBakeForLastRunEnabled())
            {
                //Needed for cut off if the method requests Focuser Bake
                if (this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value > _HighestTemperatureReachedByGCOven) _HighestTemperatureReachedByGCOven = this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value;
            }

            //Set Asset Setpoints in idle
            SetIdleTemperatureSetpoints();

            // When focuser bake-out is enabled, the GC split valve is left alone here instead of
            // following the method's post-injection setting.
            if (!this.Method.IsFocuserBakeOutEnabled)
            {
                //Should not disable unless focuser bake is enabled, user request to remove the selector from the method so GC transfer line
                //is used exclusively for focuser chemistry.
                this.Valves.GCSplitValve = this.Method.IsPostInjectionDelayGCSplitValveEnabled;
            }

            if (this.Method.IsDowCryoFree)
            {
                // CryoTrap2's heater limit drops to 0 once Trap2 reads at least 5 above the
                // method's Trap1 trapping temperature, and is 255 otherwise. With a trapping
                // temperature of -30, the limit is 0 when Trap2 reads -25 or warmer and 255 when
                // it reads -28.
                if (this.Method.Trap1TrappingTemperature + 5 <= this.Instrument.Instrument7200.TemperatureZones.Trap2.Value)
                {
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                }
                else
                {
                    this.Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
            }


            //We can't do anything else if the inject time isn't available so exit
            if (!this.Parameters.SequenceItem.InjectTime.HasValue)
            {
                // Without an inject time no delay can be measured, so the timer is stopped on this
                // tick.
                StopTimer();
            }
            else
            {
                IsEvacuatingReservoir(false);
                // Every phase is measured from the sequence item's inject time using the wall
                // clock (DateTime.Now), not from the step's own Elapsed timer.
                if (DateTime.Now.Subtract(this.Parameters.SequenceItem.InjectTime.Value).TotalMinutes < this.Method.PostInjectDelayDuration)
                {
                    System.Diagnostics.Debug.WriteLine("Delay");
                    SetStatusByMinutes("Post Inject Delay", DateTime.Now.Subtract(this.Parameters.SequenceItem.InjectTime.Value).TotalMinutes, this.Method.PostInjectDelayDuration);
                }
                else
                {

                    if (IsFocuserBakeForLastRunEnabled())
                    {
                        System.Diagnostics.Debug.WriteLine("Start Bake");
                        double totalminutes = DateTime.Now.Subtract(this.Parameters.SequenceItem.InjectTime.Value).TotalMinutes;
                        // When the method's override flag is set, both focuser windows are
                        // skipped. The bake is switched off and the timer stopped as soon as the
                        // post-inject delay has passed.
                        if (!this.Method.IsFocuserBakeOutOverride)
                        {
                            System.Diagnostics.Debug.WriteLine("Wrong path.");
                            // Take PostInjectDelayDuration 10, FocuserBakeOutDelayDuration 5 and
                            // FocuserBakeOutDuration 20. From 10 to 15 minutes after injection the
                            // bake delay is shown; from 15 to 35 the focuser bake is held on; from
                            // 35 onward the bake is turned off and the timer stopped. Each helper
                            // returns true while its window is open, which ends the tick and keeps
                            // the step running.
                            if (WaitFocuserBakeDelay(totalminutes)) return;
                            if (FocuserBake(totalminutes)) return;
                        }
                        System.Diagnostics.Debug.WriteLine("Finish Bake");
                        this.Valves.SetFocuserBake(false);
                    }
                    System.Diagnostics.Debug.WriteLine("Stop");
                    StopTimer();
                }
            }
        }

        /// <summary>
        /// Was designed for a configuration where the Focuser is baked after the GC run completes.
        /// A valve set to 2 sets GC output to the Focuser and then once it sees the GC oven has passed 200C and fallen below 190C it
        /// then sets another valve to 2 to bake the focuser without heat from the oven.
        /// This function has been made overrideable via the advance tab.  Should always use the 7200 GC Oven unless this feature is needed.
        /// </summary>
        /// <returns></returns>
        private bool IsPostInjectFocuserBakingByGCOven()
        {
            double cryotrap1temperature = this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value;

            // Stage one waits until the recorded peak reaches 200. Stage two waits until the
            // current reading is 190 or below. Only then does the timed bake begin. A return of
            // true means keep waiting or baking; false means the bake is done.
            if (_HighestTemperatureReachedByGCOven < 200)
            {
                string strMessage = string.Format("Waiting for GC Oven > 200. {0} ", cryotrap1temperature.ToString("N0"));
                SetStatus(strMessage);
                System.Diagnostics.Debug.WriteLine(strMessage);
                return true;
            }
            else
            {
                if (cryotrap1temperature > 190)
                {
                    string strMessage = string.Format("Waiting for GC Oven {0} < 190", cryotrap1temperature.ToString("N0"));
                    SetStatus(strMessage);
                    System.Diagnostics.Debug.WriteLine(strMessage);
                    return true;
                }
                else
                {
                    // The bake start time is stored on the sequence item the first time the
                    // cooling condition is met and is never overwritten. A later reading above 190
                    // pauses this branch but does not reset the start time.
                    if ((this.SequenceItem.FocuserBakeStartTime.HasValue == false)) this.SequenceItem.FocuserBakeStartTime = DateTime.Now;

                    double minutes = DateTime.Now.Subtract(SequenceItem.FocuserBakeStartTime.Value).TotalMinutes;
                    double bakingduration = this.Method.FocuserBakeOutDuration;

                    // The elapsed time is compared with Method.FocuserBakeOutDuration, not with
                    // this step's FocuserBakeOutDuration property. With a 10-minute duration and a
                    // start 3 minutes ago, the bake is kept on and the method returns true. Once
                    // the time is up, the method falls through to return false and leaves the
                    // focuser bake valve as it was.
                    if (minutes < this.Method.FocuserBakeOutDuration)
                    {
                        Valves.SetFocuserBake(true);

                        string strMessage = string.Format("Focuser Baking {0} ({1})", minutes.ToString("N2"), bakingduration.ToString("N2"));
                        SetStatus(strMessage);
                        System.Diagnostics.Debug.WriteLine(strMessage);


                        return true;
                    }
                }
            }
            System.Diagnostics.Debug.WriteLine("GC Bake Done");
            return false;
        }

        private bool FocuserBake(double totalminutes)
        {
            // The bake window ends at the sum of all three durations, counted from the inject
            // time. While totalminutes is below that sum, the bake is held on and reported; at or
            // past it, the bake is turned off and false is returned.
            double totaltime = this.Method.PostInjectDelayDuration + this.FocuserBakeOutDelayDuration + this.FocuserBakeOutDuration;
            if (totaltime > totalminutes)
            {
                Valves.SetFocuserBake(true);
                SetStatusByMinutes("Focuser Bake", totalminutes, totaltime);
                return true;
            }
            else
            {
                Valves.SetFocuserBake(false);
                return false;
            }
        }

        private bool IsFocuserBakeForLastRunEnabled()
        {
            // Needs both the method flag and a positive step-level duration; a duration of 0 makes
            // this false.
            return (this.Method.IsFocuserBakeOutEnabled && this.FocuserBakeOutDuration > 0) ? true : false;
        }

        /// <summary>
        /// Sends the same eight idle setpoints that the bake-out step's Finish uses, and Tick calls
        /// it on every tick.
        /// </summary>
        private void SetIdleTemperatureSetpoints()
        {
            this.Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint((double)TemperaturesModel.IdleTrap1);
            this.Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint((double)TemperaturesModel.IdleTrap2);
            this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint((double)TemperaturesModel.IdleM1BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint((double)TemperaturesModel.IdleM2BulkHead);
            this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint((double)TemperaturesModel.IdleBackRotary);
            this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint((double)TemperaturesModel.IdleFrontRotary);
            this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint((double)TemperaturesModel.IdleSampleTransferLine);
            this.Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint((double)TemperaturesModel.IdleGCTransferLine);
        }

        private void SetTransferLineSetpoints()
        {
            // A 7650 sample gets its oven and each enabled 7650 zone set from the method; any
            // other sample gets only the 7200 sample transfer line setpoint.
            if (GetIs7650Sample())
            {
                if (this.Method.IsWaitForOvenEnabled)
                {
                    this.Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(this.Method.OvenTemperature);

                    // Standard and mixing ovens are capped at heater max 127; every other oven type gets
                    // 0.
                    if (Parameters.Configuration.OvenType == Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Standard)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(127);
                    else if (Parameters.Configuration.OvenType == Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Mixing)
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(127);
                    else
                        Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax(0);
                }

                // Each zone is set only when its matching wait flag is on, so zones whose flag is
                // off keep their current setpoint.
                if (this.Method.IsWaitForTransferLineEnabled) this.Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(this.Method.TransferLineTemperature);
                if (this.Method.IsWaitForGripperEnabled) this.Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(this.Method.GripperTemperature);
                if (this.Method.IsWaitForTransferLineTo7200Enabled) this.Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(this.Method.TransferLineTo7200Temperature);
                if (this.Method.IsWaitJunctionBlockEnabled) this.Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(this.Method.JunctionBlockTemperature);
            }
            else
            {
                this.Instrument.Instrument7200.TemperatureZones.SampleTransferLine.Controller.SetSetpoint(this.Method.SampleTransferLineTemperature);
            }

        }

        private bool WaitFocuserBakeDelay(double totalminutes)
        {
            // The delay window ends at PostInjectDelayDuration plus FocuserBakeOutDelayDuration.
            // With 10 and 5, it returns true and shows progress from 10 up to 15 minutes after
            // injection, and false after that.
            double totaltime = this.Method.PostInjectDelayDuration + this.FocuserBakeOutDelayDuration;
            if (totaltime > totalminutes)
            {
                SetStatusByMinutes("Focuser Bake Delay", totalminutes, totaltime);
                return true;
            }
            return false;
        }

        #endregion // Methods
    }
}
