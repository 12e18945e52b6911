/*
 * Step "1" brings eight temperature zones on the 7650 and 7200 instruments up to the setpoints
 * held in Method. Each Tick re-applies every heater cap and setpoint, then looks for a zone still
 * more than 10 below its setpoint. While such a zone exists, the step reports the first one it
 * finds and leaves the timer running. Once no zone lags, it calls StopTimer.
 */
#region Using Directives

using System;

using Brivabex.Models.Core.Base;
using Brivabex.Modules.Mil.Process.Parameters;
using Belrador.SL2;
using Belrador.SL2.Models.Base;

#endregion

namespace Brivabex.Modules.Mil.Process.Steps
{

    #region Using Statements

    #endregion

    /// <summary>
    ///     Heat zones to setpoint temperature
    /// </summary>
    internal sealed class S01 : MilStepBase
    {
        #region Constructors

        public S01(CoreBase core, MilParameters parameters)
            : base(core, parameters, "1")
        {
        }

        #endregion

        #region Protected Methods

        protected override void Tick()
        {
            // The heater caps are re-sent on every Tick rather than once. Every zone gets 255
            // except TransferLine and GCTransferLine, which get 192.
            Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetHeaterMax(255);
            Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetHeaterMax(192); // 75% power limit
            Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetHeaterMax(255);
            Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetHeaterMax(255);
            Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetHeaterMax(192); // 75% power limit

            // The two 7650 transfer line zones, TransferLine and TransferLineTo7200, both take
            // TransferLineTemperature. Each other zone has its own Method value.
            Instrument.Instrument7650.TemperatureZones.Gripper.Controller.SetSetpoint(Method.GripperTemperature);
            Instrument.Instrument7650.TemperatureZones.TransferLine.Controller.SetSetpoint(Method.TransferLineTemperature);
            Instrument.Instrument7650.TemperatureZones.Loop.Controller.SetSetpoint(Method.LoopValveBlockTemperature);
            Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Controller.SetSetpoint(Method.TransferLineTemperature);
            Instrument.Instrument7650.TemperatureZones.Junction.Controller.SetSetpoint(Method.JunctionBlockTemperature);
            Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(Method.FrontRotaryTemperature);
            Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(Method.BackRotaryTemperature);
            Instrument.Instrument7200.TemperatureZones.GCTransferLine.Controller.SetSetpoint(Method.GCTransferLineTemperature);

            // Only the first lagging zone is reported, checked in this order: gripper, junction,
            // transfer line, transfer line to 7200, loop, GC transfer line, front rotary, back
            // rotary. A zone lags when its setpoint minus 10 exceeds its reading. With a setpoint
            // of 200, a reading of 185 lags (190 > 185) and shows "Gripper 185 (200)", while 191
            // passes. Gripper and junction are skipped when their setpoint is 0 or less. The
            // others have no such guard, but a setpoint of 0 only lags if the reading is below
            // -10.
            if (Method.GripperTemperature > 0 && Method.GripperTemperature - 10 > Instrument.Instrument7650.TemperatureZones.Gripper.Value)
                SetStatus(string.Format("Gripper {0} ({1})", Instrument.Instrument7650.TemperatureZones.Gripper.Value.ToString("N0"), Method.GripperTemperature));

            else if (Method.JunctionBlockTemperature > 0 && Method.JunctionBlockTemperature - 10 > Instrument.Instrument7650.TemperatureZones.Junction.Value)
                SetStatus(string.Format("Junc Line {0} ({1})", Instrument.Instrument7650.TemperatureZones.Junction.Value.ToString("N0"), Method.JunctionBlockTemperature));

            else if (Method.TransferLineTemperature - 10 > Instrument.Instrument7650.TemperatureZones.TransferLine.Value)
                SetStatus(string.Format("Transfer Line {0} ({1})", Instrument.Instrument7650.TemperatureZones.TransferLine.Value.ToString("N0"), Method.TransferLineTemperature));

            else if (Method.TransferLineTemperature - 10 > Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Value)
                SetStatus(string.Format("Transfer Line to GC {0} ({1})", Instrument.Instrument7650.TemperatureZones.TransferLineTo7200.Value.ToString("N0"), Method.TransferLineTemperature));

            else if (Method.LoopValveBlockTemperature - 10 > Instrument.Instrument7650.TemperatureZones.Loop.Value)
                SetStatus(string.Format("Loop Valve {0} ({1})", Instrument.Instrument7650.TemperatureZones.Loop.Value.ToString("N0"), Method.LoopValveBlockTemperature));

            else if (Method.GCTransferLineTemperature - 10 > Instrument.Instrument7200.TemperatureZones.GCTransferLine.Value)
                SetStatus(string.Format("GCTransfer Line {0} ({1})", Instrument.Instrument7200.TemperatureZones.GCTransferLine.Value.ToString("N0"), Method.GCTransferLineTemperature));

            else if (Method.FrontRotaryTemperature - 10 > Instrument.Instrument7200.TemperatureZones.FrontRotary.Value)
                SetStatus(string.Format("Front Rotary {0} ({1})", Instrument.Instrument7200.TemperatureZones.FrontRotary.Value.ToString("N0"), Method.FrontRotaryTemperature));

            else if (Method.BackRotaryTemperature - 10 > Instrument.Instrument7200.TemperatureZones.BackRotary.Value)
                SetStatus(string.Format("Back Rotary {0} ({1})", Instrument.Instrument7200.TemperatureZones.BackRotary.Value.ToString("N0"), Method.BackRotaryTemperature));

            else
                StopTimer();

        }

        #endregion
    }
}
