using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using System.Linq;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// Option Model representing a single instance of
    /// a selectable inlet type option
    /// </summary>
    public class InletOption : OptionModelBase<InletTypes>
    {
        /// <summary>
        /// C-tor, base
        /// </summary>
        public InletOption() : base()
        {
        }

        /// <summary>
        /// C-tor, able to identify/use InletType value for display name
        /// </summary>
        /// <param name="inletValue">The inlet type; its display name comes from the
        /// InletTypesExtensions class(extension method)</param>
        public InletOption(InletTypes inletValue) : 
            base(inletValue.GetDisplayName(), inletValue)
        {
        }
    }
}
