/*
 * Gives core process classes a timer-driven base bound to one Instrument. The constructors take
 * the instrument, event aggregator and test-mode flag, and reset the rotary valve controller. The
 * properties forward to the instrument's sub-models. Subclasses override the timer behaviour and
 * call SendLinkActive to keep the connected hardware links alive.
 */
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Timers;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.SL2.Interfaces;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Instruments;
using Prism.Events;
using Brivabex.Infrastructure.Enums;
using System;

namespace Brivabex.Models.Core.Base
{
    using Belrador.Common.Modules.Timers;
    using Belrador.Instruments.AutoSamplers.Rotary;
    using Belrador.SL2.Interfaces;
    using Brivabex.Infrastructure.Models;
    using Brivabex.Models.Instruments;
    using Prism.Events;


    internal abstract class CoreBase : TimerBase
    { 
        #region Constructors

        /// <summary>
        /// Builds the base with a process status publisher named Core/Default and passes 500 to
        /// TimerBase. A null instrument is rejected before any other step, so the other members can
        /// dereference Instrument directly.
        /// </summary>
        internal CoreBase(IEventAggregator eventAggregator, Instrument instrument, bool isTestMode)
            : base(new Belrador.Common.Modules.ApplicationStatus.Publishers.ProcessStatusPublisher(eventAggregator, "Core", "Default"), 500)
        {
            this.Instrument = instrument ?? throw new ArgumentNullException($"Class: CoreBase, Parameter: instrument");
            this.EventAggregator = eventAggregator;
            this.Instrument.Instrument7200.RotaryValveController.Reset();
            this.IsTestMode = isTestMode;
        }
         

        /// <summary>
        /// Creates a core that shares an existing core's instrument, aggregator and test-mode flag
        /// but reports through its own status publisher. The rotary valve controller is reset again
        /// on each construction.
        /// </summary>
        internal CoreBase(CoreBase core, IProcessStatusPublisher processStatusPublisher)
            : base(processStatusPublisher, 500)
        {
            this.Instrument = core.Instrument;
            this.EventAggregator = core.EventAggregator;
            this.Instrument.Instrument7200.RotaryValveController.Reset();
            this.IsTestMode = core.IsTestMode;
        }

        #endregion

        #region Properties
        public bool IsTestMode { get; }

        protected IEventAggregator EventAggregator { get; }
        protected Instrument Instrument { get; }
        protected RotaryAutoSamplers RotaryAutoSamplers => this.Instrument?.RotaryAutoSamplers;

        protected internal Infrastructure.Models.Communication Communication => this.Instrument.Communication;
         public ISafetyTrips SafetyTrips => this.Instrument.SafetyTrips;
        public bool IsAnySafetyTripped => this.Instrument.SafetyTrips.IsAnySafetyTripped;
        protected GCReady GCReady => this.Instrument.GCReady;
        protected LEDs LEDs => this.Instrument.LEDs;
        protected PressureSensors PressureSensors => this.Instrument.PressureSensors;
        protected Valves Valves => this.Instrument.Valves;
        protected VoltageSensors VoltageSensors => this.Instrument.VoltageSensors;
        #endregion

        #region Methods

        protected internal void SaveCalibrationData()
        {
            this.Instrument.SaveCalibrationData();
        }

        /// <summary>
        /// In test mode the request is dropped, so no steps are sent to the rotary valve
        /// controller.
        /// </summary>
        protected void MoveValve(RotaryValveTypes valve, int steps)
        {
            if (this.IsTestMode == true) return;

            this.Instrument.Instrument7200.RotaryValveController.MoveValve(valve, steps);
        }

        /// <summary>
        /// Each call re-applies the current Elapsed value through SetElapsed, then asks the
        /// instrument to send link-active to its devices. The 7650 mixing oven is agitated only
        /// while the 7650 is both communicating and mixing.
        /// </summary>
        protected virtual void SendLinkActive()
        {
            this.SetElapsed(this.Elapsed);
            this.Instrument.SendLinkActive();

            if (this.Instrument.Instrument7650.IsCommunicating)
                if (this.Instrument.Instrument7650.MixingOven.IsMixing)
                    this.Instrument.Instrument7650.MixingOven.Agitate();
        }

        #endregion
    }
}
