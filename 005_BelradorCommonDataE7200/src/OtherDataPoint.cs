/*
 * Free-form value recorded for a run, typed by an OtherDataPointType row and stored as text
 * whatever its kind.
 */
namespace Belrador.Common.Data.E7200
{
    public partial class OtherDataPoint
    {
        public long HeaderId { get; set; }
        public long OtherDataPointId { get; set; }
        public long OtherDataPointTypeId { get; set; }
        public string Value { get; set; }
    
        public virtual Header Header { get; set; }
        public virtual OtherDataPointType OtherDataPointType { get; set; }
    }
}
