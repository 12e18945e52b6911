/*
 * Runs the queued sequence. PerformProcess first checks that the 7200 link is up and that no
 * heater safety has tripped. When the sequence needs them, it homes Instrument7650 and runs the
 * CTS leak check. It then loops: it takes the next item, validates it, waits for its real-time
 * start if that mode is on, and dispatches it to the sub-process chosen by its RunType. The loop
 * continues while there is no error and items remain to complete. Item failures are recorded on
 * the item, and every exit ends with CleanUp(bool) and the core's idle setpoints.
 */
using System;

using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Events;
using Brivabex.Modules.C2.Process;
using Brivabex.Modules.Cts.Process;
using Brivabex.Modules.Ctd.Process;
using Brivabex.Modules.Mil.Process;
using Brivabex.Modules.Mpt.Process;
using Brivabex.Modules.Sequence.Process.Steps;
using Brivabex.Modules.Sequence.ViewModels;
using Brivabex.Models.Core;
using Prism.Events;
using SequenceItem = Brivabex.Modules.Sequence.Models.SequenceItem;

namespace Brivabex.Modules.Sequence.Process
{
    internal sealed partial class SequenceProcess : ProcessBase
    {
        #region Constructor

        /// <summary>
        /// Core supplies the communication state, configuration, sequence view model and idle
        /// setpoints used throughout the run.
        /// </summary>
        private readonly Core _Core;

        internal SequenceProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "SequenceProcess", "Default", true)
        {
            _Core = core;
            // Subscribing in the constructor links the start command to item editing for the whole
            // life of the process.
            SubscribeToSequenceItemIsEditingChanged();
        }

        #endregion

        #region PubSubs

        private void SubscribeToSequenceItemIsEditingChanged()
        {
            // The null-conditional skips the subscription when there is no event aggregator.
            EventAggregator
                ?.GetEvent<SequenceItemIsEditingChangedEvent>()
                .Subscribe(OnSequenceItemIsEditingChangedCallBack);
        }

        private void OnSequenceItemIsEditingChangedCallBack(SequenceItemIsEditingChangedEventArgs e)
        {
            // A true value disables the start command and a false value enables it, so the command
            // follows the latest editing event.
            if (e.Value) DisableStartCommand();
            else EnableStartCommand();
        }

        #endregion

        #region Misc

        /// <summary>
        /// Run-level cleanup called from the finally block. It clears IsRunInProgress, then reports
        /// message 8 on cancellation, adding a heater-safety error when a safety has tripped, or
        /// message 7 otherwise. isCancelled receives the run's isError flag, so any failure,
        /// including a caught exception, is reported as a cancellation.
        /// </summary>
        private void CleanUp(bool isCancelled)
        {
            _Core.SequenceViewModel.IsRunInProgress = false;

            if (isCancelled)
            {
                SetStatus(MessageDictionary.GetMessage(8));

                if (_Core.IsAnySafetyTripped)
                    SetError("Heater safety tripped, stopping sequence");
            }
            else
            {
                SetStatus(MessageDictionary.GetMessage(7));
            }
        }

        /// <summary>
        /// Item-level cleanup. A failing item becomes Canceled. On success a Running item becomes
        /// Completed, while Paused and Repeat items keep their status.
        /// </summary>
        private void CleanUp(bool isCancelled, SequenceItem item)
        {
            if (isCancelled)
            {
                item.Status = SequenceStatus.Canceled;
                SetStatus(MessageDictionary.GetMessage(8));
            }
            else
            {
                if (item.Status != SequenceStatus.Paused)
                {
                    if (item.Status == SequenceStatus.Running)
                    {
                        item.Status = SequenceStatus.Completed;
                    }
                    else if (item.Status == SequenceStatus.Repeat)
                    {
                        item.Status = SequenceStatus.Repeat;
                    }
                }

                SetStatus(MessageDictionary.GetMessage(7));
            }
        }

        /// <summary>
        /// Publishes a Finishing step-changed event with id "0", the same id that Homing and
        /// RealTimeWait use; it is raised just before an item's sub-process starts.
        /// </summary>
        private void RaiseIdleStepFinished()
        {
            EventAggregator
                ?.GetEvent<StepChangedEvent>()
                .Publish(new StepChangedEventArgs("0", StepStatusTypes.Finishing));
        }

        #endregion

        #region Process Steps

