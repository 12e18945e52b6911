/*
 * Models a board heater whose double value drives on/off control, with child components that hold
 * its max, power and setpoint-alias values. The constructor wires property-change listeners so
 * that a change to the heater's Value raises SetpointChanged and a change to HeaterMax's Value
 * raises HeaterMaxChanged, each passing the new value. The bool interfaces map to and from that
 * double and publish a SolenoidEvent after a successful set. Dispose removes the listeners.
 */
namespace Belrador.SL2.Models
{
    using Belrador.SL2.Handlers;
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    using Prism.Mvvm;
    using System.ComponentModel;
    using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
    using Belrador.Common.Functions.Converters;

    internal sealed class Heater : UnicardComponent<HeaterEvent, HeaterEventArgs, double>,
                                                                    IHeaterConfig,
                                                                    IComponentSetValue<bool>,
                                                                    IComponentValue<bool>
    {
        private HeaterConfig _HeaterConfig;
        private bool _Disposed;

        public Heater(IEventAggregator eventAggregator, 
                            byte boardNumber, 
                            string key, 
                            string name)
            : base(eventAggregator,  
                        boardNumber, 
                        key, 
                        name)
        {
            // Default config with the controller disabled. SetHeaterConfig later swaps the whole
            // object, and C1, C2, C3 and IsControllerEnabled always read from whichever object is
            // current.
            _HeaterConfig = new HeaterConfig(false, 300, 50, 5);

            HeaterMax = new HeaterMax(eventAggregator, boardNumber, key, name);
            HeaterPower = new HeaterPower(eventAggregator, boardNumber, key, name);
            SetpointAlias = new SetpointAlias(eventAggregator, boardNumber, key, name);
            SetpointAliasEnable = new SetpointAliasEnable(eventAggregator, boardNumber, key, name);

            // Both subscriptions are undone in Dispose. Until then, the child HeaterMax holds a
            // delegate that points back to this heater.
            PropertyChanged += Setpoint_PropertyChanged;
            HeaterMax.PropertyChanged += HeaterMax_PropertyChanged;
        }

        internal event HeaterMaxChangedEventHandler HeaterMaxChanged;
        internal event HeaterSetpointChangedEventHandler SetpointChanged;

        /// <summary>
        /// No PropertyChanged is raised for C1, C2 or C3 when SetHeaterConfig replaces the config.
        /// </summary>
        public double C1 => _HeaterConfig.C1;

        public double C2 => _HeaterConfig.C2;

        public double C3 => _HeaterConfig.C3;

        public HeaterMax HeaterMax { get; }

        public HeaterPower HeaterPower { get; }

        /// <summary>
        /// Why is this on a per heater basis?
        /// AS3020's tho, are an example of why, with a mezz card cascaded board point could easily be 32
        /// </summary>
        public int HeaterPowerOffset { get; private set; }

        public bool IsControllerEnabled => _HeaterConfig.IsControllerEnabled;

        public SetpointAlias SetpointAlias { get; }

        public SetpointAliasEnable SetpointAliasEnable { get; }

        bool IComponentValue<bool>.Value => Value.DoubleToBool();


        internal IHeaterConfig HeaterConfig => _HeaterConfig;

        internal double HeaterVT1 { get; set; }

        internal double HeaterVT2 { get; set; }

        /// <summary>
        /// Keeps the heater and its four child components in step, so one call turns publishing on
        /// or off for all of them.
        /// </summary>
        public override void SetCanPublishEvents(bool value)
        {
            base.SetCanPublishEvents(value);
            HeaterMax.SetCanPublishEvents(value);
            HeaterPower.SetCanPublishEvents(value);
            SetpointAlias.SetCanPublishEvents(value);
            SetpointAliasEnable.SetCanPublishEvents(value);
        }

        /// <summary>
        /// Sets converts bool value to double and publishes event
        /// We want to jump right to device here because that's what the user wants  This is not concerned with Setpoints
        /// </summary>
        /// <param name="value">bool</param>
        /// <returns></returns>
        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            // Goes through the base double SetValue. The solenoid event is published only when
            // that returns true and publishing is enabled, and it carries Value read back after
            // the set rather than the argument.
            var result = SetValue(value.BoolToDouble());
            if (result && CanPublishEvents)
                if (EventAggregator is IEventAggregator x)
                    x.GetEvent<SolenoidEvent>()
                     .Publish(new SolenoidEventArgs(Value.DoubleToBool(),
                                                                            BoardNumber,
                                                                            Name,
                                                                            Key));
            return result;
        }
        internal void SetHeaterConfig(HeaterConfig value) => _HeaterConfig = value;

        internal void SetHeaterPowerOffset(int value) => HeaterPowerOffset = value;

        private void HeaterMax_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Value changes on HeaterMax are forwarded; other property names from the child
            // are ignored.
            if (e.PropertyName == nameof(HeaterMax.Value))
                RaiseHeaterMaxChanged(); ;
        }

        /// <summary>
        /// The null-conditional invoke means a change is simply dropped when there are no
        /// subscribers.
        /// </summary>
        private void RaiseHeaterMaxChanged() => HeaterMaxChanged?.Invoke(this, HeaterMax.Value);

        private void RaiseSetpointChanged() => SetpointChanged?.Invoke(this, Value);
        private void Setpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Value))
                RaiseSetpointChanged();
        }
        /// <summary>
        /// The _Disposed flag stops the handlers from being removed twice on repeated calls, while
        /// base.Dispose still runs every time. Handlers are removed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    PropertyChanged -= Setpoint_PropertyChanged;
                    HeaterMax.PropertyChanged -= HeaterMax_PropertyChanged;
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
    }
}
