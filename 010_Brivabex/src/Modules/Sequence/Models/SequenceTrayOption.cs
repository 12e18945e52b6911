/*
 * Wraps a TrayTypes value as an option, built either with base defaults or with an empty string
 * plus the tray type.
 */
using Belrador.Common.Collections.OptionModels;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Sequence.Models
{
    public class SequenceTrayOption : OptionModelBase<TrayTypes>
    {
        public SequenceTrayOption()
        {

        }

        public SequenceTrayOption(TrayTypes trayType) : base(string.Empty, trayType)
        {
        }
    }
}
