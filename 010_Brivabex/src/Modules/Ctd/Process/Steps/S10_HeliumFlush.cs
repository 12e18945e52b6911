/*
 * Runs the helium flush step. Start moves to the flush position when a flush volume is set. Each
 * Tick reasserts the valve position and holds the trap heaters at trapping temperature. It keeps
 * the evac control valve open until the method's preflush duration has elapsed, then stops the
 * timer. Finish records end data and shuts the valves, keeping the focuser bake-out valve when
 * enabled.
 */
using Belrador.Common.Data.E7200.Enums;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    internal sealed class S10_HeliumFlush : CtdStepBase
    {

        #region Constructors
        public S10_HeliumFlush(Models.Core.Base.CoreBase core, Modules.Ctd.Process.Parameters.CtdParameters parameters)
            : base(core, parameters, "10")
        {
        }
        #endregion

        #region Step Methods

        protected override bool Finish()
        {
            RecordEndOfStepData();
            if (Method.IsFocuserBakeOutEnabled)
            {
                Valves.TurnOffAllValvesExceptFocuserBakeOut();
            }
            else
            {
                Valves.TurnOffAllValves();
            }
            return base.Finish();
        }

        protected override bool Start()
        {
            // With no flush volume the flush position is not requested, though Tick still applies
            // the default purge position.
            if (Method.FlushVolume == 0) return base.Start();

            bool set = GotoFlushPosition();

            if (set)
                return base.Start();
            else
            {
                base.Start();
                return set;
            }
        }
        #endregion

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;
            // The tick ends until the valves report the requested position, while the preflush
            // timing keeps running on Elapsed.
            if (!SetFlushPosition()) return;

            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            ControlHeater2(Method.Trap2TrappingTemperature, 25, 2, 2);
            // Reservoir evacuation is driven every tick, and its result does not hold the step.
            IsEvacuatingReservoir();

            if (Elapsed.TotalSeconds < Method.FlushPreFlushDuration)
            {
                Valves.EvacControlValve = true;
                SetStatusBySeconds("Preflushing with Sweep Purge Gas", Elapsed.TotalSeconds, Method.FlushPreFlushDuration);
            }
            else
            {
                Valves.EvacControlValve = false;
                StopTimer();
            }
        }

        #region Private Methods

        private bool DefaultFlushPosition()
        {
            // Only a 7200 with loop routes the trap through M1M2; otherwise trap and loop are off.
            // Both use the purge port.
            if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.H2Purge, TrapValvePositions.M1M2, LoopValvePositions.Off);
            }
            else
            {
                return SetValvesAndGetSuccess(EightPortValvePositions.H2Purge, TrapValvePositions.Off, LoopValvePositions.Off);
            }
        }

        private bool SetFlushPosition()
        {
            // A set flush volume with a 7650 or 7410 sample selects the calibration gas port, with
            // the same trap choice as the default. All other cases use DefaultFlushPosition.
            if (Method.FlushVolume > 0)
            {
                if (GetIs7650Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.M1M2, LoopValvePositions.Off);
                    }
                    else
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.Off, LoopValvePositions.Off);
                    }
                }
                else if (GetIs7410Sample())
                {
                    if (Configuration.E7200Value == E7200Types.Is7200WithLoop)
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.M1M2, LoopValvePositions.Off);
                    }
                    else
                    {
                        return SetValvesAndGetSuccess(EightPortValvePositions.CalibrationGas, TrapValvePositions.Off, LoopValvePositions.Off);
                    }
                }
                else
                {
                    return DefaultFlushPosition();
                }
            }
            return DefaultFlushPosition();
        }
        #endregion
    }
}
