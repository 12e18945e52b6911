/*
 * Builds the fixed table of CTS process steps, pairing a string step id with a display name, from
 * "0" (Idle) through "21" (Post Injection Delay), with ids following list order.
 */
using Belrador.Common.Modules.StepStatus.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.Cts.Process.Steps
{
    internal static class CtsStepItemFactory
    {
        public static IEnumerable<StepItem> Create()
        {
            // Every call builds a new ObservableCollection, so callers never share or mutate one
            // another's list. It is returned as IEnumerable, so a caller needs a cast to reach its
            // change notifications.
            return new ObservableCollection<StepItem>
            {
                new StepItem("0", "Idle"),
                new StepItem("1", "Zone Equilibration"),
                new StepItem("2", "Wait GC Ready"),
                new StepItem("3", "Cool Traps"),
                new StepItem("4", "Select Int. Std. Position"),
                new StepItem("5", "Preconcentrate Int. Std."),
                new StepItem("6", "Select Cal. Std. Position"),
                new StepItem("7", "Preconcentrate Cal. Std."),
                new StepItem("8", "Select Sample Position"),
                new StepItem("9", "Preconcentrate Sample"),
                new StepItem("10", "Select Flush Position"),
                new StepItem("11", "Flush with Helium"),
                new StepItem("12", "Preflush M1/Cool Purge/Preheat M1"),
                new StepItem("13", "M1 -> M2 Transfer"),
                new StepItem("14", "GC Ready"),
                new StepItem("15", "Preheat M2"),
                new StepItem("16", "M2 Hold"),
                new StepItem("17", "Injection"),
                new StepItem("18", "Sample Flush"),
                new StepItem("19", "M2 Pre Bake"),
                new StepItem("20", "M1 M2 Bake"),
                new StepItem("21", "Post Injection Delay")
            };
        }
    }
}
