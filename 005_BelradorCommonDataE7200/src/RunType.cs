/*
 * Lookup row naming a kind of run; Headers starts empty and collects every header of that type.
 */
namespace Belrador.Common.Data.E7200
{
    using System.Collections.Generic;
    
    public partial class RunType
    {
        public RunType()
        {
            this.Headers = new HashSet<Header>();
        }
    
        public long RunTypeId { get; set; }
        public string Value { get; set; }
    
        public virtual ICollection<Header> Headers { get; set; }
    }
}
