/*
 * Declares the Prism event that carries flow snapshots. FlowController packs its current state
 * into a FlowData, wraps it in FlowChanged and publishes it on FlowEvent, and
 * FlowRateViewModelBase copies the fields into its bindable properties.
 */
using Prism.Events;
using System;

namespace Belrador.Common.Modules.FlowControl.Events
{
    public class FlowEvent : PubSubEvent<FlowChanged> { }

    public class FlowChanged : EventArgs
    {
        #region Constructors

        public FlowChanged()
        {
        }

        public FlowChanged(FlowData data)
        {
            Data = data;
        }

        #endregion Constructors

        #region Properties

        public FlowData Data { get; private set; }
        #endregion
    }

    public class FlowData
    {
        #region Constructors

        /// <summary>
        /// The controller passes its TotalVolume as volume, and as dac either StartingDAC in static
        /// mode or its calculated value; the private setters keep a snapshot fixed after
        /// construction.
        /// </summary>
        public FlowData(bool isFlowing, byte dac, double flowRate, double flowRateSetpoint, double volume, double volumeSetpoint)
        {
            IsFlowing = isFlowing;
            DAC = dac;
            FlowRate = flowRate;
            FlowRateSetpoint = flowRateSetpoint;
            Volume = volume;
            VolumeSetpoint = volumeSetpoint;
        }

        #endregion Constructors

        #region Properties

        public byte DAC { get; private set; }
        public double FlowRate { get; private set; }
        public double FlowRateSetpoint { get; private set; }
        public double Volume {get; private set;}
        public double VolumeSetpoint { get; private set; }

        public bool IsFlowing { get; private set; }
        
        #endregion
    }

}
