namespace Belrador.SL2.Models
{
    using Belrador.SL2.Models.Base;
    using Belrador.SLX;
    using Belrador.MVVM.Events;
    using Belrador.Logging;
    using Belrador.SLX.Events;
    using Prism.Events;
    /// <summary>
    /// Write only value for the physical gc contact closure outputs
    /// Applies only when gc closures are present
    /// </summary>
    internal class GCOut : UnicardComponent<GCOutEvent,GCOutEventArgs,bool>
    {
        /// <summary>
        /// Adds nothing to its base type. The value is a bool, and publishing is handled by
        /// UnicardComponent with the GCOut event types.
        /// </summary>
        public GCOut(IEventAggregator eventAggregator,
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
