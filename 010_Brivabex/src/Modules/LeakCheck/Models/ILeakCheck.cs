/*
 * Holds the leak-check settings, all readable and writable: a whole number of flush cycles and
 * five durations for the flush and leak-check phases.
 */
namespace Brivabex.Modules.LeakCheck.Models
{
    interface ILeakCheck
    {
        int FlushCycles { get; set; }
        double FlushEvacuationDuration { get; set; }
        double FlushPressurizationDuration { get; set; }
        double LeakCheckDuration { get; set; }
        double LeakCheckEqualibrateDuration { get; set; }
        double LeakCheckEvacuateDuration { get; set; }
    }
}
