/*
 * Lists the four GC ready-wait choices in display order: NoWait, Step2, Step2NoTimeOut and Step14.
 * GCReadyWaitOptions is built once, at type initialization, and shared by all callers.
 * GetGCReadyWaitOptions builds a new collection on every call.
 */
using System.Collections.ObjectModel;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public static class GCReadyWaitOptionCollection
    {
        public static ObservableCollection<GCReadyWaitDropDownOption> GCReadyWaitOptions = GetGCReadyWaitOptions();

        public static ObservableCollection<GCReadyWaitDropDownOption> GetGCReadyWaitOptions()
        {
            return
                new ObservableCollection<GCReadyWaitDropDownOption>
                {
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.NoWait),
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.Step2),
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.Step2NoTimeOut),
                    new GCReadyWaitDropDownOption(GCReadyWaitOption.Step14),
                };
        }
    }
}
