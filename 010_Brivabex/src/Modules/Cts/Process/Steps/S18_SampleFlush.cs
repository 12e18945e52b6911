/*
 * Runs the sample pre-flush step: Start may send the sample to its position or the oven, Tick
 * holds the evacuation control valve open for the flush period and then ends the step, and Finish
 * records data and shuts the valves down. IsSampleInOven links them: only a successful MoveToOven
 * sets it, and Tick then sets the oven heater instead of flushing. A zero SampleVolume or a
 * disabled pre-flush makes Start return the base result and Tick stop the timer on its first pass.
 */
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.SL2.Controllers;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Cts.Process.Parameters;
using System;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal sealed class S18_SampleFlush : CtsStepBase
    {
        #region Constructor

        public S18_SampleFlush(CoreBase core, CtsParameters parameters)
            : base(core, parameters, "18")
        {
            // Starts false so that Tick flushes unless MoveToOven later succeeds.
            IsSampleInOven = false;
        }

        #endregion

        #region Properties

        public bool IsSampleInOven { get; private set; }

        #endregion

        #region Method Overrides

        protected override bool Finish()
        {

            RecordEndOfStepData();
            // With the split option, cards Four and Five are cleared, GCSplitValve is left open
            // and the listed valves are closed one by one; otherwise every valve is turned off.
            if (this.Method.GCSplitOption.Equals(GCSplitOption.Split))
            {
                Valves.TurnOffValves(UnicardTypes.Four);
                Valves.TurnOffValves(UnicardTypes.Five);
                Valves.GCSplitValve = true;
                Valves.EvacReservoir = false;
                Valves.Unused6v3 = false;
                Valves.C2Fan = false;
                Valves.M1BakeOut = false;
                Valves.M1DesorbIn = false;
                Valves.M2DesorbIn = false;
                Valves.An4Out = false;
                Valves.An5Out = false;
            }
            else
            {
                Valves.TurnOffAllValves();
            }


            return base.Finish();
        }

        protected override bool Start()
        {
            // base.Start runs first. The early exits return its result, but for tray T and for
            // heated A or B trays the positioning result replaces it.
            bool isOk = base.Start();

            if (SequenceItem.SampleVolume == 0)
                return isOk;

            if (!this.Method.IsASPreFlushEnabled)
                return isOk;

            if (SequenceItem.Tray == TrayTypes.T)
            {
                return GotoSamplePosition(this.Method.IsSampleHeated);
            }
            else if ((SequenceItem.Tray == TrayTypes.A || SequenceItem.Tray == TrayTypes.B) && this.Method.IsSampleHeated)
                return MoveToOven();


            return isOk;
        }

        protected override void Tick()
        {
            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!this.Method.IsASPreFlushEnabled)
            {
                StopTimer();
                return;
            }

            // A false result returns without StopTimer, so the step keeps running and the valve
            // positions are set again on a later tick.
            if (!SetValvesAndGetSuccess(
                //  GC stream to CTS
                this.GetStreamSelectPosition(),
                TrapValvePositions.M2M3,
                LoopValvePositions.Inline))
                return;

            // set Trap2 
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(this.Method.Trap2DesorbTemperature);

            if (!IsSampleInOven)
            {
                // Example: with SamplePreflushDuration 30, the valve stays open through 29.9
                // seconds and closes on the first tick at or after 30, which then falls through to
                // StopTimer.
                if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
                {
                    Valves.CtsEvacControlValve = true;
                    SetStatus("Flushing with Sample");
                    return;
                }
                else
                {
                    this.Valves.CtsEvacControlValve = false;
                }
            }
            else
            {
                // A sample in the oven skips the flush. The oven heater limit and setpoint are
                // sent, and the step ends at StopTimer on the same tick.
                if (this.Method.IsSampleHeated)
                {
                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetHeaterMax((byte)200);
                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(this.Method.OvenTemperature);
                }
            }


            StopTimer();
        }

        #endregion

        #region Private Methods

        private bool MoveToOven()
        {
            // Returns true without moving when the inlet is not E7650 or the 7650 is not
            // communicating, so Start carries on with IsSampleInOven still false. Only a thrown
            // exception yields false, after SetError.
            if (this.Configuration.InletOneValue == InletTypes.E7650)
            {
                if (this.Method.IsSampleHeated && Instrument.Communication.Is7650Communicating)
                {
                    SetStatus("Moving Sample to Oven");
                    try
                    {
                        Instrument.Instrument7650.RobotCommands.MoveToOven(
                            SequenceItem.PositionName);
                        IsSampleInOven = true;
                    }
                    catch (Exception ex)
                    {
                        SetError(ex.Message, true);
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