        protected override bool PerformProcess(object obj)
        {
            // isError is both the return value and the argument given to CleanUp: true means the
            // run stopped early.
            bool isError = false;

            try
            {
                SetStatus(MessageDictionary.GetMessage(1));
                SetError(String.Empty);

                // The 7200 link is checked first, and error 2 is shown as both status and error.
                // The finally block still runs CleanUp and IdleSetpoints after this return.
                if (!_Core.Communication.Is7200Communicating)
                {
                    SetStatus(ErrorDictionary.GetErrorMessage(2));
                    SetError(ErrorDictionary.GetErrorMessage(2));
                    return (isError = true);
                }

                // A tripped heater safety blocks the run, and the error text tells the user that a
                // restart is needed to reset it.
                if (_Core.IsAnySafetyTripped)
                {
                    SetStatus("Cannot run sequence when heater safety has tripped");
                    SetError("Restart software to reset heater safeties");

                    return (isError = true);
                }

                // Set only after the entry checks pass; CleanUp(bool) in the finally block clears
                // it again on every exit.
                _Core.SequenceViewModel.IsRunInProgress = true;
                // TryHoming7650 and TryCTSLeakCheck return true on failure, like isError; the leak
                // check runs only if homing succeeded.
                isError = TryHoming7650();
                if (!isError) SetStatus(MessageDictionary.GetMessage(3));
                if (!isError)
                {
                    isError = TryCTSLeakCheck();
                    if (isError) SetStatus("Auto Leak Check failed");
                }

                // The loop is entered only when homing and the leak check both succeeded.
                bool isNextItem = !isError;
                while (isNextItem)
                {
                    if (!isError) SetStatus(MessageDictionary.GetMessage(4));

                    // Get the next sequence item to run.
                    SequenceItem item;
                    // The same IsRealTimeEnabled flag that TryRealTime reads decides where the
                    // next item comes from: the real-time item, or the first Queue or Repeat item.
                    if (_Core.ConfigurationViewModel.IsRealTimeEnabled)
                        item = _Core.SequenceViewModel.GetFirstRealTimeItem();
                    else
                        item = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();

                    // A Paused item stops the run with E106, and isNextItem becomes false below,
                    // which ends the loop.
                    if (item.Status == SequenceStatus.Paused)
                    {
                        SetError(ErrorDictionary.GetErrorMessage(ErrorNumber.E106));
                        isError = true;
                    }

                    // Validate sequence item
                    if (!isError)
                    {
                        // The item is disabled as soon as it is taken, even if a later check
                        // fails.
                        item.IsEnabled = false;

                        if (item.Status == SequenceStatus.Queue)
                        {
                            item.Status = SequenceStatus.Running;
                        }
                        else if (item.Status == SequenceStatus.Repeat)
                        {
                            // A Repeat item keeps its Repeat status but has its timing fields
                            // cleared (start, inject, end, focuser bake start, step ends and GC
                            // wait), so the new pass records fresh values.
                            item.Status = SequenceStatus.Repeat;
                            item.InjectTime = null;
                            item.EndTime = null;
                            item.FocuserBakeStartTime = null;
                            item.GCWaitDurationInTotalMinutes = 0;
                            item.StartTime = null;
                            item.Step18End = null;
                            item.Step3End = null;
                        }
                        else
                        {
                            // Any status other than Queue or Repeat ends the run at once with
                            // E107; CleanUp marks the item Canceled, and the finally block still
                            // runs.
                            item.Error = ErrorDictionary.GetErrorMessage(ErrorNumber.E107);
                            isError = true;
                            CleanUp(isError, item);
                            return isError;
                        }

                        // Stamped for every item that passes the status check, before the method
                        // and volume validation.
                        item.StartTime = DateTime.Now;


                        // An empty method name ends the run with E108 before any inlet is checked.
                        if (item.MethodName == String.Empty)
                        {
                            item.Error = ErrorDictionary.GetErrorMessage(ErrorNumber.E108);
                            isError = true;
                            CleanUp(isError, item);
                            return isError;
                        }

                        // The checks below only set isError and keep going, so a later inlet
                        // message can overwrite item.Error; the item is cleaned up once, at the
                        // end of the block.
                        if (!ValidateSampleVolume(item))
                        {
                            item.Error = ErrorDictionary.GetErrorMessage(ErrorNumber.E112);
                            isError = true;
                        }

                        // Each inlet is checked by its own validation method.
                        if (item.Inlet == InletPositionTypes.One)
                            if (!ValidateInlet1(item))
                                isError = true;

                        if (item.Inlet == InletPositionTypes.Two)
                            if (!ValidateInlet2(item))
                                isError = true;

                        if (item.Inlet == InletPositionTypes.Three)
                            if (!ValidateInlet3(item))
                                isError = true;

                        // TryRealTime waits for the item's scheduled time of day and returns true
                        // when that wait fails.
                        if (!isError)
                            isError = TryRealTime(item);

                        if (!isError)
                        {
                            // The idle step is marked finished only after validation and any
                            // real-time wait have succeeded.
                            RaiseIdleStepFinished();

                            // RunType is matched as an exact, case-sensitive string. Each branch
                            // builds a new sub-process on the shared core and returns true on
                            // failure, and an unknown type reports error 111.
                            if (item.RunType == "CTD3")
                            {
                                isError = StartCTD(item);
                            }
                            else if (item.RunType == "MPT3")
                            {
                                isError = StartMPT(item);
                            }
                            else if (item.RunType == "MIL3")
                            {
                                isError = StartMIL(item);
                            }
                            else if (item.RunType == "CTS")
                            {
                                isError = StartCTS(item);
                            }
                            else if (item.RunType == "CTSC2")
                            {
                                isError = StartCTSC2(item);
                            }
                            else if (item.RunType == "CTSLN2")
                            {
                                // A CTSLN2 method is a CTD method (its default file, method screen
                                // and step list are the CTD ones), so it runs the CTD process.
                                isError = StartCTD(item);
                            }
                            else
                            {
                                SetError(ErrorDictionary.GetErrorMessage(111));
                                isError = true;
                            }
                        }

                        // Whether the failure came from validation or from the sub-process, the
                        // item is marked Canceled and the status shows message 8.
                        if (isError)
                        {
                            CleanUp(isError, item);
                        }
                    }

                    // Any item failure ends the whole run; otherwise the loop repeats while
                    // ItemsToComplete is above zero and stops when it reaches 0.
                    isNextItem = !isError && _Core.SequenceViewModel.ItemsToComplete > 0;
                }
            }
            catch (Exception ex)
            {
                // An exception sets isError, so the method returns true and CleanUp reports the
                // run as cancelled.
                isError = true;
                // The exception message goes to the error display and the full exception goes to
                // the log directory.
                SetError(ex.Message);
                DebugLog.WriteToLog(Paths.Current.Logs, ex);
            }
            finally
            {
                CleanUp(isError);
                // IdleSetpoints runs after CleanUp on every exit path, including the early returns
                // above.
                _Core.IdleSetpoints();
            }

            return isError;
        }

