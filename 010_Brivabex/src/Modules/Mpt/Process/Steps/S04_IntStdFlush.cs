/*
 * Preflushes with internal standard. With the valves at M2M3/M2M3/Inline, it holds the evac
 * control valve open for the method's preflush duration in seconds while Trap 1 is controlled,
 * then closes the valve and stops. The system pressure seen on the first tick after the valves are
 * set is saved to the shared parameters, where the trapping step passes it to the volume
 * correction.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.IMS;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Extensions;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Belrador.SL2.Models.Base;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S04_IntStdFlush : MptStepBase
    {
        public S04_IntStdFlush(CoreBase core, MptParameters parameters)
            : base(core, parameters, "4")
        {
        }

        #region Finishing/Starting

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }
        #endregion

        /// <summary>
        /// Not reset in Start, so the pressure is captured once per step object.
        /// </summary>
        bool IsInitialPressureSet;

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(EightPortValvePositions.M2M3, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
            if (!IsInitialPressureSet)
            {
                IsInitialPressureSet = true;
                Parameters.InternalStandardPreflushPressure = PressureSensors.System.Value;
            }
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            if (Elapsed.TotalSeconds < Method.IntStdPreflushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatus(string.Format("Preflushing with Internal Standard {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), Method.IntStdPreflushDuration.ToString("N0")));
            }
            else
            {
                Valves.EvacControlValve = false;
                StopTimer();
            }

        }
    }
}
