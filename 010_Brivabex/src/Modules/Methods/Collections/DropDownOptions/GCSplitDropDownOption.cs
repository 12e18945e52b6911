/*
 * Wraps a GCSplitOption value with its display name from GetDisplayName so drop-down lists can
 * show it.
 */
using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public sealed class GCSplitDropDownOption : OptionModelBase<GCSplitOption>
    {
        public GCSplitDropDownOption()
        {
        }

        public GCSplitDropDownOption(GCSplitOption value) : base(value.GetDisplayName(), value)
        {
        }
    }
}
