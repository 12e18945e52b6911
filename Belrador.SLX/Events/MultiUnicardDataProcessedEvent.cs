using System.Collections.Generic;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// A round in which every board of an instrument processed its frame, with each board's state.
    /// </summary>
    public class MultiUnicardDataProcessedEvent : PubSubEvent<MultiUnicardDataProcessedEventArgs> { }

    public class MultiUnicardDataProcessedEventArgs : MultiUnicardEventArgs<DataProcessedEventArgs>
    {
        public MultiUnicardDataProcessedEventArgs() { }

        public MultiUnicardDataProcessedEventArgs(bool value, List<DataProcessedEventArgs> unicards) : base(value, unicards) { }
    }
}
