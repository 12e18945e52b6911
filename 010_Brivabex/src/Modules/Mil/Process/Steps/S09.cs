/*
 * Step "9" transfers sample gas to the focuser. Each Tick shuts the master cryo valve, sets the
 * CryoTrap3 heater cap to 0 and opens the pressure fill gas valve. It then holds the GC split
 * valve open (if enabled) for FocusDuration minutes. With the focuser disabled, or FocusDuration 0
 * or less, it closes the split valve and stops on the first tick.
 */
#region Using Directives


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
    ///     Transfer Sample Gas to Focuser
    /// </summary>
    internal sealed class S09 : MilStepBase
    {
        #region Constructors

        public S09(CoreBase core, MilParameters parameters)
            : base(core, parameters, "9")
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Finish closes IntStd, Sample and, on cryogen systems, the master cryo valve. The
        /// pressure fill gas valve is left open here and is closed later by S10's CleanUp.
        /// </summary>
        protected override bool Finish()
        {
            Instrument.Instrument7650.Valves.IntStd = false;
            Instrument.Instrument7650.Valves.Sample = false;
            if (IsCryogenSystem()) Valves.MasterCryoValve = false;

            return base.Finish();
        }

        protected override void Tick()
        {
            if (IsCryogenSystem()) Valves.MasterCryoValve = false;
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);  //prevent focuser cooling after transfer

            Valves.PressureFillGasValve = true;

            if (Method.IsFocuserEnabled && Method.FocusDuration > 0.0)
            {
                if (Elapsed.TotalMinutes < Method.FocusDuration)
                {
                    if (Method.IsGCSplitValveEnabled) Valves.GCSplitValve = true;

                    SetStatus(string.Format("{0} ({1}) Transfering to focuser", Elapsed.TotalMinutes.ToString("N2"), Method.FocusDuration));
                }
                else
                {
                    if (Method.IsGCSplitValveEnabled) Valves.GCSplitValve = false;

                    StopTimer();
                }
            }
            else
            {
                if (Method.IsGCSplitValveEnabled) Valves.GCSplitValve = false;

                StopTimer();
            }
        }

        #endregion
    }
}
