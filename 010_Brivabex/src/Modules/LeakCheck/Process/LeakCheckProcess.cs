/*
 * Runs a leak check or a flush over the selected leak-check items, as a chain of step objects
 * handed to PerformWork. PerformProcess reads the mode from its argument, runs optional warning
 * and setup steps, runs the per-item steps for each selected item, then runs the closing steps. It
 * always idles the instrument setpoints at the end. A shared isCancelled flag makes every step
 * after the first failure be skipped. The process also owns the LeakCheckViewModel holding the
 * items and their selection, and offers a command that selects items from the current sequence
 * table.
 */
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.Timers;
using Belrador.IMS.Enums;
using Belrador.IMS.Models;
using Belrador.Logging;
using Belrador.MVVM.Commands;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Interfaces;
using Brivabex.Models.Core;
using Brivabex.Modules.LeakCheck.Models;
using Brivabex.Modules.LeakCheck.Process.Parameters;
using Brivabex.Modules.LeakCheck.Process.Steps;
using Brivabex.Modules.LeakCheck.ViewModels;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Sequence.ViewModels;
using Brivabex.ViewModels.LeakCheck;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brivabex.Modules.LeakCheck.Process
{
    internal sealed class LeakCheckProcess : ProcessBase
    {
        #region Fields

        private readonly Core _Core;
        /// <summary>
        /// The inlet number whose selection adds the warning, robot move and robot move-back steps.
        /// </summary>
        private const int E7650_INLET = 7650;

        #endregion Fields

        #region Constructor

        internal LeakCheckProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "LeakCheckProcess")
        {
            // Must be set before InitializeLeakCheckViewModel runs, because that method reads the
            // configuration through _Core.
            _Core = core;
            InitializeLeakCheckViewModel(eventAggregator);
            SequenceTableImportCommand = new BelradorCommand(SequenceTableImportExecute);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// The same instance that LeakCheckParametersViewModel exposes, so selections made on that
        /// screen drive this process.
        /// </summary>
        public LeakCheckViewModel LeakCheckViewModel { get; private set; }

        public BelradorCommand SequenceTableImportCommand { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns true when the run was refused, failed or threw, and false when all steps
        /// succeeded. An argument that is not a LeakCheckModes ends the run at once. The finally
        /// block still runs on these early returns, so CleanUp and IdleSetpoints always happen.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            LeakCheckModes leakCheckModes = default;
            bool isCancelled = false;
            try
            {
                if (!IsValid())
                {
                    isCancelled = true;
                    return isCancelled;
                }
                switch (obj)
                {
                    case LeakCheckModes mode:
                        leakCheckModes = (LeakCheckModes)obj;
                        break;
                    default:
                        {
                            isCancelled = true;
                            return isCancelled;
                        }
                }

                // A mode that is neither leak check nor flush leaves the status unchanged and runs
                // only the 7650 warning, if one applies.
                if (leakCheckModes.IsLeakCheck()) SetStatus("Leak Checking");
                else if (leakCheckModes.IsFlush()) SetStatus("Flushing");

                var parameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                // This is a deferred LINQ query: it re-reads IsSelected each time it is
                // enumerated, here, in the item loop and again in the robot move-back check.
                var selectedItems = LeakCheckViewModel.Collection.Where(x => x.IsSelected);
                // In either mode, the warning step runs once before anything else when any
                // selected item is on inlet 7650.
                if (selectedItems.Any(x => x.IsSelected && x.Inlet == E7650_INLET))
                {
                    if (!isCancelled && !PerformWork(new S00_WarningMessage(_Core, parameters))) isCancelled = true;
                }

                if (leakCheckModes.IsLeakCheck())
                {
                    if (!isCancelled && !PerformWork(new S00_LeakCheck(_Core, parameters))) isCancelled = true;
                }

                // From here on, each PerformWork call is guarded by !isCancelled. After the first
                // failing step the loops keep iterating but start no more work.
                if (!isCancelled)
                {
                    foreach (LeakCheckItem leakCheckItem in selectedItems)
                    {
                        // A fresh clone is taken for each item, so settings edited during the run
                        // take effect from the next item, including the FlushCycles value read
                        // below.
                        parameters.LeakCheckModel = LeakCheckViewModel.ShallowCloneOfUnderLyingModel();
                        parameters.LeakCheckItem = leakCheckItem;
                        if (leakCheckModes.IsLeakCheck())
                        {
                            if (!isCancelled && !PerformWork(new S01_LeakCheckMoveValve(_Core, parameters))) isCancelled = true;
                            // The robot move is inserted between the valve move and the
                            // evacuation, and only for 7650 items.
                            if (leakCheckItem.Inlet == E7650_INLET)
                            {
                                if (!isCancelled && !PerformWork(new S02_LeakCheckMoveRobot(_Core, parameters))) isCancelled = true;
                            }
                            if (!isCancelled && !PerformWork(new S03_LeakCheckEvacuation(_Core, parameters))) isCancelled = true;
                        }
                        else if (leakCheckModes.IsFlush())
                        {
                            if (!isCancelled && !PerformWork(new S01_FlushMoveValve(_Core, parameters))) isCancelled = true;
                            // Cycle numbers start at 1: with FlushCycles = 3, CurrentCycle takes
                            // the values 1, 2 and 3, and each cycle runs an evacuation followed by
                            // a pressurization.
                            for (int flushCount = 1; flushCount <= parameters.LeakCheckModel.FlushCycles; flushCount++)
                            {
                                parameters.CurrentCycle = flushCount;
                                if (!isCancelled && !PerformWork(new S02_FlushEvac(_Core, parameters))) isCancelled = true;
                                if (!isCancelled && !PerformWork(new S03_FlushPressurize(_Core, parameters))) isCancelled = true;
                            }
                            if (!isCancelled && !PerformWork(new S04_FlushEnd(_Core, parameters))) isCancelled = true;
                        }
                    }

                    if (leakCheckModes.IsLeakCheck())
                    {
                        // The robot is moved back once, after all items, if any selected item was
                        // on inlet 7650.
                        if (selectedItems.Any(x => x.Inlet == E7650_INLET))
                        {
                            if (!isCancelled && !PerformWork(new S04_LeakCheckMoveRobotBack(_Core, parameters))) isCancelled = true;
                        }

                        if (!isCancelled && !PerformWork(new S05_LeakCheckFinalMoveValve(_Core, parameters))) isCancelled = true;
                        // On success, CleanUp in the finally block then replaces this status with
                        // an empty string.
                        SetStatus("Leak Check Complete.");
                    }
                    else if (leakCheckModes.IsFlush()) SetStatus("Flush Complete.");
                }
            }
            catch (Exception ex)
            {
                // An exception becomes a cancelled result: its message is shown as an error and
                // the exception is logged instead of propagating.
                isCancelled = true;
                SetError(ex.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, ex);
            }
            finally
            {
                CleanUp(isCancelled);
                // Runs whether the process succeeded, was cancelled or threw.
                _Core.IdleSetpoints();
            }
            return isCancelled;
        }

        /// <summary>
        /// Only a successful run clears the status; after a failure the last status or error text
        /// stays visible.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            if (!isCancelled)
            {
                SetStatus(string.Empty);
            }
        }

        private void InitializeLeakCheckViewModel(IEventAggregator eventAggregator)
        {
            LeakCheckViewModel = new Brivabex.ViewModels.LeakCheck.LeakCheckViewModel(eventAggregator, _Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());
        }

        private bool IsValid()
        {
            return true;
        }

        private void LoadLeakCheckItemsWithTestData()
        {
            foreach (var leakCheckItem in LeakCheckViewModel.Collection)
            {
                if (leakCheckItem.Inlet == 7200)
                {
                    if (leakCheckItem.Position % 2 > 0)
                    {
                        leakCheckItem.StartPressure = 12.45;
                        leakCheckItem.EvacuationPressure = 0.21;
                        leakCheckItem.EquilibrationPressure = 0.25;
                        leakCheckItem.EndPressure = 1.02;
                        leakCheckItem.StartTime = DateTime.Now;
                        leakCheckItem.EndTime = leakCheckItem.StartTime.GetValueOrDefault(DateTime.Now).Add(new TimeSpan(0, 5, 25));
                    }
                }
            }
        }

        /// <summary>
        /// Marks leak-check items as selected to match the current sequence table. SingleCan rows
        /// are mapped straight onto 7200 positions by Hijack7200SingleCanInlets. Other rows with a
        /// nonblank Position are matched on inlet number, converted by ToIntWithDefaultAs7200, and
        /// on the position text. Selections are only set here, never cleared, so earlier selections
        /// remain.
        /// </summary>
        private void SequenceTableImportExecute(object obj)
        {
            SequenceViewModel sequenceViewModel = _Core.SequenceViewModel;

            var inletItems = new List<SequenceItem>();
            foreach (var sequenceItem in sequenceViewModel.Collection)
            {
                if (sequenceItem.InletType == InletTypes.SingleCan)
                    Hijack7200SingleCanInlets(sequenceItem);
                else if (!string.IsNullOrWhiteSpace(sequenceItem.Position))
                    inletItems.Add(sequenceItem);
            }

            foreach (var leakCheckItem in LeakCheckViewModel.Collection)
            {
                int inlet = leakCheckItem.Inlet;
                string position = leakCheckItem.Position.ToString();

                // Position is compared as exact text against the item's number. A row whose Inlet
                // converts to 7200 with Position "5" selects 7200 position 5, while "05" matches
                // nothing.
                if (inletItems.Any(q => q.Inlet.ToIntWithDefaultAs7200() == inlet && q.Position == position))
                    leakCheckItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Maps a SingleCan row's inlet One to Four onto 7200 positions 5 to 8. Any other inlet
        /// value selects nothing.
        /// </summary>
        private void Hijack7200SingleCanInlets(SequenceItem sequenceItem)
        {
            if (sequenceItem.InletType != InletTypes.SingleCan) return;

            foreach (var leakCheckItem in LeakCheckViewModel.Collection)
            {
                if (leakCheckItem.Inlet != 7200) continue;

                if (sequenceItem.Inlet == InletPositionTypes.One && leakCheckItem.Position == 5) leakCheckItem.IsSelected = true;
                else if (sequenceItem.Inlet == InletPositionTypes.Two && leakCheckItem.Position == 6) leakCheckItem.IsSelected = true;
                else if (sequenceItem.Inlet == InletPositionTypes.Three && leakCheckItem.Position == 7) leakCheckItem.IsSelected = true;
                else if (sequenceItem.Inlet == InletPositionTypes.Four && leakCheckItem.Position == 8) leakCheckItem.IsSelected = true;
            }
        }

        #endregion Methods
    }
}
