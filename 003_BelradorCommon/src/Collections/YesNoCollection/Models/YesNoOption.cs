using Belrador.Common.Collections.OptionModels;
using Belrador.Common.Collections.YesNoCollection.Enum;

namespace Belrador.Common.Collections.YesNoCollection.Models
{
    /// <summary>
    /// Yes/No Option Object to create the Yes/No Menu.
    /// </summary>
    public class YesNoOption : OptionModelBase<YesNoTypes>
    {
        /// <summary>
        /// The parameterless constructor gives an empty name and a default value.
        /// </summary>
        public YesNoOption() { }

        public YesNoOption(string displayName, YesNoTypes yesNoValue) : base(displayName, yesNoValue) { }
    }
}
