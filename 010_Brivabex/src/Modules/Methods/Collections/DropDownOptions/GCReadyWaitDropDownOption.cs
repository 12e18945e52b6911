/*
 * Pairs a GCReadyWaitOption value with its display name from GetDisplayName for drop-down lists.
 * The parameterless constructor leaves the base defaults.
 */
using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public sealed class GCReadyWaitDropDownOption : OptionModelBase<GCReadyWaitOption>
    {
        public GCReadyWaitDropDownOption()
        {
        }

        public GCReadyWaitDropDownOption(GCReadyWaitOption value) : base(value.GetDisplayName(), value)
        {
        }
    }
}
