/*
 * Declares a Prism pub-sub event with a bool change-args payload; FlowController publishes it with
 * true from Clear and ResetFlow so subscribers clear the flow-rate display.
 */
using Belrador.MVVM.Events;
using Prism.Events;

namespace Belrador.Common.Modules.FlowControl.Events
{
    public class ClearFlowRateDisplayEvent : PubSubEvent<ClearFlowRateDisplayEventArgs>
    {
        public ClearFlowRateDisplayEvent()
        {
        }
    }

    public class ClearFlowRateDisplayEventArgs : GenericChangedEventArgs<bool>
    {
        public ClearFlowRateDisplayEventArgs() { }
        public ClearFlowRateDisplayEventArgs(bool value, string propertyName = null, object sender = null) : base(value, propertyName, sender)
        {
        }
    }
}
