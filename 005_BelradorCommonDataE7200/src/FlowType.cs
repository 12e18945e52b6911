/*
 * Lookup row whose Value names a kind of flow; the constructor starts Flows empty so rows can be
 * added without a null check.
 */
namespace Belrador.Common.Data.E7200
{
    using System.Collections.Generic;
    
    public partial class FlowType
    {
        public FlowType()
        {
            this.Flows = new HashSet<Flow>();
        }
    
        public long FlowTypeId { get; set; }
        public string Value { get; set; }
    
        public virtual ICollection<Flow> Flows { get; set; }
    }
}
