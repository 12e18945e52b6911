/*
 * Base for flow-rate steps that picks the reservoir volume for its FlowController and drives the
 * reservoir and pump isolation valves. Each valve helper chooses between the CTS valve set and the
 * standard one from the configured E7200 model, so subclasses can start, stop and evacuate without
 * checking the model themselves.
 */
using Belrador.Common.Extensions;
using Belrador.Common.Modules.FlowControl;

using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Models.Core.Base;
using Brivabex.Modules.FlowRate.Process.Parameters;

namespace Brivabex.Modules.FlowRate.Process.Steps.Base
{
    internal abstract class FlowRateStepBase : StepBase<ProcessParameters>
    {
        #region Constructor
        internal FlowRateStepBase(CoreBase core,
                                  ProcessParameters parameters,
                                  string currentEvent)
            : base(core,
                   parameters,
                   currentEvent)
        {
            // Only a model for which Is7200CtsC2 holds uses the configured ReservoirVolumeType;
            // all other models use the FourL volume whatever is configured.
            if (Parameters.Configuration.E7200Value.Is7200CtsC2())
                FlowController = new FlowController(EventAggregator, Parameters.Configuration.ReservoirVolumeType.GetTrueVolumeML());
            else
                FlowController = new FlowController(EventAggregator, Belrador.Common.Enums.VolumeTypes.FourL.GetTrueVolumeML());
        }
        #endregion

        #region Properties
        protected FlowController FlowController { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true and turns evacuation on while reservoir pressure is above ReservoirCutoff.
        /// At or below the cut-off it returns false without turning evacuation off, so ending the
        /// evacuation is left to a SetEvacReservoir(false) call.
        /// </summary>
        protected bool IsEvacuatingReservoir()
        {
            if (PressureSensors.Reservoir.Value > Configuration.ReservoirCutoff)
            {
                SetStatus("Evacuating Reservoir");
                SetEvacReservoir(true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the reservoir isolation valve to true and the pump isolation valve to false;
        /// StopFlow below sets both to false.
        /// </summary>
        protected void StartFlow()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsResIsoValve = true;
                Valves.CtsPumpIsoValve = false;
            }
            else
            {
                Valves.ResIsoValve = true;
                Valves.PumpIsoValve = false;
            }
        }

        protected void StopFlow()
        {
            if (Configuration.E7200Value.UsesCtsValves())
            {
                Valves.CtsResIsoValve = false;
                Valves.CtsPumpIsoValve = false;
            }
            else
            {
                Valves.ResIsoValve = false;
                Valves.PumpIsoValve = false;
            }
        }

        protected void SetEvacReservoir(bool value)
        {
            if (Configuration.E7200Value.UsesCtsValves())
                Valves.CtsEvacReservoir = value;
            else
                Valves.EvacReservoir = value;
        }
        #endregion
    }
}
