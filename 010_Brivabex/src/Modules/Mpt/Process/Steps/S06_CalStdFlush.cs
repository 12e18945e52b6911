/*
 * Preflushes with calibration standard. With the eight-port valve at M1M4, it holds the evac
 * control valve open for the method's preflush seconds while Trap 1 is controlled, then closes the
 * valve and stops. Start picks the trap and loop positions from the 7200 type. The first tick
 * after the valves are set saves the system pressure to the shared parameters.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.IMS;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Extensions;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core.Base;
using Belrador.SL2.Models.Base;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S06_CalStdFlush : MptStepBase
    {
        public S06_CalStdFlush(CoreBase core, MptParameters parameters)
            : base(core, parameters, "6")
        {
        }

        private TrapValvePositions _tv;
        private LoopValvePositions _lv;

        protected override bool Start()
        {
            // A 7200 with a loop routes the trap valve to M2M3, while every other type leaves the
            // trap valve off. The loop valve is off in both cases.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                _tv = TrapValvePositions.M2M3;
                _lv = LoopValvePositions.Off;
            }
            else
            {
                _tv = TrapValvePositions.Off;
                _lv = LoopValvePositions.Off;
            }
            return base.Start();
        }

        #region Stopping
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

            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1M4, _tv, _lv)) return;
            if (!IsInitialPressureSet)
            {
                IsInitialPressureSet = true;
                Parameters.CalibrationStandardPreflushPressure = PressureSensors.System.Value;
            }
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            if (Elapsed.TotalSeconds < Method.CalStdPreflushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatus(string.Format("Preflushing Calibration Standard {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), Method.CalStdPreflushDuration.ToString("N0")));
            }
            else
            {
                Valves.EvacControlValve = false;
                StopTimer();
            }
        }
    }
}
