/*
 * Pub-sub event whose payload carries a robot error message string under the name "RobotError",
 * with an optional sender that defaults to null.
 */
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Instruments.AutoSamplers.E7650.Events
{
    public class RobotErrorEvent : PubSubEvent<RobotErrorEventArgs>
    {
    }
    public class RobotErrorEventArgs : GenericChangedEventArgs<string>
    {
        public RobotErrorEventArgs() : base() { }
        public RobotErrorEventArgs(string value, object sender = null)
            : base(value, "RobotError", sender) { }
    }
}
