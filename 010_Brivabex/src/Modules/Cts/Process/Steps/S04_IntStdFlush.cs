/*
 * Preflushes with internal standard. Once the valves reach the internal-standard flush stream,
 * M2M3 trap and loop off positions, the first tick saves system pressure as
 * InternalStandardPreflushPressure. S05_IntStdTrap later passes that value into its
 * pressure-compensation calculation. The evac control valve stays open until
 * IntStdPreflushDuration seconds have elapsed.
 */
using Belrador.IMS.Enums;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Methods.Models.Cts;


namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S04_IntStdFlush : CtsStepBase
    {
        /// <summary>
        /// One-time latch so the pressure is captured only on the first tick after the valves are
        /// in position.
        /// </summary>
        private bool _IsInitialPressureSet;

        #region PUBLIC CONSTRUCTOR
        public S04_IntStdFlush(CoreBase core, CtsParameters parameters) : base(core, parameters, "4")
        {
            UniqueId = "4";
            GroupId = "4";
        }
        #endregion

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            return base.Finish();
        }

        protected override void Tick()
        {
            if (!SetValvesAndGetSuccess(EightPortValvePositions.IntStandardFlush, TrapValvePositions.M2M3, LoopValvePositions.Off))
            { return; }

            if (!_IsInitialPressureSet)
            {
                _IsInitialPressureSet = true;
                // Captured after valve positioning, not in Start, so it reflects the flush valve
                // state.
                Parameters.InternalStandardPreflushPressure = PressureSensors.System.Value;
            }

            ControlHeater1(Method.Trap1TrappingTemperature, 25);
            ControlHeater2(Method.Trap2TrappingTemperature, 25);

            // Example: duration 30 keeps the evac valve open through 29.9 s elapsed; at 30 s it
            // closes and the timer stops. A duration of 0 closes it on the first positioned tick.
            if (Elapsed.TotalSeconds < Method.IntStdPreflushDuration)
            {
                Valves.CtsEvacControlValve = true;
                SetStatus(string.Format("PreFlushing with Int. Standard {0} ({1})", Elapsed.TotalSeconds.ToString("N0"), Method.IntStdPreflushDuration.ToString("N0")));
            }
            else
            {
                Valves.CtsEvacControlValve = false;
                StopTimer();
            }
        }
    }
}
