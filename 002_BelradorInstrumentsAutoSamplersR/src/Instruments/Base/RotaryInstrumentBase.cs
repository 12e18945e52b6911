/*
 * Base class for rotary autosampler instruments built on a Unicard controller. The constructor
 * passes the event aggregator, board number and Unicard port from the parameters object to
 * UnicardController, and keeps the rotary type, log directory and position view model. It then
 * sets inverted solenoids and a normally closed GC-ready contact, creates the temperature zones
 * and lets the subclass configure them. Refresh adds the zone refresh to the base refresh. The
 * generic subclass only adds a typed view of the map.
 */
using Belrador.Common.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Enums;
using Belrador.Instruments.AutoSamplers.Rotary.Events;
using Belrador.Instruments.AutoSamplers.Rotary.Interfaces;
using Belrador.Instruments.AutoSamplers.Rotary.Models;
using Belrador.Instruments.AutoSamplers.Rotary.ViewModels.Position.Base;
using Belrador.SL2.Controllers;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.Rotary.Instruments.Base
{
    public abstract class RotaryInstrumentBase : UnicardController<RotaryMapBase>
    {
        /// <summary>
        /// LogDirectory is assigned before ConfigureTemperatureZones is called, so an override may
        /// read it, but the override runs before any derived constructor body has started.
        /// </summary>
        internal RotaryInstrumentBase(RotaryInstrumentParametersBase parameters, RotaryMapBase map, bool isTestMode) : base(parameters.EventAggregator, map, parameters.BoardNumber, parameters.UnicardComport)
        {
            RotaryType = parameters.RotaryType;
            LogDirectory = parameters.LogDirectory;
            IsTestMode = isTestMode;
            SetIsSolenoidsInversed(true);
            SetGCReadyContactType(ContactType.NormallyClosed);
            PositionViewModel = parameters.PositionViewModel;
            TemperatureZones = new Models.TemperatureZones(this);
            ConfigureTemperatureZones();
        }

        protected bool IsTestMode { get; }

        /// <summary>
        /// Position and Voltage both read 0 unless a subclass overrides them.
        /// </summary>
        public virtual double Position { get { return 0; } }

        public PositionViewModelBase PositionViewModel { get; private set; }

        public RotaryInletTypes RotaryType { get; }

        public Models.TemperatureZones TemperatureZones { get; private set; }

        public virtual double Voltage { get { return 0; } }

        protected string LogDirectory { get; }

        public abstract bool GotoPosition(E7016Positions position);

        public override void Refresh()
        {
            base.Refresh();
            TemperatureZones.Refresh();
        }

        /// <summary>
        /// In test mode this reports true without asking the controller; otherwise it returns the
        /// UnicardController value.
        /// </summary>
        public bool IsCommunicating
        {
            get
            {
                if (IsTestMode) return true; else
                    return base.IsCommunicating;
            }
        }

        protected abstract void ConfigureTemperatureZones();
    }
    public abstract class RotaryInstrumentBase<TMap> : RotaryInstrumentBase where TMap : RotaryMapBase
    {
        public RotaryInstrumentBase(RotaryInstrumentParametersBase parameters, TMap map, bool isTestMode) : base(parameters, map, isTestMode)
        {
        }
        /// <summary>
        /// The constructor accepts only a TMap and passes it to the base, so this cast reads that
        /// map back with its concrete type.
        /// </summary>
        public TMap Map { get { return (TMap)base.Map; } }
    }
}
