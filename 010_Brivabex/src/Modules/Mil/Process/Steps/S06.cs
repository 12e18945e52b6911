/*
 * Step "6" sends the robot to the sequence item's position when Start runs. Tick then stops at
 * once, so the step's work is the single GotoPosition call.
 */
#region Using Directives

using System;

using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.SL2;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps

{

    #region Using Statements

    #endregion

    /// <summary>
    ///     Move Sample Vial to Sample Position
    /// </summary>
    internal sealed class S06 : MilStepBase
    {
        #region Constructors

        public S06(CoreBase core, MilParameters parameters)
            : base(core, parameters, "6")
        {
        }

        #endregion

        #region Protected Methods

        protected override bool Start()
        {
            // If the 7650 is not communicating, Start returns false without setting an error or
            // status. A command exception is reported through SetError and also returns false. On
            // success, Start returns true directly instead of calling base.Start.
            if (Instrument.Communication.Is7650Communicating)
            {
                try
                {
                    Instrument.Instrument7650.RobotCommands.GotoPosition(SequenceItem.PositionName);
                }
                catch (Exception ex)
                {
                    SetError(ex.Message, true);
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        protected override void Tick()
        {
            StopTimer();
        }

        #endregion
    }
}
