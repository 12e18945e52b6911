using System.Diagnostics;
using Belrador.IMS.Enums;
using Brivabex;
using Brivabex.Infrastructure.Models.Steps;
using Brivabex.Models.Core.Base;

namespace Brivabex.Infrastructure.Models.Steps.Base
{
    /// <summary>
    /// Shared valve, flow and trap heater control for Cts line steps.
    /// </summary>
    internal abstract class CtsLineStepBase<TofParameters, TofMethod> :
        MainStepBase<TofParameters, TofMethod> where TofParameters : CtsLineParameters<TofMethod>
    {
        #region Constructors

        internal CtsLineStepBase(CoreBase core, TofParameters parameters, string id) : base(core, parameters, id)
        {
        }


        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns true while the reservoir is above the configured cutoff, keeping the evacuation
        /// valve open; once at or below the cutoff it closes the valve, so callers poll this each
        /// tick.
        /// </summary>
        protected bool IsEvacuatingReservoir(bool suppressStatus=false)
        {
            if (PressureSensors.Reservoir.Value > Configuration.ReservoirCutoff)
            {
                if (!suppressStatus) SetStatus($"Evacuating Reservoir {PressureSensors.Reservoir.Value.ToString("N2")} ({Configuration.ReservoirCutoff.ToString("N2")})");
                Valves.CtsEvacReservoir = true;
                return true;
            }
            Valves.CtsEvacReservoir = false;
            return false;
        }

        /// <summary>
        /// Flow and stop both leave the pump isolation valve closed; only the reservoir isolation
        /// valve differs.
        /// </summary>
        protected void StartFlow() 
        {
            Valves.CtsResIsoValve = true;
            Valves.CtsPumpIsoValve = false;
        } 
        protected void StopFlow() 
        {
            Valves.CtsResIsoValve = false;
            Valves.CtsPumpIsoValve = false;
        }

        protected void TurnOffAllFans()
        {
            // A heater max of 0 on the cryo trap controllers is used here as the off state for the
            // fans.
            Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(0);
            Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
            Valves.C2Fan = false;
        }

        protected bool IsStreamSelectKeptAt2dot5 => Instrument.Instrument7200.RotaryValveController.StreamSelectValvePosition == EightPortValvePositions.TwoDotFive;

        /// <summary>
        /// Keeps the stream select at 2.5 when it already sits there, otherwise selects 2.
        /// </summary>
        protected EightPortValvePositions GetStreamSelectTwoOrTwoDotFive() => IsStreamSelectKeptAt2dot5 ? EightPortValvePositions.TwoDotFive : (EightPortValvePositions.Two);

        
        /// <summary>
        /// Holds Trap1 in a band around the setpoint: inside the band the cryo output is 0, above
        /// it Trap1 heating stops and cryo scales with the overage, below it cryo stops and Trap1
        /// heats up to heatermax.
        /// </summary>
        protected void ControlHeater1(double setpoint, byte heatermax = 25, int min_offset = 3, int max_offset = -1)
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
            // Example: setpoint -30, min_offset 2, max_offset 3 gives a band from -32 to -27.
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
                // Example: band top -27 and Trap1 at -20 gives an overage of 7, so cryo max 150
                // for a negative setpoint.
                double overage_temperature = Instrument.Instrument7200.TemperatureZones.Trap1.Value - highestOffsetMFCValue;
                // For a positive setpoint every overage of 1 or more uses full cryo output 255;
                // only negative setpoints step down.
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
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(150);
                    }
                }
                else if (overage_temperature > 2)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(100);
                    }
                }
                else if (overage_temperature >= 1)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap1.Controller.SetHeaterMax(50);
                    }
                }
                else
                {
                    // Overages below 1 fall through to 0 output.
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
        /// Same band control as ControlHeater1 for Trap2, with its own cryo steps: 255 above 10,
        /// then 180, 90, 90 for negative setpoints.
        /// </summary>
        protected void ControlHeater2(double setpoint, byte heatermax = 25, int min_offset = 3, int max_offset = -1)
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
                Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(0);
            }
            //if the Trap2 Temperature is above the the there is more energy being put into the room than it should
            else if (highestOffsetMFCValue < Instrument.Instrument7200.TemperatureZones.Trap2.Value)
            {
                //Trap2 is at a higher temperature than it should be, so it is supposed to cool it down
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetHeaterMax(0);
                Instrument.Instrument7200.TemperatureZones.Trap2.Controller.SetSetpoint(setpoint);
                double overage_temperature = Instrument.Instrument7200.TemperatureZones.Trap2.Value - highestOffsetMFCValue;

                // Every overage above 10 gives 255; the tiers above that all set the same value.
                if (overage_temperature > 75)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 50)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 25)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 10)
                {
                    //Higher temperature
                    Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                }
                else if (overage_temperature > 5)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(180);
                    }
                }
                else if (overage_temperature > 2)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(90);
                    }
                }
                else if (overage_temperature > 1)
                {
                    if (positiveSetpoint)
                    {
                        //Higher temperature
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(255);
                    }
                    else
                    {
                        //Original Range
                        Instrument.Instrument7200.TemperatureZones.CryoTrap2.Controller.SetHeaterMax(90);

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
                Debug.WriteLine("Unhandled");
            }
        }




        #endregion Methods
    }
}
