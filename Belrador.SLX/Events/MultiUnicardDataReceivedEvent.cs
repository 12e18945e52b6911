using System.Collections.Generic;
using Belrador.SLX.Events.Base;
using Prism.Events;

namespace Belrador.SLX.Events
{
    /// <summary>
    /// Whether all of an instrument's boards received their frames in this round, with each board's state.
    /// </summary>
    public class MultiUnicardDataReceivedEvent : PubSubEvent<MultiUnicardDataReceivedEventArgs> { }

    public class MultiUnicardDataReceivedEventArgs : MultiUnicardEventArgs<DataReceivedEventArgs>
    {
        public MultiUnicardDataReceivedEventArgs() { }

        public MultiUnicardDataReceivedEventArgs(bool value, List<DataReceivedEventArgs> unicards) : base(value, unicards) { }
    }
}
