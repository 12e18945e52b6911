/*
 * Step "8" washes the loop and, when the focuser is disabled, starts the GC injection. Start
 * lowers the gripper only when S07 has not already done so, that is, when surrogate pressurization
 * is disabled. Tick then runs phases in order: flush with Sample (and IntStd if enabled) open for
 * FlushDuration minutes, a short settle, raising the gripper, a second settle, setting LoopValve,
 * an optional GC start delay with injection, and a final settle before StopTimer.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.SL2;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{

    #region Using Statements

    #endregion

        /// <summary>
        ///     Loop Wash
        /// </summary>
        internal sealed class S08 : MilStepBase
        {
            /// <summary>
            /// Each timestamp stays null until its phase is first reached and then keeps that entry
            /// time across ticks; nothing in this class resets them.
            /// </summary>
            private DateTime? _EquilibrationStartTime1;
            private DateTime? _EquilibrationStartTime2;
            private DateTime? _EquilibrationStartTime3;
            private DateTime? _GCDelayStartTime;
            #region Constructors

            public S08(CoreBase core, MilParameters parameters)
                : base(core, parameters, "8")
            {
            }

            #endregion

            #region Protected Methods

            /// <summary>
            /// Closes IntStd again, which covers a finish during the flush phase while Tick still
            /// had it open.
            /// </summary>
            protected override bool Finish()
            {
                if (Method.IsIntStdEnabled) Instrument.Instrument7650.Valves.IntStd = false;
                return base.Finish();
            }

            protected override bool Start()
            {
                if(!Method.IsSurrogatePressurizationEnabled)
                {
                    SetStatus("Flushing Loop");
                    try
                    {
                        Instrument.Instrument7650.RobotCommands.LowerGripper(SequenceItem.PositionName);
                    }
                    catch (Exception ex)
                    {
                        SetError(ex.Message, true);
                        return false;
                    }
                }

                // ResetTimerStartTime runs after the lowering command, and Start returns true
                // itself without calling base.Start.
                ResetTimerStartTime();
                return true;
            }

            protected override void Tick()
            {

                if (IsCryogenSystem()) Valves.MasterCryoValve = true;
                if (Method.IsFocuserEnabled) IsFocuserCooling(Method.FocuserTemperature);

                if(Elapsed.TotalMinutes < Method.FlushDuration)
                {
                    if (Method.IsIntStdEnabled) Instrument.Instrument7650.Valves.IntStd = true;
                    Instrument.Instrument7650.Valves.Sample = true;

                    SetStatus(string.Format("Flushing Loop {0} ({1}) (min)", Elapsed.TotalMinutes.ToString("N2"), Method.FlushDuration.ToString("N2")));
                }
                else
                {
                    if (Method.IsIntStdEnabled) Instrument.Instrument7650.Valves.IntStd = false;
                    Instrument.Instrument7650.Valves.Sample = false;

                    if (_EquilibrationStartTime1 == null) _EquilibrationStartTime1 = DateTime.Now;

                    // TimeSpan.Seconds is the whole-seconds component, so this settle holds while
                    // 0 to 3 seconds have passed and ends once 4 are reached. The later settles
                    // work the same way with limits of 3 and 2.
                    if (DateTime.Now.Subtract((DateTime)_EquilibrationStartTime1).Seconds <= 3)
                        SetStatus(string.Format("Equilibrating to Atmosphere {0} ({1}) sec",
                            DateTime.Now.Subtract((DateTime)_EquilibrationStartTime1).Seconds.ToString("N0"), 3));
                    else if (Instrument.Instrument7650.ZPosition <= 800)
                    {
                        // RaiseGripper is sent on every tick while ZPosition is at or below 800;
                        // the second settle starts only once ZPosition exceeds it.
                        Instrument.Instrument7650.RobotCommands.RaiseGripper();
                    }
                    else
                    {
                        if (_EquilibrationStartTime2 == null) _EquilibrationStartTime2 = DateTime.Now;

                        if (DateTime.Now.Subtract((DateTime)_EquilibrationStartTime2).Seconds <= 3)
                            SetStatus(string.Format("Equilibrating to Atmosphere {0} ({1}) sec",
                                DateTime.Now.Subtract((DateTime)_EquilibrationStartTime2).Seconds.ToString("N0"), 3));
                        else
                        {
                            // Close Loop Valve
                            Instrument.Instrument7650.Valves.LoopValve = true;

                            // When the focuser is enabled, injection is left to S10, which starts
                            // the GC if InjectTime has no value yet.
                            if (!Method.IsFocuserEnabled)
                            {
                                if (_GCDelayStartTime == null) _GCDelayStartTime = DateTime.Now;

                                // A GCStartDelayDuration of zero or less skips the wait. Returning
                                // here keeps _EquilibrationStartTime3 null, so injection runs on
                                // the first tick after the delay. Example: a 0.5-minute delay
                                // shows "Start GC Delay" for 30 seconds, then sets InjectTime and
                                // calls StartGC.
                                if (Method.GCStartDelayDuration>0 && DateTime.Now.Subtract((DateTime)_GCDelayStartTime).TotalMinutes < Method.GCStartDelayDuration)
                                {
                                    SetStatus(string.Format("Start GC Delay {0} ({1}) min",
                                        DateTime.Now.Subtract((DateTime)_GCDelayStartTime).TotalMinutes.ToString("N2"), Method.GCStartDelayDuration));
                                    return;
                                }
                                else if (_EquilibrationStartTime3 == null)
                                {
                                    // Inject loop
                                    SequenceItem.InjectTime = DateTime.Now;
                                    if (IsCryogenSystem()) Valves.InjectGas = true;
                                    StartGC();
                                }
                            }

                            // Setting this right after injection stops StartGC from running again
                            // on later ticks.
                            if (_EquilibrationStartTime3 == null) _EquilibrationStartTime3 = DateTime.Now;

                            if (DateTime.Now.Subtract((DateTime)_EquilibrationStartTime3).Seconds <= 2)
                                SetStatus(string.Format("Equilibrating to Atmosphere {0} ({1}) sec",
                                    DateTime.Now.Subtract((DateTime)_EquilibrationStartTime3).Seconds.ToString("N0"), 2));
                            else
                                StopTimer();
                        }
                    }
                }
            }

            #endregion
        }
    }
