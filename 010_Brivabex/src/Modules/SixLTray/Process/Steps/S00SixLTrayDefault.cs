/*
 * Step "Default" puts the valves in a known state before any tray position runs. Start picks the
 * trap valve target from the configuration, which is M1M2 for a 7200 with a loop and Off
 * otherwise. Tick then asks for the eight-port valve at Atmospheric, that trap position and the
 * loop valve Off. It repeats this until SetValvesAndGetSuccess reports true, and then stops the
 * timer.
 */
using Brivabex.Modules.SixLTray.Process.Parameters;
using Brivabex.Modules.SixLTray.Process.Steps.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.SixLTray.Process.Steps
{
    /// <summary>
    /// Class to set valve positions to default.
    /// </summary>
    internal sealed class S00SixLTrayDefault : SixLTrayModelBase
    {
        #region Private Fields

        /// <summary>
        /// Start writes this value and Tick reads it, so it only holds the chosen position once
        /// Start has run.
        /// </summary>
        private TrapValvePositions _tv;

        #endregion Private Fields

        #region Public Constructors

        public S00SixLTrayDefault(CoreBase core, ProcessParameters parameters)
            : base(core, parameters, "Default")
        { }

        #endregion Public Constructors

        #region Protected Methods

        protected override bool Finish()
        {
            StopTimer();
            return true;
        }

        protected override bool Skip()
        {
            SetStatus("Skipping");
            return true;
        }

        protected override void Tick()
        {
            // When the valves have not yet reached their positions, the tick ends and the same
            // request is made again on the next tick.
            if(!SetValvesAndGetSuccess(
                Belrador.IMS.Enums.EightPortValvePositions.Atmospheric,
                _tv,
                LoopValvePositions.Off))
                return;

            StopTimer();
        }

        protected override bool Start()
        {
            // Any configuration value other than Is7200WithLoop falls to the Off position.
            if(Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                _tv = TrapValvePositions.M1M2;
                SetStatus("Moving Trap Valve to M1-M2 Position");
            }
            else
            {
                _tv = TrapValvePositions.Off;
                SetStatus("Moving Trap Valve to Off Position");
            }

            return true;
        }

        #endregion Protected Methods
    }
}
