using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using System.Linq;

namespace Brivabex.Modules.Configuration.Collections
{
    /// <summary>
    /// Extension option model, derived from ExtensionType to represent
    /// a single instance within a collection
    /// </summary>
    public class ExtensionOption : OptionModelBase<ExtensionTypes>
    {
        /// <summary>
        /// Blank Constructor: base
        /// </summary>
        public ExtensionOption() : base()
        {
        }

        /// <summary>
        /// Parameterized constructor: name, value (display name and backing field
        /// within ExtensionType enum)
        /// </summary>
        public ExtensionOption(string displayName, ExtensionTypes value) : base(displayName, value)
        {
        }
    }
}
