using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using System.Linq;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// E7200 Option model, derived from E7200Types to represent
    /// a single instance within a collection
    /// </summary>
    public class E7200Option : OptionModelBase<E7200Types>
    {
        /// <summary>
        /// C-tor, base
        /// </summary>
        public E7200Option()
            : base()
        {
        }

        /// <summary>
        /// C-tor, able to identify/use E7200Types value for display name
        /// </summary>
        /// <param name="value">The E7200 type; its display name comes from the
        /// E7200TypesExtensions class(extension method)</param>
        public E7200Option(E7200Types value)
            : base(value.GetDisplayName(), value)
        {

        }
    }
}
