/*
 * Step "1" is the warm-up and readiness wait. On each tick it closes the master cryo valve, sets
 * full heater limits, and applies setpoints of 40 to the two bulkheads and 80 to the two rotary
 * valves. It then checks in a fixed order the four zones, GC ready and Aux ready. At the first
 * unmet condition it posts a status and returns. Only when all six conditions hold does it stop
 * the timer, which ends the step.
 */
using Brivabex.Infrastructure;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.Inj.Process;
using Brivabex.Modules.Inj.Process.Parameters;
using Brivabex.Modules.Inj.Process.Steps.Base;
using Belrador.Common.Modules.Process;

using System;
using Microsoft.VisualBasic;

using Telerik.Windows.Controls;

namespace Brivabex.Modules.Inj.Process.Steps
{
    internal sealed class S01 : InjStepBase
    {
        #region Constructors
        public S01(CoreBase core, ProcessParameters parameters) 
            : base(core, parameters, "1")
        {
            // This step alone sets a 120 minute timeout, because heating the zones can take long.
            // The other injection steps keep the base value.
            this.TimeOutMinutes = 120;
        }
        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// No preparation is needed here; the heating commands are all sent from Tick.
        /// </summary>
        protected override bool Start()
        {
            return true;
        }

        protected override void Tick()
        {
            try
            {
                const int BULKHEADS = 40;
                const int ROTARY_VALVES = 80;
                // The valve is closed again on every tick, so cryo cooling stays off while the
                // zones heat.
                Valves.MasterCryoValve = false;
                // The heater limits and setpoints are sent again on every tick, before any
                // readiness check, and not only once.
                this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetHeaterMax(255);
                this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Controller.SetSetpoint(BULKHEADS);

                this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetHeaterMax(255);
                this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Controller.SetSetpoint(BULKHEADS);

                this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetHeaterMax(255);
                this.Instrument.Instrument7200.TemperatureZones.BackRotary.Controller.SetSetpoint(ROTARY_VALVES);

                this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetHeaterMax(255);
                this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Controller.SetSetpoint(ROTARY_VALVES);

                // Each threshold is 10 below its setpoint. For example, a bulkhead reading 35
                // against a setpoint of 40 passes, so the zones do not have to reach their
                // setpoint exactly. Only the earliest unmet condition is shown as the status.
                if(30 > this.Instrument.Instrument7200.TemperatureZones.M1BulkHead.Value)
                {
                    this.SetStatus("Waiting for M1 Bulkhead");
                    return;
                }
                if(30 > this.Instrument.Instrument7200.TemperatureZones.M2BulkHead.Value)
                {
                    this.SetStatus("Waiting for M2 Bulkhead");
                    return;
                }
                if(70 > this.Instrument.Instrument7200.TemperatureZones.BackRotary.Value)
                {
                    this.SetStatus("Waiting for Back Rotary");
                    return;
                }
                if(70 > this.Instrument.Instrument7200.TemperatureZones.FrontRotary.Value)
                {
                    this.SetStatus("Waiting for Front Rotary");
                    return;
                }
                if(!IsGCReady())
                {
                    this.SetStatus("Waiting for GC Ready");
                    return;
                }
                if(!IsAuxReady())
                {
                    this.SetStatus("Waiting for Aux Ready");
                    return;
                }

                // This is reached only after all six checks have passed on the same tick.
                this.StopTimer();
            }
            catch(Exception e)
            {
                // An exception from any zone or readiness call is reported through SetError and
                // does not escape Tick.
                SetError(e.Message, true);
            }
        }
        #endregion Protected Methods
    }
}
