/*
 * Defines the common base for CTD steps and the list of step rows that CtdProcess publishes at the
 * start of each run. CtdStepBase fixes CtdParameters and CtdMethodModel as the type arguments of
 * CryogenLineStepBase, and CtdProcess casts every step callback to it. CtdStepItemFactory supplies
 * one row per numbered step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Belrador.Common.Modules.StepStatus.Models;

using Brivabex.Models.Core.Base;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Modules.Ctd.Process.Parameters;

namespace Brivabex.Modules.Ctd.Process.Steps
{
    /// <summary>
    /// Adds no members; the constructor forwards core, parameters and id unchanged.
    /// </summary>
    internal abstract class CtdStepBase : CryogenLineStepBase<CtdParameters, Method.Models.Ctd.CtdMethodModel>
    {
        #region Constructor
        internal CtdStepBase(CoreBase core, 
                             CtdParameters parameters,
                             string id) :
                             base(core,
                                  parameters,
                                  id)
        {
        }
        #endregion
    }

    internal static class CtdStepItemFactory
    {
        /// <summary>
        /// Builds a new collection on each call, with 22 rows whose ids run from "0" (Idle) to "21"
        /// (Post Injection Delay). Sub-steps 5B, 7B and 9B have no row of their own, and every row
        /// starts with 0 as its third argument.
        /// </summary>
        public static IEnumerable<StepItem> Create()
        {
            // Create dictionary of items
            ObservableCollection<StepItem> items = new ObservableCollection<StepItem>
            {
                new StepItem("0", "Idle", 0),
                new StepItem("1", "Zone Equilibration", 0),
                new StepItem("2", "Wait GC Ready", 0),
                new StepItem("3", "Cool Traps", 0),
                new StepItem("4", "Select Int. Std. Position", 0),
                new StepItem("5", "Preconcentrate Int. Std.", 0),
                new StepItem("6", "Select Cal. Std. Position", 0),
                new StepItem("7", "Preconcentrate Cal. Std.", 0),
                new StepItem("8", "Select Sample Position", 0),
                new StepItem("9", "Preconcentrate Sample", 0),
                new StepItem("10", "Select Flush Position", 0),
                new StepItem("11", "Flush with N2", 0),
                new StepItem("12", "Preheat M1", 0),
                new StepItem("13", "M1 -> M2 Transfer", 0),
                new StepItem("14", "GC Ready", 0),
                new StepItem("15", "Cool Down M3 Focuser", 0),
                new StepItem("16", "Preheat M2", 0),
                new StepItem("17", "M2 -> M3 Transfer", 0),
                new StepItem("18", "Inject Sample / Start GC", 0),
                new StepItem("19", "Preflush Next AS Position", 0),
                new StepItem("20", "System Bake", 0),
                new StepItem("21", "Post Injection Delay", 0),
            };

            return items;
        }
    }
}
