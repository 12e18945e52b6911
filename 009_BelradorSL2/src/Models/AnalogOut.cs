namespace Belrador.SL2.Models
{
    using Belrador.SL2.Interfaces;
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    using System.Diagnostics;
    using Belrador.Common.Functions.Converters;
    /// <summary>
    /// Write only value for the analog outputs
    /// </summary>
    [DebuggerStepThrough]
    internal class AnalogOut : UnicardComponent<AnalogOutEvent,AnalogOutEventArgs,byte>,IComponentSetValue<bool>, IComponentValue<bool>
    {
        /// <summary>
        /// Stores its value as a byte but also exposes it as a bool through the explicit
        /// interfaces. Passing virtualComponent marks it as a virtual component.
        /// </summary>
        public AnalogOut(IEventAggregator eventAggregator,
                            byte boardNumber,
                            string key,
                            string name, 
                            bool virtualComponent = false)
            : base(eventAggregator,
                        boardNumber,
                        key,
                        name)
        {
            SetIsVirtualComponent(virtualComponent);
        }

        /// <summary>
        /// Sets converts bool value to byte and publishes event
        /// We want to jump right to device here because that's what the user wants  This is not concerned with Setpoints
        /// </summary>
        /// <param name="value">bool</param>
        /// <returns></returns>
        bool IComponentSetValue<bool>.SetValue(bool value)
        {
            // The bool is converted to a byte and stored through the ordinary byte SetValue, so
            // the base type's usual change handling still applies.
            var result = SetValue(value.BoolToByte());
            // SolenoidEvent goes out only when the value was accepted. Unlike Heater, it does not
            // check CanPublishEvents first.
            if (result)
                if(EventAggregator is IEventAggregator x)
                    x.GetEvent<SolenoidEvent>()
                     .Publish(new SolenoidEventArgs(Value.ByteToBool(),
                                                                            BoardNumber,
                                                                            Name,
                                                                            Key));
            return result;
        }
        /// <summary>
        /// The bool view is always derived from the stored byte, so both views stay consistent.
        /// </summary>
        bool IComponentValue<bool>.Value => Value.ByteToBool();
    }
}
