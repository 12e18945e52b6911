/*
 * Declares three Prism pub-sub events, for configuration view-model changes, temperature
 * view-model changes and valve calibration changes, each carrying a value, a property name and a
 * sender passed through to the generic base args.
 */
using System;
using System.Runtime.CompilerServices;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Brivabex.Infrastructure.Events
{
    // Notification Delegate,   publish notification to channel
    public class ConfigViewModelChangedEvent : PubSubEvent<ConfigViewModelChangedEventArgs>
    {
    }

    /// <summary>
    /// The value is typed object, so subscribers must cast it to whatever type the publisher sent.
    /// </summary>
    public class ConfigViewModelChangedEventArgs : GenericChangedEventArgs<object>
    {
        public ConfigViewModelChangedEventArgs() { }
        /// <summary>
        /// When propertyName is omitted the compiler supplies the calling member's name, so
        /// publishing from a property setter names that property; sender stays null unless given.
        /// </summary>
        public ConfigViewModelChangedEventArgs(Object value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }

    }
    
    public class TemperaturesViewModelChangedEvent : PubSubEvent<TemperaturesViewModelChangedEventArgs>
    {
    }

    public class TemperaturesViewModelChangedEventArgs : GenericChangedEventArgs<object>
    {
        public TemperaturesViewModelChangedEventArgs() { }
        public TemperaturesViewModelChangedEventArgs(Object value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }

    }
    
    public class ValvesCalibrationChangedEvent : PubSubEvent<ValvesCalibrationChangedEventArgs>
    {
    }

    public class ValvesCalibrationChangedEventArgs : GenericChangedEventArgs<object>
    {
        public ValvesCalibrationChangedEventArgs() { }
        public ValvesCalibrationChangedEventArgs(Object value, [CallerMemberName] string propertyName = null, Object sender = null)
            : base(value, propertyName, sender) { }
    }

}