        /// <summary>
        /// Any exception from creating or running the sub-process is stored in item.Error with a
        /// SubProcess Error prefix and reported as failure, so it never reaches the catch in
        /// PerformProcess. The other Start methods follow the same pattern.
        /// </summary>
        private bool StartCTS(SequenceItem item)
        {
            try
            {
                return StartSubProcess(new CtsProcess(EventAggregator, this._Core), item);
            }
            catch (Exception ex)
            {
                item.Error = $"SubProcess Error: {ex.Message}";
                return true;
            }
        }

        /// <summary>
        /// Runs CTSC2 items through C2Process, handling errors in the same way as StartCTS.
        /// </summary>
        private bool StartCTSC2(SequenceItem item)
        {
            try
            {
                return StartSubProcess(new C2Process(EventAggregator, _Core), item);
            }
            catch (Exception ex)
            {
                item.Error = $"SubProcess Error: {ex.Message}";
                return true;
            }
        }

        private bool StartMIL(SequenceItem item)
        {
            try
            {
                return StartSubProcess(new MilProcess(EventAggregator, this._Core), item);
            }
            catch (Exception ex)
            {
                item.Error = $"SubProcess Error: {ex.Message}";
                return true;
            }
        }

        private bool StartMPT(SequenceItem item)
        {
            try
            {
                return StartSubProcess(new MptProcess(EventAggregator, this._Core), item);
            }
            catch (Exception ex)
            {
                item.Error = $"SubProcess Error: {ex.Message}";
                return true;
            }
        }

        private bool StartCTD(SequenceItem item)
        {
            try
            {
                return StartSubProcess(new CtdProcess(EventAggregator, this._Core), item);
            }
            catch (Exception ex)
            {
                item.Error = $"SubProcess Error: {ex.Message}";
                return true;
            }
        }

