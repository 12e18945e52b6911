/*
 * Step "7" optionally backfills the sample. When surrogate pressurization is enabled, Start lowers
 * the gripper at the sequence position and records the time. Tick then opens Pressurize for
 * BackFillDuration minutes and afterwards waits DelayFlushDuration minutes with it closed before
 * stopping. When pressurization is disabled, Start only sets a skip status and the first Tick
 * stops. Cryo and focuser cooling are kept up on every Tick.
 */
#region Using Directives

using System;
using System.Diagnostics;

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
    ///     Loop Pressurization
    /// </summary>
    internal sealed class S07_Pressurize : MilStepBase
    {
        /// <summary>
        /// Time the gripper was lowered in Start; the backfill period is measured from it.
        /// </summary>
        DateTime _dt;
        /// <summary>
        /// Updated on every pressurizing tick, so it ends up holding the last time Pressurize was
        /// set true, and the flush delay counts from there. Example: BackFillDuration 2 with
        /// DelayFlushDuration 1 gives about 2 minutes pressurized, then about 1 minute closed. If
        /// BackFillDuration is 0 or less, this field keeps its default value, so the delay test
        /// fails at once and the first tick stops.
        /// </summary>
        DateTime _dt2;

        #region Constructors

        public S07_Pressurize(CoreBase core, MilParameters parameters)
            : base(core, parameters, "7")
        {
        }

        #endregion

        #region Protected Methods

        protected override bool Start()
        {
            if(Method.IsSurrogatePressurizationEnabled)
            {
                SetStatus("Sample Pressurization");
                try
                {
                    Instrument.Instrument7650.RobotCommands.LowerGripper(SequenceItem.PositionName);
                    _dt = DateTime.Now;
                }
                catch (Exception ex)
                {
                    SetError(ex.Message, true);
                    return false;
                }
                return true;
            }
            else
            {
                SetStatus("Skipping Sample Pressurization");
                return true;
            }
        }

        protected override void Tick()
        {
            if (IsCryogenSystem()) Valves.MasterCryoValve = true;
            if (Method.IsFocuserEnabled) IsFocuserCooling(Method.FocuserTemperature);

            if(Method.IsSurrogatePressurizationEnabled)
            {
                if (DateTime.Now.Subtract(_dt).TotalMinutes < Method.BackFillDuration)
                {
                    Instrument.Instrument7650.Valves.Pressurize = true;
                    _dt2 = DateTime.Now;

                    SetStatus(String.Format("Sample Pressurization {0}(min)", DateTime.Now.Subtract(_dt).TotalMinutes.ToString("N")));
                }
                else
                {
                    Instrument.Instrument7650.Valves.Pressurize = false;

                    if (DateTime.Now.Subtract(_dt2).TotalMinutes < Method.DelayFlushDuration)
                    {
                        SetStatus(String.Format("Loop Flush Delay {0}(min)", DateTime.Now.Subtract(_dt2).TotalMinutes.ToString("N")));
                    }
                    else
                    {
                        StopTimer();
                    }
                }
            }
            else
            {
                StopTimer();
            }
        }

        #endregion
    }
}
