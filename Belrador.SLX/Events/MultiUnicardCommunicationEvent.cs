using System.Collections.Generic;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether all of an instrument's boards communicate, with each board's state.
    /// </summary>
    public class MultiUnicardCommunicationEvent : PubSubEvent<MultiUnicardCommunicationEventArgs> { }

    public class MultiUnicardCommunicationEventArgs : MultiUnicardEventArgs<UnicardCommunicationEventArgs>
    {
        public MultiUnicardCommunicationEventArgs() { }

        public MultiUnicardCommunicationEventArgs(bool value, List<UnicardCommunicationEventArgs> unicards) : base(value, unicards) { }
    }
}
