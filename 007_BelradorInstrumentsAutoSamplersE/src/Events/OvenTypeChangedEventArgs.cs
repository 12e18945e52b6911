/*
 * Declares the pub-sub event for oven type changes and its payload, which tags the new OvenTypes
 * value with the name "OvenType" and an optional sender that defaults to null.
 */
using Belrador.Instruments.AutoSamplers.E7650.Enums;
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.E7650.Events
{
    public class OvenTypeChangedEvent : PubSubEvent<OvenTypeChangedEventArgs>
    {
    }

    public class OvenTypeChangedEventArgs : GenericChangedEventArgs<OvenTypes>
    {
        public OvenTypeChangedEventArgs() : base() { }
        public OvenTypeChangedEventArgs(OvenTypes value, object sender = null) 
            : base(value, "OvenType", sender) { }
    }
}
