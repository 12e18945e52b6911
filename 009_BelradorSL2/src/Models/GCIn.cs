namespace Belrador.SL2.Models
{
    using Belrador.SL2.Models.Base;
    using Belrador.SLX.Events;   
    using Prism;
    using Prism.Events;

    /// <summary>
    /// Read only value for the physical gc contact closure inputs
    /// Applies only when gc closures are present
    /// </summary>
    internal class GCIn : UnicardComponent<GCInEvent,GCInEventArgs,bool>
    {
        /// <summary>
        /// Adds nothing to its base type. The bool value and the GCIn event types come entirely
        /// from UnicardComponent.
        /// </summary>
        public GCIn(IEventAggregator eventAggregator,
                            byte boardNumber,
                            string key,
                            string name)
            : base(eventAggregator,
                        boardNumber,
                        key,
                        name)
        {
        }
    }
}
