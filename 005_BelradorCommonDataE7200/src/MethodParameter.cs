/*
 * Lookup row naming a method parameter; its Value is capped at 50 characters by the context, and
 * Methods starts empty.
 */
namespace Belrador.Common.Data.E7200
{
    using System.Collections.Generic;
    
    public partial class MethodParameter
    {
        public MethodParameter()
        {
            this.Methods = new HashSet<Method>();
        }
    
        public long MethodParameterId { get; set; }
        public string Value { get; set; }
    
        public virtual ICollection<Method> Methods { get; set; }
    }
}
