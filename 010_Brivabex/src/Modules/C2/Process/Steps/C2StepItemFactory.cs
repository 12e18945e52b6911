/*
 * Builds the step lists used as process status for the C2 run. Create returns the real sequence:
 * 22 top-level steps with ids "0" to "21". Three of these (12, 15 and 16) carry sub-steps
 * separated by one shared divider item. CreateLongStepListForTesting returns a longer flat list
 * with no sub-steps, made by running a similar sequence twice with counter-generated ids. Each
 * call builds and returns a new collection.
 */
using Belrador.Common.Modules.StepStatus.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brivabex.Modules.C2.Process.Steps
{
    static class C2StepItemFactory
    {
        public static IEnumerable<StepItem> Create()
        {
            // One divider instance is added five times across three parents: twice under M1, twice
            // under C2 and once under M2. Any state set on it is therefore shared by every
            // position it appears in.
            StepItem steppie = new StepItem("Sep1", "/", 0);
            StepItem m1 = new StepItem("12", "M1-", 0);

            // Parent labels end in a dash. The first sub-step label of each group begins with a
            // space, while the later sub-step labels do not.
            StepItem m1subPreflush = new StepItem("12A", " Preflush", 0);
            StepItem m1subCoolpurge = new StepItem("12B", "Cool Purge", 0);
            StepItem m1subPreheat = new StepItem("12C", "Preheat", 0);

            // The order of the AddSubStepItem calls sets the sub-step order. Each real sub-step
            // except the last is followed by the divider, giving Preflush / Cool Purge / Preheat.
            m1.AddSubStepItem(m1subPreflush);
            m1.AddSubStepItem(steppie);
            m1.AddSubStepItem(m1subCoolpurge);
            m1.AddSubStepItem(steppie);
            m1.AddSubStepItem(m1subPreheat);

            // C2 follows the same pattern as M1: three sub-steps with ids "15A" to "15C" and two
            // dividers between them.
            StepItem c2 = new StepItem("15", "C2-", 0);
            StepItem swPreheat = new StepItem("15A", " Preheat", 0);
            StepItem swTransfer = new StepItem("15B", "Transfer", 0);
            StepItem swSeparation = new StepItem("15C", "Separation", 0);

            c2.AddSubStepItem(swPreheat);
            c2.AddSubStepItem(steppie);
            c2.AddSubStepItem(swTransfer);
            c2.AddSubStepItem(steppie);
            c2.AddSubStepItem(swSeparation);


            // M2 has only two sub-steps, so it gets a single divider.
            StepItem m2 = new StepItem("16", "M2-", 0);
            StepItem m2subPreheat = new StepItem("16A", " Preheat", 0);
            StepItem m2subHold = new StepItem("16B", "Hold", 0);

            m2.AddSubStepItem(m2subPreheat);
            m2.AddSubStepItem(steppie);
            m2.AddSubStepItem(m2subHold);


            // The composite items sit in the id slots they were built with: M1 fills "12" between
            // "11" and "13", and C2 and M2 fill "15" and "16" after "14". The top-level ids
            // therefore run from 0 to 21 without gaps.
            ObservableCollection<StepItem> stepItemList = new ObservableCollection<StepItem>() { new StepItem("0", "Idle", 0),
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
                                                                             new StepItem("11", "Flush with Helium", 0),
                                                                             m1,
                                                                             new StepItem("13", "M1 -> M2 Transfer", 0),
                                                                             new StepItem("14", "GC Ready", 0),
                                                                             c2,
                                                                             m2,
                                                                             new StepItem("17", "Injection", 0),
                                                                             new StepItem("18", "Sample Flush", 0),
                                                                             new StepItem("19", "M2 Pre Bake", 0),
                                                                             new StepItem("20", "M1 M2 Bake", 0),
                                                                             new StepItem("21", "Post Injection Delay", 0)};

            return stepItemList;
        }

        /// <summary>
        /// Produces 44 flat items with ids "0" to "43". The counter starts at 0 and
        /// post-increments, so each item takes the current value and the next item gets one more.
        /// These ids do not line up with Create: for example, "Cool Purge" gets "15" here, while
        /// "15" is the C2 group there.
        /// </summary>
        public static IEnumerable<StepItem> CreateLongStepListForTesting()
        {
            Int32 i = 0;
            ObservableCollection<StepItem> list = new ObservableCollection<StepItem>();

            list.Add(new StepItem((i++).ToString(), "Idle", 0));
            list.Add(new StepItem((i++).ToString(), "Zone Equilibration", 0));
            list.Add(new StepItem((i++).ToString(), "Wait GC Ready", 0));
            list.Add(new StepItem((i++).ToString(), "Cool Traps", 0));
            list.Add(new StepItem((i++).ToString(), "Select Int. Std. Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Int. Std.", 0));
            list.Add(new StepItem((i++).ToString(), "Select Cal. Std. Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Cal. Std.", 0));
            list.Add(new StepItem((i++).ToString(), "Select Sample Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Sample", 0));
            list.Add(new StepItem((i++).ToString(), "Select Flush Position", 0));
            list.Add(new StepItem((i++).ToString(), "Flush with Helium", 0));
            // The three M1 sub-steps appear here as one flat label instead of a group with
            // dividers.
            list.Add(new StepItem((i++).ToString(), "Preflush M1/Cool Purge/Preheat M1", 0));
            list.Add(new StepItem((i++).ToString(), "M1 -> M2 Transfer", 0));
            list.Add(new StepItem((i++).ToString(), "GC Ready", 0));

            list.Add(new StepItem((i++).ToString(), "Cool Purge", 0));
            list.Add(new StepItem((i++).ToString(), "Preheat M2", 0));
            list.Add(new StepItem((i++).ToString(), "M2 Hold", 0));

            list.Add(new StepItem((i++).ToString(), "Injection", 0));
            list.Add(new StepItem((i++).ToString(), "Sample Flush", 0));
            list.Add(new StepItem((i++).ToString(), "M1 M2 Bake", 0));
            list.Add(new StepItem((i++).ToString(), "Post Injection Delay", 0));

            // The second pass repeats the same 22 labels, so Idle appears again with id "22" and
            // the last item, Post Injection Delay, gets "43".
            list.Add(new StepItem((i++).ToString(), "Idle", 0));
            list.Add(new StepItem((i++).ToString(), "Zone Equilibration", 0));
            list.Add(new StepItem((i++).ToString(), "Wait GC Ready", 0));
            list.Add(new StepItem((i++).ToString(), "Cool Traps", 0));
            list.Add(new StepItem((i++).ToString(), "Select Int. Std. Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Int. Std.", 0));
            list.Add(new StepItem((i++).ToString(), "Select Cal. Std. Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Cal. Std.", 0));
            list.Add(new StepItem((i++).ToString(), "Select Sample Position", 0));
            list.Add(new StepItem((i++).ToString(), "Preconcentrate Sample", 0));
            list.Add(new StepItem((i++).ToString(), "Select Flush Position", 0));
            list.Add(new StepItem((i++).ToString(), "Flush with Helium", 0));
            list.Add(new StepItem((i++).ToString(), "Preflush M1/Cool Purge/Preheat M1", 0));
            list.Add(new StepItem((i++).ToString(), "M1 -> M2 Transfer", 0));
            list.Add(new StepItem((i++).ToString(), "GC Ready", 0));

            list.Add(new StepItem((i++).ToString(), "Cool Purge", 0));
            list.Add(new StepItem((i++).ToString(), "Preheat M2", 0));
            list.Add(new StepItem((i++).ToString(), "M2 Hold", 0));
            list.Add(new StepItem((i++).ToString(), "Injection", 0));
            list.Add(new StepItem((i++).ToString(), "Sample Flush", 0));
            list.Add(new StepItem((i++).ToString(), "M1 M2 Bake", 0));
            list.Add(new StepItem((i++).ToString(), "Post Injection Delay", 0));


            return list;

        }
    }
}
