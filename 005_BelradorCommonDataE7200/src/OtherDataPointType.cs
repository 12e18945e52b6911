/*
 * Lookup row naming a kind of extra data point; the constructor starts OtherDataPoints empty so
 * rows can be added at once.
 */
namespace Belrador.Common.Data.E7200
{
    using System.Collections.Generic;
    
    public partial class OtherDataPointType
    {
        public OtherDataPointType()
        {
            this.OtherDataPoints = new HashSet<OtherDataPoint>();
        }
    
        public long OtherDataPointTypeId { get; set; }
        public string Value { get; set; }
    
        public virtual ICollection<OtherDataPoint> OtherDataPoints { get; set; }
    }
}
