/*
 * Provides the two split choices, Split then Splitless. The static field is one shared collection
 * built at type initialization, and the method returns a new collection on each call.
 */
using System.Collections.ObjectModel;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public static class GCSplitOptionCollection
    {
        public static ObservableCollection<GCSplitDropDownOption> GCSplitOptions = GetGCSplitOptions();

        public static ObservableCollection<GCSplitDropDownOption> GetGCSplitOptions()
        {
            return
                new ObservableCollection<GCSplitDropDownOption>
                {
                    new GCSplitDropDownOption(GCSplitOption.Split),
                    new GCSplitDropDownOption(GCSplitOption.Splitless)
                };
        }
    }
}
