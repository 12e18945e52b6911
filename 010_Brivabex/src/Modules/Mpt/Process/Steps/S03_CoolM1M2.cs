/*
 * Cools Trap 1 to its trapping temperature with the master cryo valve open and the valves at
 * M1M3/M1M2/Inline, optionally running the M3 bake at the same time. Start lowers Trap 1's
 * setpoint and heater limit before the base start. Each Tick waits for the trap to come within 5
 * of its setpoint (skipped for cryo-free methods), then for a 10 second settle, then for any
 * remaining bake time, and then stops. Finish records the step end time and may switch on the 7650
 * loop valve.
 */
using System.Diagnostics;
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.IMS;
using Belrador.IMS.Enums;
using Brivabex.Infrastructure.Extensions;
using Belrador.Common.Data.E7200.Enums;
using Brivabex.Models.Core.Base;
using Belrador.SL2.Models.Base;
using System;
using Brivabex.Infrastructure.Utils;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S03_CoolM1M2 : MptStepBase
    {
        /// <summary>
        /// Times the settle period. It is started on the first tick past the cooling check and
        /// never reset, so a later rise above the threshold does not restart the 10 seconds.
        /// </summary>
        private Stopwatch mystop = new Stopwatch();

        public S03_CoolM1M2(CoreBase core, MptParameters parameters)
            : base(core, parameters, "3")
        {
            TimeOutMinutes = 15;
        }

        #region Finishing/Starting

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffAllValves();
            Parameters.SequenceItem.Step3End = DateTime.Now;
            if (Configuration.InletOneValue.Is7650() && SequenceItem.Inlet == InletPositionTypes.One && SequenceItem.SampleVolume > 0)
            {
                Instrument.Instrument7650.Valves.LoopValve = true;
            }
            return base.Finish();
        }

        protected override bool Start()
        {
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(Method.Trap1TrappingTemperature);
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(25);
            return base.Start();
        }

         #endregion

        protected override void Tick()
        {
            Valves.MasterCryoValve = true;

            if (!SetValvesAndGetSuccess(EightPortValvePositions.M1M3, TrapValvePositions.M1M2, LoopValvePositions.Inline)) return;

            if (Method.Trap3Step3BakeOutDuration > 0)
            {
                Valves.InjectGas = true;
                Valves.GCSplitValve = true;
            }

            if (Method.IsDowCryoFree) Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
            ControlHeater1(Method.Trap1TrappingTemperature, 25, 2, 2);
            if (!Method.IsDowCryoFree)
            {
                // Example: with a setpoint of -30 and the trap at -20, the check is -25 <= -20, so
                // the trap is still cooling. At -26 the check fails and the settle starts.
                if (Method.Trap1TrappingTemperature + 5 <= Instrument.Instrument7200.TemperatureZones.Trap1.Value)
                {
                    SetStatusByTemperature("Cooling Trap 1",
                        Instrument.Instrument7200.TemperatureZones.Trap1.Value,
                            Instrument.Instrument7200.TemperatureZones.Trap1.Setpoint);
                    return;
                }
            }

            if (!mystop.IsRunning) mystop.Start();

            // I think 10 seconds is time enough for the 7200 to re-equilibrate
            if (mystop.Elapsed.TotalSeconds < 10)
            {
                SetStatusBySeconds("Cooling equilibration ", mystop.Elapsed.TotalSeconds, 10); 
            }
            else
            {
                if (Method.Trap3Step3BakeOutDuration > 0)
                {
                    // The bake is timed from TimerStartTime, so cooling and settle time count
                    // toward it. If cooling takes longer than the bake duration, the valves close
                    // on the first tick after the settle.
                    if (DateTime.Now.Subtract(TimerStartTime).TotalMinutes < Method.Trap3Step3BakeOutDuration)
                    {
                        SetStatus(string.Format("M3 Bake (Step 3) {0} ({1})",
                            DateTime.Now.Subtract(TimerStartTime).TotalMinutes.ToString("N2"),
                                Method.Trap3Step3BakeOutDuration.ToString("N2")));
                        return;
                    }
                    else
                    {
                        Valves.InjectGas = false;
                        Valves.GCSplitValve = false;
                    }
                }
                // For cryo-free methods, the cryo trap 2 heater limit is raised at the top of each
                // tick and dropped to 0 here, just before the step stops.
                if (Method.IsDowCryoFree) Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                 
                StopTimer();
            }
        }

        
    }
}
