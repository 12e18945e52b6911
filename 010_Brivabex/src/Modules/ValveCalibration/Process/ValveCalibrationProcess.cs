/*
 * Runs the whole valve calibration as one process. It builds one parameter set shared by every
 * step, then runs the trap valve searches and, when the configuration has a loop valve, the loop
 * valve searches, with each measurement preceded by a move to a starting position. All steps write
 * their results into the same ValvesCalibrationViewModel, which the process owns and exposes to
 * the tab view model. The first step that fails stops the rest, and the instrument is returned to
 * idle setpoints however the run ends.
 */
using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Modules.ValveCalibration.Process.Parameters;
using Brivabex.Modules.ValveCalibration.Process.Steps.LoopValve;
using Brivabex.Modules.ValveCalibration.Process.Steps.MoveValve;
using Brivabex.Modules.ValveCalibration.Process.Steps.TrapValve;
using Brivabex.Modules.ValveCalibration.ViewModels;
using Prism.Events;
using System;

namespace Brivabex.Modules.ValveCalibration.Process
{
    internal sealed class ValveCalibrationProcess : ProcessBase
    {
        #region [ Fields ]

        private Brivabex.Models.Core.Core _Core;

        #endregion [ Fields ]

        #region [ Constructors ]

        internal ValveCalibrationProcess(IEventAggregator eventAggregator, Brivabex.Models.Core.Core core)
            : base(eventAggregator, "ValveCalibrationProcess", "Default", true)
        {
            _Core = core;

            // The process owns this view model; the tab view model shows it, and the steps reach
            // it through ProcessParameters.
            this.ValvesCalibrationViewModel = new ValvesCalibrationViewModel(eventAggregator);
            this.ValvesCalibrationViewModel.LoadDefaultFile();
        }

        #endregion [ Constructors ]

        #region [ Properties ]

        public ValvesCalibrationViewModel ValvesCalibrationViewModel { get; private set; }

        #endregion [ Properties ]

        #region [ Methods ]

        /// <summary>
        /// Clears the status only after a run that got through; a cancelled or failed run keeps its
        /// last status or error text.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            if (!isCancelled)
            {
                this.SetStatus(string.Empty);
            }
        }

        /// <summary>
        /// Adds one to every calibration value and to the movement-attempt count on the shared view
        /// model.
        /// </summary>
        private void TestValvesCalibration()
        {
            this.ValvesCalibrationViewModel.LoopLowerFlowVoltage++;
            this.ValvesCalibrationViewModel.LoopLowerOffVoltage++;
            this.ValvesCalibrationViewModel.LoopLowerStallVoltage++;
            this.ValvesCalibrationViewModel.LoopTargetFlush++;
            this.ValvesCalibrationViewModel.LoopTargetInline++;
            this.ValvesCalibrationViewModel.LoopTargetOff++;
            this.ValvesCalibrationViewModel.LoopUpperFlowVoltage++;
            this.ValvesCalibrationViewModel.LoopUpperOffVoltage++;
            this.ValvesCalibrationViewModel.LoopUpperStallVoltage++;
            this.ValvesCalibrationViewModel.TrapLowerFlowVoltage++;
            this.ValvesCalibrationViewModel.TrapLowerOffVoltage++;
            this.ValvesCalibrationViewModel.TrapLowerStallVoltage++;
            this.ValvesCalibrationViewModel.TrapTargetM1M2++;
            this.ValvesCalibrationViewModel.TrapTargetM2M3++;
            this.ValvesCalibrationViewModel.TrapTargetOff++;
            this.ValvesCalibrationViewModel.TrapUpperFlowVoltage++;
            this.ValvesCalibrationViewModel.TrapUpperOffVoltage++;
            this.ValvesCalibrationViewModel.TrapUpperStallVoltage++;
            this.ValvesCalibrationViewModel.ValveMovementAttempts++;
        }

        /// <summary>
        /// Returns true when the run was refused, stopped or failed, and false when every step that
        /// applied completed.
        /// </summary>
        protected override bool PerformProcess(object workArgument)
        {
            var isCancelled = false;
            try
            {
                // If validation fails, the run counts as cancelled; the finally block still runs.
                if (!this.IsValid())
                {
                    isCancelled = true;
                    return isCancelled;
                }

                // Steps receive a shallow clone of the configuration model, the status publisher
                // and the shared calibration view model.
                var processParameters = new ProcessParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), this.ProcessStatusPublisher, this.ValvesCalibrationViewModel);

                SetStatus("Starting Valve Calibration");

                // Each step runs only while nothing earlier has failed; a false from PerformWork
                // marks the run cancelled, and every remaining check then skips its step. The trap
                // is moved to M2M3 before the M1M2 searches, and to M1M2 before the M2M3 searches.
                if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M2M3, LoopValvePositions.Inline)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new Steps.TrapValve.S01M1M2Stall(_Core, processParameters)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M2M3, LoopValvePositions.Inline)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new Steps.TrapValve.S02M1M2Flow(_Core, processParameters)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Inline)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new Steps.TrapValve.S03M2M3Stall(_Core, processParameters)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Inline)))
                    isCancelled = true;

                if (!isCancelled && !PerformWork(new Steps.TrapValve.S04M2M3Flow(_Core, processParameters)))
                    isCancelled = true;

                // Read from the live configuration, not from the clone handed to the steps.
                if (_Core.ConfigurationViewModel.HasLoopValve)
                {
                    // The loop valve is set to Flush before the inline searches and to Inline
                    // before the flush searches, with the trap kept at M1M2.
                    if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Flush)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new Steps.LoopValve.S01InlineStall(_Core, processParameters)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Flush)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new Steps.LoopValve.S02InlineFlow(_Core, processParameters)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Inline)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new Steps.LoopValve.S03FlushStall(_Core, processParameters)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new S00MoveValve(_Core, processParameters, TrapValvePositions.M1M2, LoopValvePositions.Inline)))
                        isCancelled = true;

                    if (!isCancelled && !PerformWork(new Steps.LoopValve.S04FlushFlow(_Core, processParameters)))
                        isCancelled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the run as cancelled, sets the error text and writes the
                // exception to the logs folder.
                isCancelled = true;
                base.SetError(ex.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
            }
            finally
            {
                // Runs on every exit, including the early return, so the instrument is sent back
                // to idle setpoints.
                this.CleanUp(isCancelled);
                _Core.IdleSetpoints();
            }

            return isCancelled;
        }

        /// <summary>
        /// Accepts every run; PerformProcess treats a false result as a cancellation.
        /// </summary>
        private bool IsValid()
        {
            return true;
        }

        #endregion [ Methods ]
    }
}
