/*
 * Lists the pulse evacuation modes Off, Mode1 and Mode2 in that order. The static field is filled
 * once at type initialization and shared, so changes to it are seen by every user.
 * GetPulseEvacModeOptions returns a new collection on each call.
 */
using System.Collections.ObjectModel;
using Brivabex.Infrastructure.Enums;

namespace Brivabex.Modules.Methods.Collections.DropDownOptions
{
    public static class PulseEvacModeOptionCollection
    {
        public static ObservableCollection<PulseEvacModeOption> PulseEvacModeOptions = GetPulseEvacModeOptions();

        public static ObservableCollection<PulseEvacModeOption> GetPulseEvacModeOptions()
        {
            return
                new ObservableCollection<PulseEvacModeOption>
                {
                    new PulseEvacModeOption(PulseEvacMode.Off),
                    new PulseEvacModeOption(PulseEvacMode.Mode1),
                    new PulseEvacModeOption(PulseEvacMode.Mode2),
                };
        }
    }
}
