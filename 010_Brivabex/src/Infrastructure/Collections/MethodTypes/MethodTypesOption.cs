/*
 * Pairs a display name with a MethodTypes value through OptionModelBase. The copy constructor
 * builds a new option from another option's DisplayName and Value, so passing null throws.
 */
using Belrador.Common.Collections.OptionModels;

namespace Brivabex.Infrastructure.Collections.MethodTypes
{
    using Belrador.Common.Data.E7200.Enums;

    public class MethodTypesOption : OptionModelBase<MethodTypes>
    {
        #region Constructor

        public MethodTypesOption()
            : base() { }

        public MethodTypesOption
            (MethodTypesOption methodTypesOption)
            : base(methodTypesOption.DisplayName, methodTypesOption.Value)
        {
        }

        public MethodTypesOption(string displayName,
            MethodTypes value)
            : base(displayName, value) { }

        #endregion Constructor
    }
}
