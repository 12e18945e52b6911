/*
 * Keeps the newest 255 FlowRateData records, dropping the oldest on overflow.
 */
namespace Belrador.Common.Collections
{
    public class FlowRateDataCollection : FixedConcurrentQueue<FlowRateData>
    {
        public FlowRateDataCollection() : base(255)
        {
        }
    }
}
