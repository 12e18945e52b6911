/*
 * Offers the GC ready-wait choices without Step2NoTimeOut, leaving NoWait, Step2 and Step14. The
 * static field holds one shared collection created at type initialization, while
 * GetGCReadyWaitOptionsFiltered returns a separate new collection each time.
 */
using System.Collections.ObjectModel;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public static class GCReadyWaitOptionCollectionFiltered
    {
        public static ObservableCollection<GCReadyWaitDropDownOption> GCReadyWaitOptionsFiltered = GetGCReadyWaitOptionsFiltered();

        public static ObservableCollection<GCReadyWaitDropDownOption> GetGCReadyWaitOptionsFiltered()
        {
            return
                new ObservableCollection<GCReadyWaitDropDownOption>
                {
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.NoWait),
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.Step2),
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.Step14)
                };
        }
    }
}
