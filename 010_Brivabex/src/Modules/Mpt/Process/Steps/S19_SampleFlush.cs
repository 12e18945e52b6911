/*
 * Sample flush step, skipped when SampleVolume is 0. Otherwise Start moves to the sample position,
 * and Tick sets the stream-select valves and holds Trap2 at desorb and CryoTrap3 at trapping
 * temperature. Tick then either flushes with sample or, when IsSampleInOven is set, sets the oven
 * setpoint for heated samples, before stopping the timer.
 */
using Brivabex.Infrastructure.Enums;
using Brivabex.Modules.Mpt.Process.Parameters;
using Belrador.Instruments.AutoSamplers.E7650.Enums;

namespace Brivabex.Modules.Mpt.Process.Steps
{
    internal sealed class S19_SampleFlush : MptStepBase
    {
        public bool IsSampleInOven = false;
        public S19_SampleFlush(Brivabex.Models.Core.Base.CoreBase core, MptParameters parameters) : base(core, parameters, "19")
        { }

        protected override bool Finish()
        {
            RecordEndOfStepData();
            Valves.TurnOffValves(UnicardTypes.Six);
            Valves.TurnOffValves(UnicardTypes.Five);
            Valves.TurnOffValves(UnicardTypes.Four);
            return base.Finish();
        }

        protected override bool Start()
        {
            base.Start();
            // With no sample volume, Start reports success without moving, and Tick then stops the
            // timer on its first call.
            if (SequenceItem.SampleVolume == 0)
                return true;

            return GotoSamplePosition(Method.IsSampleHeated);
        }

        protected override void Tick()
        {
            Valves.MasterCryoValve = false;

            if (SequenceItem.SampleVolume == 0)
            {
                StopTimer();
                return;
            }

            if (!SetValvesAndGetSuccess(GetStreamSelectPosition(),
                                        TrapValvePositions.M2M3,
                                        LoopValvePositions.Off))
                return;

            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(Method.Trap2DesorbTemperature);
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(Method.Trap3TrappingTemperature);

            if (!IsSampleInOven)
            {
                // The preflush duration is compared in seconds here, unlike the minute timings
                // elsewhere; a value of 30 keeps the evac control valve open for the first 30
                // seconds of Elapsed.
                if (Elapsed.TotalSeconds < Method.SamplePreflushDuration)
                {
                    Valves.EvacControlValve = true;
                    SetStatus("Flushing with Sample");
                    return;
                }

                Valves.EvacControlValve = false;
            }
            else
            {
                if (Method.IsSampleHeated)
                {
                    Instrument.Instrument7650.TemperatureZones.Oven.Controller.SetSetpoint(Method.OvenTemperature, 200);
                }
            }

            StopTimer();
        }
    }
}
