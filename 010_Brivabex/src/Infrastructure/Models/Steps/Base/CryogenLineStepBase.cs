#pragma warning disable 1591

using Belrador.Common.Extensions.Scientific;
using Belrador.Common.Functions.Formats.Numerics;
using Belrador.IMS.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Infrastructure.Events;
using System.Diagnostics;

namespace Brivabex.Infrastructure.Models.Steps.Base
{
    /// <summary>
    /// Shared valve, flow, focuser and trap heater control for cryogen line steps, and tracking of
    /// the coldest and warmest CryoTrap3 reading.
    /// </summary>
    internal abstract class CryogenLineStepBase<TofParameters, TofMethod> :
        MainStepBase<TofParameters, TofMethod> where TofParameters : CryogenLineParameters<TofMethod>
    {
        #region Constructors

        internal CryogenLineStepBase(CoreBase core, TofParameters parameters, string currentEvent) : base(core, parameters, currentEvent)
        {
        }

        #endregion Constructors

        #region Properties

        public double M3ColdestTemperature => Parameters == null ? 0 : Parameters.M3ColdestTemperature;

        public double M3WarmestTemperature => Parameters == null ? 0 : Parameters.M3WarmestTemperature;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Records the CryoTrap3 extremes before the base tick logic runs.
        /// </summary>
        protected override void OnTickBeginning()
        {
            MonitorM3();
            base.OnTickBeginning();
        }

        protected override void RecordEndOfStepData()
        {
            base.RecordEndOfStepData();
            // Casting to int drops the fraction from the stored extremes.
            QAQCModel.ZoneTemperature.M3ColdestTemperature = (int)Parameters.M3ColdestTemperature;
            QAQCModel.ZoneTemperature.M3WarmestTemperature = (int)Parameters.M3WarmestTemperature;
        }

        protected void MonitorM3()
        {
            // Both sides go through the same conversion, so this is a plain lower-than test on the
            // readings.
            if (Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value.CelsiusToKelvins() < Parameters.M3ColdestTemperature.CelsiusToKelvins())
                Parameters.SetM3ColdestTemperature(Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value);
            
            if (Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value.CelsiusToKelvins() > Parameters.M3WarmestTemperature.CelsiusToKelvins())
                Parameters.SetM3WarmestTemperature(Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value);
            
            // Publishes the warmest value on every tick, even when neither extreme changed.
            EventAggregator?.GetEvent<M3ChangedEvent>().Publish(new M3ChangedEventArgs(Parameters.M3WarmestTemperature, nameof(MonitorM3)));
        }

        protected void StartFlow()
        {
            Valves.ResIsoValve = true;
            Valves.PumpIsoValve = false;
        }

        protected void StopFlow()
        {
            Valves.ResIsoValve = false;
            Valves.PumpIsoValve = false;
        }

        /// <summary>
        /// Returns true while the reservoir is above the configured cutoff, keeping the evacuation
        /// valve open; once at or below the cutoff it closes the valve, so callers poll this each
        /// tick.
        /// </summary>
        protected bool IsEvacuatingReservoir(bool suppressStatus = false)
        {
            if (PressureSensors.Reservoir.Value > Configuration.ReservoirCutoff)
            {
                if (!suppressStatus) SetStatus($"Evacuating Reservoir {PressureSensors.Reservoir.Value.ToString("N2")} ({Configuration.ReservoirCutoff.ToString("N2")})");
                Valves.EvacReservoir = true;
                return true;
            }
            Valves.EvacReservoir = false;
            return false;
        }

        /// <summary>
        /// Returns true while CryoTrap3 is above the setpoint and drives its output to full; at or
        /// below the setpoint the output drops to 0.
        /// </summary>
        protected bool IsFocuserCooling(double setpoint)
        {
            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetSetpoint(setpoint);
            if (Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value > setpoint)
            {
                SetStatus($"Focuser {Instrument.Instrument7200.TemperatureZones.CryoTrap3.Value.ToString("N0")} ({setpoint})");
                Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(255);
                return true;
            }

            Instrument.Instrument7200.TemperatureZones.CryoTrap3.Controller.SetHeaterMax(0);
            return false;
        }

        //This method should take the startingValue and add the new value to it if its not at max, otherwise if its already at max then do nothing.
        private byte ExtraCryoModifer(byte startingValue)
        {
            // ExtraCryo of 0 or less leaves the value unchanged.
            if (Configuration.ExtraCryo > 0)
            {
                //Temporarily increasing byte to int so the values don't overflow, so I can check them then convert it back to a byte
                int tempHolder = startingValue + Configuration.ExtraCryo;
                // Example: 180 plus an ExtraCryo of 100 is 280, limited to the byte range.
                return Bytes.LimitToByte(tempHolder);
            }
            return startingValue;
        }

        /// <summary>
        /// Band control for Trap1 as in the Cts line, but positive setpoints use a small cryo value
        /// of 25 and negative ones add ExtraCryo to each tier.
        /// </summary>
        protected void ControlHeater1(double setpoint, byte heatermax = 25, int min_offset = 2, int max_offset = 2)
        {           
            Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(setpoint);
            bool positiveSetpoint = false;

            if (setpoint > 0)
            {
                //It has my setpoint information so it knows that this setpoint is above 0
                positiveSetpoint = true;
            }

            //This arithmetic is concered about the + and - offset so it can have it's heater conrollers 
            double lowestOffsetMFCValue = setpoint - min_offset;
            double highestOffsetMFCValue = setpoint + max_offset;

            //Set the MFC and Setpoint for the trap1 heater controller and check to see if it's between the range set by the + and - offset
            if (Instrument.Instrument7200.TemperatureZones.Trap1.Value >= lowestOffsetMFCValue && 
                Instrument.Instrument7200.TemperatureZones.Trap1.Value <= highestOffsetMFCValue)
            {
               Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            }
            //if the Trap1 Temperature is above the the there is more energy being put into the room than it should
            else if (highestOffsetMFCValue < Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(setpoint);
                // Example: band top -27 and Trap1 at -23 gives an overage of 4, so cryo max 100
                // plus ExtraCryo for a negative setpoint.
                double overage_temperature = Instrument.Instrument7200.TemperatureZones.Trap1.Value - highestOffsetMFCValue;

                if (overage_temperature > 10)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 5)
                {
                    if (positiveSetpoint)
                    {       
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(25);
                    }
                    else
                    { 
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(ExtraCryoModifer(150));
                    }
                }
                else if (overage_temperature > 2)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(25);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(ExtraCryoModifer(100));
                    }
                }
                else if (overage_temperature >= 1)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(25);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(ExtraCryoModifer(50));
                    }
                }
                else
                {
                    Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                }
            }
            else if (lowestOffsetMFCValue > Instrument.Instrument7200.TemperatureZones.Trap1.Value)
            {
                //This means that it is not meeting its setpoints, so it is trying to add more energy to the trap1.Controller
                Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetHeaterMax(heatermax);
                Instrument.Instrument7200.TemperatureZones.Trap1.Controller.SetSetpoint(setpoint);
            }
            else
            {
                // Reached only when the reading or the band is NaN, since every real value falls
                // in one of the three ranges above.
                Debug.WriteLine("Unhandled");
            }
        }

        /// <summary>
        /// Band control for Trap2 with tiers 180, 90, 90 plus ExtraCryo for negative setpoints, and
        /// 25, 25, 10 for positive ones.
        /// </summary>
        protected void ControlHeater2(double setpoint, byte heatermax = 25, int min_offset = 2, int max_offset = 2)
        {
            Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(setpoint);
            bool positiveSetpoint = false;

            if (setpoint > 0)
            {
                //It has my setpoint information so it knows that this setpoint is above 0
                positiveSetpoint = true;
            }

            //This arithmetic is concered about the + and - offset so it can have it's heater conrollers 
            double lowestOffsetMFCValue = setpoint - min_offset;
            double highestOffsetMFCValue = setpoint + max_offset;

            if (Instrument.Instrument7200.TemperatureZones.Trap2.Value >= lowestOffsetMFCValue &&
                Instrument.Instrument7200.TemperatureZones.Trap2.Value <= highestOffsetMFCValue)
            {
                //It's within an acceptable range to cool down or warm up, if it's needed.
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
            }
            //if the Trap2 Temperature is above the the there is more energy being put into the room than it should
            else if (highestOffsetMFCValue < Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                //Trap2 is at a higher temperature than it should be, so it is supposed to cool it down
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(setpoint);
                // Example: band top 5 and Trap2 at 8 gives an overage of 3, so cryo max 25 for a
                // positive setpoint.
                double overage_temperature = Instrument.Instrument7200.TemperatureZones.Trap2.Value - highestOffsetMFCValue;

                if (overage_temperature > 10)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 5)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(25);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(ExtraCryoModifer(180));
                    }
                }
                else if (overage_temperature > 2)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(25);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(ExtraCryoModifer(90));
                    }
                }
                else if (overage_temperature > 1)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(10);

                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(ExtraCryoModifer(90));

                    }
                }
                else
                {
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                }
            }
            else if (lowestOffsetMFCValue > Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                //This means that it is not meeting its setpoints, so it is trying to add more energy to the trap2.Controller
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(heatermax);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(setpoint);
            }
            else
            {
                // Reached only when the reading or the band is NaN, since every real value falls
                // in one of the three ranges above.
                Debug.WriteLine("Unhandled");
            }
        }


        #endregion Methods

    }
}