        /// <summary>
        /// Returns true on failure. The leak check runs only when the configuration enables it and
        /// the sequence contains a CTS run, and it is started with no sequence item.
        /// </summary>
        private bool TryCTSLeakCheck()
        {
            if (!_Core.ConfigurationViewModel.IsCtsAutoLeakCheckEnabled)
                return false;

            if(_Core.SequenceViewModel.DoesSequenceContainsCtsRun())
                return StartSubProcess(new CtsLeakCheckProcess(EventAggregator, _Core), null);
            return false;
        }

        /// <summary>
        /// When real-time mode is on, waits until the time of day in item.RealTime, which must then
        /// have a value because Nullable.Value throws otherwise. A false result from PerformWork
        /// becomes a true error flag.
        /// </summary>
        private bool TryRealTime(SequenceItem item)
        {
            if (_Core.ConfigurationViewModel.IsRealTimeEnabled)
            {
                var result = PerformWork(new RealTimeWait(_Core, ProcessStatusPublisher, item.RealTime.Value.TimeOfDay));
                return !result;
            }

            return false;
        }

        /// <summary>
        /// Returns true on failure. Homing runs only if the sequence contains a 7650 run. A 7650
        /// that is not communicating reports error 5, and a sequence without such runs skips homing
        /// and succeeds.
        /// </summary>
        private bool TryHoming7650()
        {
            if (_Core.SequenceViewModel.DoesSequenceContains7650Run())
            {
                if (_Core.Communication.Is7650Communicating)
                {
                    var result = PerformWork(new Homing(_Core, ProcessStatusPublisher));
                    if (result == false)
                        return true;
                }
                else
                {
                    SetError(ErrorDictionary.GetErrorMessage(5));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the item is valid. A zero sample volume skips all inlet checks;
        /// otherwise the configured inlet-one device must be communicating and the position must be
        /// set. E7032, E7032D, E7016CA2 and E7016D all depend on IsTower1Communicating and differ
        /// only in their message. Inlet types not listed pass.
        /// </summary>
        private bool ValidateInlet1(SequenceItem item)
        {
            if (item.SampleVolume == 0)
                return true;

            switch (_Core.ConfigurationViewModel.InletOneValue)
            {
                case InletTypes.E7650:
                    if (!_Core.Communication.Is7650Communicating)
                    {
                        item.Error = "7650 Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                case InletTypes.E7410:
                    if (!_Core.Communication.Is7410Communicating)
                    {
                        item.Error = "7410 Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                case InletTypes.E7032:
                    if (!_Core.Communication.IsTower1Communicating)
                    {
                        item.Error = "7032 Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                case InletTypes.E7032D:
                    if (!_Core.Communication.IsTower1Communicating)
                    {
                        item.Error = "7032D Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                case InletTypes.E7016CA2:
                    if (!_Core.Communication.IsTower1Communicating)
                    {
                        item.Error = "7016CA-2 Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                case InletTypes.E7016D:
                    if (!_Core.Communication.IsTower1Communicating)
                    {
                        item.Error = "7016D Not Communicating";
                        return false;
                    }

                    return ValidatePosition(item);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Inlet two has no communication check: E7016CA2 and E7016D need a position, and every
        /// other type passes.
        /// </summary>
        private bool ValidateInlet2(SequenceItem item)
        {
            switch (_Core.ConfigurationViewModel.InletTwoValue)
            {
                case InletTypes.E7016CA2:
                    return ValidatePosition(item);
                case InletTypes.E7016D:
                    return ValidatePosition(item);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Applies the same rule as inlet two to the inlet-three configuration.
        /// </summary>
        private bool ValidateInlet3(SequenceItem item)
        {
            switch (_Core.ConfigurationViewModel.InletThreeValue)
            {
                case InletTypes.E7016CA2:
                    return ValidatePosition(item);
                case InletTypes.E7016D:
                    return ValidatePosition(item);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Fails only when a sample volume is set without a position. For example, SampleVolume 0
        /// with no position passes, and SampleVolume 2 with an empty position fails with P-1001.
        /// </summary>
        private bool ValidatePosition(SequenceItem item)
        {
            if (item.SampleVolume > 0 && string.IsNullOrEmpty(item.Position))
            {
                item.Error = "Error P-1001: Position not selected";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A zero volume is always valid, and a positive volume needs an inlet whose enum value is
        /// above zero. A negative volume fails: -1 returns false whatever the inlet.
        /// </summary>
        private bool ValidateSampleVolume(SequenceItem item)
        {
            if (item.SampleVolume == 0)
                return true;

            if (item.SampleVolume > 0 && (int)item.Inlet > 0)
                return true;

            return false;
        }
        #endregion
    }
}
