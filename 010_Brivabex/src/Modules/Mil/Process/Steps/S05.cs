/*
 * Step "5" moves the eight-port, trap and loop valves to their flush positions while keeping cryo
 * and focuser cooling going. Start picks the loop valve target once. Tick retries
 * SetValvesAndGetSuccess on each pass and stops the timer only after it succeeds.
 */
#region Using Directives

using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.IMS.Enums;
using Belrador.SL2;



#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{
    #region Using Statements

    #endregion

    /// <summary>
    ///     Loop Flush
    /// </summary>
    internal sealed class S05 : MilStepBase
    {
        #region Instance Fields

        /// <summary>
        /// Loop valve target chosen in Start: Flush when the internal standard is enabled,
        /// otherwise Inline. Tick reads it, so Start must run first.
        /// </summary>
        private LoopValvePositions _lv;
        #endregion
        #region Constructors

        public S05(CoreBase core, MilParameters parameters)
            : base(core, parameters, "5")
        {

        }

        #endregion

        #region Protected Methods

        protected override bool Start()
        {
            if (Method.IsIntStdEnabled)
                _lv = LoopValvePositions.Flush;
            else
                _lv = LoopValvePositions.Inline;

            return base.Start();
        }

        protected override void Tick()
        {
            if (IsCryogenSystem()) Valves.MasterCryoValve = true;
            // The IsFocuserCooling result is ignored here, unlike in S04, where a true result
            // holds the step.
            if (Method.IsFocuserEnabled) IsFocuserCooling(Method.FocuserTemperature);

            // On failure the tick just returns with the timer still running, so the valve move is
            // attempted again on the next pass.
            if (!SetValvesAndGetSuccess(EightPortValvePositions.Position6, TrapValvePositions.M1M2, _lv))
                return;
            
            StopTimer();
        }

        #endregion
    }
}
