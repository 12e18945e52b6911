/*
 * Builds the 7200 controller on the base controller: it creates sub-models for GC ready, LEDs,
 * pressure and voltage sensors, temperature zones and valves, plus a rotary valve controller, all
 * given this instance, then asks zones and valves to turn off and starts. Each Communicate call
 * runs the base work and then the temperature safety check. Refresh runs the base refresh and then
 * five sub-models; LEDs and Valves are not refreshed here. Disposal releases the rotary valve
 * controller once before the base disposes.
 */
using System;
using Brivabex.ViewModels;
using Belrador.Logging;
using Belrador.IMS;
using Belrador.IMS.Enums;
using Belrador.SL2;
using Prism.Events;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;

namespace Brivabex.Models.Instruments.E7200.Multi
{
    internal class Instrument7200 : E7200Controller, Belrador.MVVM.Models.IRefreshable
    {
        #region Fields

        private readonly bool _IsTestMode;
        private bool _Disposed;

        #endregion

        #region Constructor

        public Instrument7200(IEventAggregator eventAggregator, Byte com4, Byte com5, Byte com6, Byte xAxisComport, Modules.Configuration.ViewModels.ConfigurationSub configuration, bool isTestMode)
            : base(eventAggregator, configuration, com4, com5, com6, xAxisComport)
        {
            _IsTestMode = isTestMode;

            GCReady = new Infrastructure.Models.GCReady(this);
            LEDs = new Infrastructure.Models.LEDs(this);
            PressureSensors = new Infrastructure.Models.PressureSensors(this);
            TemperatureZones = new Infrastructure.Models.TemperatureZones(this);
            Valves = new Infrastructure.Models.Valves(this);
            VoltageSensors = new Infrastructure.Models.VoltageSensors(this);
            // The rotary valve controller receives the IMS controller from the base along with the
            // test-mode flag.
            RotaryValveController = new RVController(eventAggregator, this, IMSController, isTestMode);

            // Done before Start, so these turn-off calls happen before the controller starts
            // running.
            TemperatureZones.TurnOffAllZones();
            Valves.TurnOffAllValves();

            // Start comes last: Communicate and Refresh dereference these sub-models, so they must
            // be assigned first.
            Start();
        }
        #endregion

        #region Protected Methods
        protected override void Communicate()
        {
            base.Communicate();

            // Runs after base.Communicate on every call, so the safety check follows each
            // communication pass.
            TemperatureZones.Safety();
        }

        #endregion

        #region Properties

        public RVController RotaryValveController { get; private set; }

        public Infrastructure.Models.GCReady GCReady { get; private set; }
        public Infrastructure.Models.LEDs LEDs { get; private set; }
        public Infrastructure.Models.PressureSensors PressureSensors { get; private set; }
        public Infrastructure.Models.TemperatureZones TemperatureZones { get; private set; }
        public Infrastructure.Models.Valves Valves { get; private set; }
        public Infrastructure.Models.VoltageSensors VoltageSensors { get; private set; }

        #endregion

        #region Internal Methods
        /// <summary>
        /// Internal wrappers that let code in this assembly reach the base InternalWriteCommand,
        /// with either a string or a command as the value.
        /// </summary>
        internal void WriteCommand(IMSCommands command, string value)
        {
            InternalWriteCommand(command, value);
        }
        internal void WriteCommand(IMSCommands command, IMSCommands value)
        {
            InternalWriteCommand(command, value);
        }
        #endregion

        #region Public Methods

        public override void Refresh()
        {
            base.Refresh();

            GCReady.Refresh();
            TemperatureZones.Refresh();
            PressureSensors.Refresh();
            VoltageSensors.Refresh();
            RotaryValveController.Refresh();
        }


        #endregion

        #region IDisposable Methods

        /// <summary>
        /// _Disposed makes a second call skip the rotary controller, while base.Dispose still runs
        /// on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    RotaryValveController.Dispose();
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
