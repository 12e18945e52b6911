/*
 * Pulses the system between evacuation and repressurization when the method enables pulse
 * evacuation. Start sets the 7 and 15 psia setpoints, one cycle and the Evac state. Each Tick sets
 * the valves to standby nine with M2M3 traps, holds both trap heaters, and advances a state
 * machine. It evacuates until system pressure is at or below 7, pressurizes until it is at or
 * above 15, then counts the cycle. The timer stops once the count reaches the total, or at once if
 * the feature is off.
 */
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Models.Core.Base;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S12AA_AirWaterEvac : CtsStepBase
    {
        /// <summary>
        /// Wraps the inject gas valve; this step drives it as the three-way valve.
        /// </summary>
        private bool ThreeWayValve { get => Valves.InjectGas; set => Valves.InjectGas = value; }
        private CurrentOperation _CurrentOperation;
        private byte _TotalCycles;
        /// <summary>
        /// Counts finished evacuate/pressurize passes, starting from its default of 0; Start does
        /// not reset it. With _TotalCycles = 1, a single pass ends the step.
        /// </summary>
        private byte _Cycle;
        private double _LowerSystemPressureSetpoint;
        private double _UpperSystemPressureSetpoint;

        public S12AA_AirWaterEvac(CoreBase core, CtsParameters parameters) : base(core, parameters, "12AA") => GroupId = "12";

        protected override bool Finish()
        {
            RecordEndOfStepData();
            // Finish closes only the three valves this step drives; all other valves keep their
            // state.
            ThreeWayValve = false;
            Valves.CtsPumpIsoValve = false;
            Valves.M1DesorbIn = false;
            return base.Finish();
        }

        protected override bool Start()
        {
            _LowerSystemPressureSetpoint = 7;
            _UpperSystemPressureSetpoint = 15;
            _TotalCycles = 1;
            _CurrentOperation = CurrentOperation.Evac;
            return base.Start();
        }

        protected override void Tick()
        {
            if (Method.IsSystemPulseEvacEnabled) {
                if (!SetValvesAndGetSuccess(EightPortValvePositions.StandbyPositionNine, TrapValvePositions.M2M3, LoopValvePositions.Inline)) return;
                ControlHeater1(Method.Trap1TrappingTemperature);
                ControlHeater2(Method.Trap2TrappingTemperature);
                // Each state change returns, so the next phase is checked on the next tick. Trace
                // for one cycle: Evac runs until pressure is at or below 7, then Press runs until
                // it is at or above 15, then Finish sets _Cycle to 1. The following tick fails
                // this test and stops the timer.
                if (_Cycle < _TotalCycles) {
                    switch (_CurrentOperation) {
                        case CurrentOperation.Evac:
                            if (IsEvacuatingSystem()) return;
                            _CurrentOperation = CurrentOperation.Press;
                            return;
                        case CurrentOperation.Press:
                            if (IsPressurizingSystem()) return;
                            _CurrentOperation = CurrentOperation.Finish;
                            return;
                        case CurrentOperation.Finish:
                            _CurrentOperation = CurrentOperation.Evac;
                            _Cycle++;
                            return;
                        default:
                            break;
                    }
                }
            }
            StopTimer();
        }

        private bool IsEvacuatingSystem()
        {
            // Above 7 psia, the pump path opens (M1 desorb in, pump isolation and the three-way
            // valve). At or below 7 all three close, and returning false moves the state to Press.
            if (PressureSensors.System.Value > _LowerSystemPressureSetpoint) {
                Valves.M1DesorbIn = true;
                Valves.CtsPumpIsoValve = true;
                ThreeWayValve = true;

                SetStatus($"Evacuating system to {PressureSensors.System.Value.ToString("N2")}({_LowerSystemPressureSetpoint.ToString("N2")}) psia. {_Cycle}");
                return true;
            }
            Valves.M1DesorbIn = false;
            Valves.CtsPumpIsoValve = false;
            ThreeWayValve = false;
            return false;
        }

        private bool IsPressurizingSystem()
        {
            // Below 15 psia, only M1 desorb in stays open with the pump isolated, so pressure can
            // rise. At or above 15 all three close.
            if (PressureSensors.System.Value < _UpperSystemPressureSetpoint) {
                Valves.M1DesorbIn = true;
                Valves.CtsPumpIsoValve = false;
                ThreeWayValve = false;
                SetStatus($"Pressurizing system to {PressureSensors.System.Value.ToString("N2")}({_UpperSystemPressureSetpoint.ToString("N2")}) psia {_Cycle}");
                return true;
            }
            Valves.M1DesorbIn = false;
            Valves.CtsPumpIsoValve = false;
            ThreeWayValve = false;
            return false;
        }

        private enum CurrentOperation
        {
            Evac,
            Press,
            Finish
        }
    }
}
