/*
 * Pairs a run's Header with one MethodParameter and the value it had for that run, so one run
 * holds many rows.
 */
namespace Belrador.Common.Data.E7200
{
    public partial class Method
    {
        public long HeaderId { get; set; }
        public long MethodId { get; set; }
        public long MethodParameterId { get; set; }
        public string Value { get; set; }
    
        public virtual Header Header { get; set; }
        public virtual MethodParameter MethodParameter { get; set; }
    }
}
