/*
 * Runs one MPT sequence item from start to finish. It checks the item's method and builds one
 * MptParameters object from the default configuration, the method file and the current
 * temperatures. It then writes a Header row, a setting record and the method, and runs the
 * numbered step objects in order through PerformWork. Every step shares that parameters object,
 * and each guarded step runs only while isCancelled is still false, so the first failing step
 * skips all later guarded ones. Steps report readings through OnCallBack, which saves them under
 * the header id, and CleanUp finally sets the item's status from the outcome.
 */
namespace Brivabex.Modules.Mpt.Process
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using Belrador.Common.Data.E7200;
    using Belrador.Common.Data.E7200.Enums;
    using Belrador.Common.Data.Support;
    using Belrador.Common.Extensions.Format;
    using Belrador.Common.Modules.Process;
    using Belrador.Common.Modules.Sequence.Enums;
    using Belrador.Instruments.AutoSamplers.E7650;
    using Belrador.IMS.Enums;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Extensions;
    using Brivabex.Modules.Configuration.ViewModels;
    using Brivabex.Modules.Method.Models.Mpt;
    using Brivabex.Modules.Methods.Models;
    using Brivabex.Modules.Methods.ViewModels.Mpt;
    using Brivabex.Modules.Mpt.Process.Parameters;
    using Brivabex.Modules.Mpt.Process.Steps;
    using Brivabex.Modules.Sequence.Models;
    using Brivabex.Models.Core;
    using Infrastructure.Utils;
    using Prism.Events;

    /// <summary>
    /// Drives the MPT run for one SequenceItem per PerformProcess call, using _Core for live
    /// hardware state, the sequence list, the configuration and the focuser bake timer.
    /// </summary>
    internal sealed class MptProcess : ProcessBase
    {
        private readonly Core _Core;
        /// <summary>
        /// Written only by Step 19: true when S19_SampleFlush reports the next queued sample as in
        /// the oven, false when Step 19 found no suitable queued sample; left unchanged when that
        /// flush fails or Step 19 is disabled.
        /// </summary>
        private bool _IsSampleInOven;

        internal MptProcess(IEventAggregator eventAggregator, Core core)
            : base(eventAggregator, "MptProcess", "Default", true)
        {
            _Core = core;
        }

        protected override bool PerformProcess(object obj)
        {
            // Also the return value: true means the item did not run to the end. Each check below
            // may set it, and nothing sets it back to false.
            bool isCancelled = false;
            // obj must be a SequenceItem; any other type throws InvalidCastException here.
            SequenceItem sequenceItem = (SequenceItem)obj;

            // Clears status and error text left by a previous item before this one starts.
            SetStatus(string.Empty);
            SetError(string.Empty);

            // IsMethodValid never returns false: an empty MethodName makes it throw, and that
            // exception is not caught here, so it leaves PerformProcess.
            if (!IsMethodValid(sequenceItem))
            {
                isCancelled = true;
            }

            // Runs even after a failed check; CreateParameters throws if the method file cannot be
            // loaded.
            MptParameters parameters = CreateParameters(sequenceItem);

            // Only heated-sample methods are checked further; a failed check has already set the
            // error text, and the whole step block below is then skipped.
            if (!IsAnalysisValidDueToMethod(parameters))
            {
                isCancelled = true;
            }

            if (!isCancelled)
            {
                // CreateHeader returns 0 when the insert fails, and that is treated as
                // cancellation, so no step runs without a header id to file its data under.
                parameters.HeaderId = CreateHeader(parameters);
                isCancelled = parameters.HeaderId == 0;

                // Failures here are only written to debug output and do not cancel the run.
                if (!isCancelled)
                    SaveOtherDataPoints(parameters);

                // Stores the method under the same header id through its own data source, using
                // the same connection name as the other saves.
                if (!isCancelled)
                    new MethodDataSource("BrivabexSQL2015Entities", parameters.HeaderId).SaveMethod(parameters.Method);

                #region Step 1

                // Each step runs through PerformWork with OnCallBack, which saves the step's QAQC
                // records; a false result cancels, and every later step that checks isCancelled is
                // skipped.
                if (!isCancelled && !PerformWork(new S01_ZoneHeatUp(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 2

                if (!isCancelled && !PerformWork(new S02_WaitGCReady(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 3

                if (!isCancelled && !PerformWork(new S03_CoolM1M2(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Internal Standard Section

                // The internal standard flush, trap and bleed run only for a positive
                // IntStdVolume; with 0 all three are skipped without cancelling.
                if (parameters.SequenceItem.IntStdVolume > 0)
                {
                    #region Step 4

                    if (!isCancelled && !PerformWork(new S04_IntStdFlush(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 5

                    if (!isCancelled && !PerformWork(new S05_IntStdTrap(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 5B

                    if (!isCancelled && !PerformWork(new S05B_IntStdBleed(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion
                }
                #endregion

                #region Calibration Standard Section

                // Same pattern for the calibration standard: skipped when CalStdVolume is 0 or
                // less.
                if (parameters.SequenceItem.CalStdVolume > 0)
                {
                    #region Step 6

                    if (!isCancelled && !PerformWork(new S06_CalStdFlush(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 7

                    if (!isCancelled && !PerformWork(new S07_CalStdTrap(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 7B

                    if (!isCancelled && !PerformWork(new S07B_CalStdBleed(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                }
                #endregion

                #region Sample Section

                // Sample steps need a positive SampleVolume. From Step 9 on,
                // parameters.IsSampleErrored is also checked: it does not cancel, but it skips
                // each step that tests it.
                if (parameters.SequenceItem.SampleVolume > 0)
                {
                    #region Step 8

                    if (!isCancelled && !PerformWork(new S08_SampleFlush(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 9

                    // Steps 14, 18, 20 and 21 do not test IsSampleErrored, so they still run for
                    // an errored sample.
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S09_SampleTrap(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion

                    #region Step 9B

                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S09B_SampleBleed(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    #endregion
                }
                #endregion

                #region Step 10

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S10_HeliumFlush(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 11

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S11_HeliumTrap(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 12

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S12_PreHeat_M1(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 13

                // The M1 to M2 transfer only happens when the method has a positive M1M2Volume.
                if (parameters.Method.M1M2Volume > 0)
                {
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S13_M1_To_M2(_Core, parameters), OnCallBack))
                        isCancelled = true;

                    // Saved for the MPT method type whenever the run is not cancelled, including
                    // when IsSampleErrored made Step 13 skip, in which case whatever
                    // M1M2PVEndingDAC already holds is saved.
                    if (!isCancelled)
                        M1M2DACHelper.SaveDAC(MethodTypes.MPT, parameters.M1M2PVEndingDAC);
                }

                #endregion

                #region Step 14

                // No IsSampleErrored test here, so the wait for the GC runs for errored samples
                // too.
                if (!isCancelled && !PerformWork(new S14_WaitGCReady(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 15

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S15_CoolM3(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 16

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S16_PreHeat_M2(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 17

                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S17_M2_To_M3(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 18

                // Injection also runs for an errored sample.
                if (!isCancelled && !PerformWork(new S18_Inject(_Core, parameters), OnCallBack))
                    isCancelled = true;

                // Outside the isCancelled check, so the header's InjectTime is written even after
                // cancellation, with whatever the item holds, which may be null.
                SaveInjectionTime(parameters);

                #endregion

                #region Step 19

                // Looks ahead to the first queued or repeat item and, when it qualifies, runs its
                // sample flush now, so that sample can already be in the oven for its own run.
                if (parameters.Method.IsStep19Enabled)
                {
                    if (_Core.SequenceViewModel.GetHasQueuedOrRepeatItems())
                    {
                        SequenceItem QueuedItem = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();

                        // Qualifies when on tray T, or on tray A or B while the 7650 is
                        // communicating; every other case, and a SampleVolume of 0, only clears
                        // _IsSampleInOven.
                        if (QueuedItem.Tray == TrayTypes.T ||
                            ((QueuedItem.Tray == TrayTypes.A || QueuedItem.Tray == TrayTypes.B) && _Core.Communication.Is7650Communicating))
                        {
                            if (QueuedItem.SampleVolume > 0)
                            {
                                // Built like CreateParameters, but from a copy of the live
                                // configuration view model instead of a freshly loaded default
                                // file, and with a copy of the queued item.
                                MptParameters NextParameters = new MptParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                                NextParameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();

                                MptMethodViewModel Method = new MptMethodViewModel();
                                Method.LoadFromPath(QueuedItem.MethodName);

                                NextParameters.Method = Method.ShallowCloneOfUnderLyingModel();
                                NextParameters.SequenceItem = QueuedItem.ShallowClone();

                                S19_SampleFlush step = new S19_SampleFlush(_Core, NextParameters);

                                // Run without OnCallBack, so S19's QAQC records do not go through
                                // SaveData. When already cancelled, the flush is not attempted.
                                if (isCancelled || !PerformWork(step))
                                {
                                    isCancelled = true;
                                }
                                else
                                {
                                    _IsSampleInOven = step.IsSampleInOven;
                                    // On success the queued item is marked not enabled.
                                    QueuedItem.IsEnabled = false;
                                }
                            }
                            else
                            {
                                _IsSampleInOven = false;
                            }
                        }
                        else
                        {
                            _IsSampleInOven = false;
                        }
                    }
                    else
                    {
                        _IsSampleInOven = false;
                    }
                }

                #endregion

                #region Step 20

                if (!isCancelled && !PerformWork(new S20_BakeOut(_Core, parameters), OnCallBack))
                    isCancelled = true;

                #endregion

                #region Step 21

                // Step 21 is always created; the focuser bake settings below only configure it or
                // start a separate timer.
                S21_Delay step21 = new S21_Delay(_Core, parameters);

                // Applies only with focuser bake-out enabled and an injection time recorded.
                if (parameters.Method.IsFocuserBakeOutEnabled)
                {
                    if (parameters.SequenceItem.InjectTime.HasValue)
                    {
                        // The first queued or repeat item is used directly, so this branch expects
                        // one to exist. A blank next item gets the bake durations run inside Step
                        // 21.
                        if (_Core.SequenceViewModel.GetFirstQueuedOrRepeatItem().IsBlank())
                        {
                            step21.FocuserBakeOutDuration = parameters.Method.FocuserBakeOutDuration;
                            step21.FocuserBakeOutDelayDuration = parameters.Method.FocuserBakeOutDelayDuration;
                        }
                        else
                        {
                            // Otherwise the item and a method copy go onto _Core, and a timer
                            // calls M3FocuserBakeRunTime at once and then every 1000 ms. The timer
                            // is held by _Core and is not disposed in this method.
                            _Core._M3FocuserBakeItem = parameters.SequenceItem;
                            _Core._M3FocuserMethod = parameters.Method.ShallowClone();
                            _Core._M3Tmr = new System.Threading.Timer(_Core.M3FocuserBakeRunTime, _Core._M3AutoEvent, 0, 1000);
                        }
                    }
                }

                if (!isCancelled && !PerformWork(step21, OnCallBack))
                    isCancelled = true;

                #endregion

                // Set whenever the validation checks passed, even when a step cancelled the run.
                parameters.SequenceItem.EndTime = DateTime.Now;
            }

            // Reached for every outcome that gets this far, including a failed heated-sample
            // check.
            CleanUp(isCancelled, parameters.SequenceItem);

            parameters = null;

            return isCancelled;
        }

        #region Methods

        /// <summary>
        /// A cancelled item becomes Canceled whatever its status. Otherwise Repeat is left alone,
        /// Running becomes Completed, SampleInOven stays as it is, and any other status is kept
        /// unchanged.
        /// </summary>
        private void CleanUp(bool isCancelled, SequenceItem item)
        {
            if (isCancelled)
            {
                item.Status = SequenceStatus.Canceled;
            }
            else if (item.Status != SequenceStatus.Repeat)
            {
                if (item.Status == SequenceStatus.Running)
                {
                    item.Status = SequenceStatus.Completed;
                }
                else if (item.Status == SequenceStatus.SampleInOven)
                {
                    item.Status = SequenceStatus.SampleInOven;
                }
            }

            SetStatus(string.Empty);
        }

        /// <summary>
        /// The item is stored by reference, not copied, so changes the steps make to it, such as
        /// InjectTime, are seen on the caller's object.
        /// </summary>
        private MptParameters CreateParameters(SequenceItem item)
        {
            ConfigurationViewModel Configuration = new ConfigurationViewModel();
            Configuration.LoadDefaultFile();
            
            MptMethodViewModel Method = new MptMethodViewModel();
            if (!Method.LoadFromPath(item.MethodName))
                throw new Exception(Method.FileErrorMessage);

            MptParameters Parameters = new MptParameters(Configuration.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
            Parameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();
            Parameters.SequenceItem = item;
            Parameters.Method = Method.ShallowCloneOfUnderLyingModel();

            return Parameters;
        }

        /// <summary>
        /// Returns false only when IsHeatedSampleValid throws; the exception message becomes the
        /// error text. Non-heated methods pass with no further checks.
        /// </summary>
        private bool IsAnalysisValidDueToMethod(MptParameters parameters)
        {
            try
            {
                 if (parameters.Method.IsSampleHeated)
                    IsHeatedSampleValid(parameters);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Never returns false: it returns true or throws. Example: heated method, oven enabled,
        /// SampleVolume 0, IntStdVolume 5: IsPositionValid passes through the internal standard,
        /// but hasSampleVolume is false, so it throws. IsPositionValid can throw first, and its
        /// message is then the one reported.
        /// </summary>
        private bool IsHeatedSampleValid(MptParameters parameters)
        {
            bool isPositionValid = IsPositionValid(parameters);
            bool hasSampleVolume = parameters.SequenceItem.SampleVolume > 0;
            bool isMethodHeated = parameters.Method.IsSampleHeated;
            bool hasOven = parameters.Configuration.OvenType != Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Disabled;
            
            if (
                isPositionValid &&
                isMethodHeated &&
                hasOven &&
                hasSampleVolume
            )
                return true;
            else
                throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(114));
        }

        /// <summary>
        /// Only a non-empty MethodName passes; otherwise it throws with a dictionary error message.
        /// </summary>
        private bool IsMethodValid(SequenceItem item)
        {
            if (!string.IsNullOrEmpty(item.MethodName))
                return true;
            else
                throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(109));
        }

        /// <summary>
        /// A position is only needed for a sample: SampleVolume 3 with an empty Position fails the
        /// first test, but still passes if IntStdVolume or CalStdVolume is positive; it throws only
        /// when none of the three cases holds.
        /// </summary>
        private bool IsPositionValid(MptParameters parameters)
        {
            if (parameters.SequenceItem.SampleVolume > 0 && !string.IsNullOrEmpty(parameters.SequenceItem.Position))
                return true;
            else if (parameters.SequenceItem.IntStdVolume > 0)
                return true;
            else if (parameters.SequenceItem.CalStdVolume > 0)
                return true;
            else
                throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(113));
        }

        #endregion

        #region Parameters

        private void OnCallBack(object obj)
        {
            // obj must be an MptStepBase; its QAQC records are saved straight away.
            MptStepBase step = (MptStepBase)obj;
            SaveData(step);
        }

        #endregion

        #region Save

        /// <summary>
        /// Inserts one Header row in its own context and returns its HeaderId, or 0 after reporting
        /// the save error through SetError.
        /// </summary>
        private long CreateHeader(MptParameters parameters)
        {
            using (BrivabexSQL2015Entities context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                SequenceItem SequenceItem = parameters.SequenceItem;

                Header header = new Header();

                // Known RunType strings are mapped to method types; an unmatched RunType leaves
                // RunTypeId at its default value.
                if (parameters.SequenceItem.RunType == "CTD3")
                {
                    header.RunTypeId = (long)MethodTypesConverter.ToInt32(Belrador.Common.Data.E7200.Enums.MethodTypes.CTD);
                }
                else if (parameters.SequenceItem.RunType == "MPT3")
                {
                    header.RunTypeId = (long)MethodTypesConverter.ToInt32(Belrador.Common.Data.E7200.Enums.MethodTypes.MPT);
                }
                else if (parameters.SequenceItem.RunType == "MIL3")
                {
                    header.RunTypeId = (long)MethodTypesConverter.ToInt32(Belrador.Common.Data.E7200.Enums.MethodTypes.MIL);
                }
                else if (parameters.SequenceItem.RunType == "LP13")
                {
                    header.RunTypeId = (long)MethodTypesConverter.ToInt32(Belrador.Common.Data.E7200.Enums.MethodTypes.LP1);
                }
                else if (parameters.SequenceItem.RunType == "CTS")
                {
                    header.RunTypeId = (long)MethodTypesConverter.ToInt32(Belrador.Common.Data.E7200.Enums.MethodTypes.CTS);
                }

                header.SequenceID = SequenceItem.SequenceID;

                // An item without a SequenceID takes the loaded sequence's file name, when there
                // is one.
                if (string.IsNullOrEmpty(SequenceItem.SequenceID) && !string.IsNullOrEmpty(_Core.SequenceViewModel.FileName))
                {
                    header.SequenceID = _Core.SequenceViewModel.FileName;
                }

                header.UniqueGuid = Guid.NewGuid().ToString();
                header.SampleName = SequenceItem.Name;
                header.Tray = Enum.GetName(typeof(TrayTypes), SequenceItem.Tray);
                header.Position = SequenceItem.Position;
                header.InternalStandardVolume = SequenceItem.IntStdVolume;
                header.CalibrationStandardVolume = SequenceItem.CalStdVolume;
                header.SampleVolume = SequenceItem.SampleVolume;
                // StartTime must already be set: .Value on a null StartTime throws
                // InvalidOperationException, outside the try block below.
                header.StartTime = SequenceItem.StartTime.Value;
                header.MethodName = SequenceItem.MethodName;
                header.SoftwareVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();

                // An empty instrument id falls back to a system id of "1".
                if (string.IsNullOrEmpty(_Core.ConfigurationViewModel.InstrumentID))
                {
                    header.SystemID = "1";
                }
                else
                {
                    header.SystemID = _Core.ConfigurationViewModel.InstrumentID;
                }

                header.SerialNumber = string.Empty;
                header.Inlet = ((int)SequenceItem.Inlet).ToString();

                // Autosampler name and position are recorded only for trays other than T.
                if (SequenceItem.Tray != TrayTypes.T)
                {
                    header.AutoSampler = _Core.ConfigurationViewModel.GetInletType(SequenceItem.Inlet).GetDisplayName();
                    header.AutoSamplerPosition = SequenceItem.PositionName;
                }

                context.Headers.Add(header);
                
                // Save errors are reported through SetError, and zero is returned when the
                // insert fails.
                try
                {
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException ex)
                {
                    List<string> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
                    SetError(string.Join(Environment.NewLine, errorMessages));
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                    System.Diagnostics.Debug.WriteLine(ex.StackTrace);
                    SetError(ex.Message);
                    return 0;
                }

                // Read after SaveChanges, which fills in the key of the inserted row.
                return header.HeaderId;
            }
        }

        /// <summary>
        /// Adds each of the step's QAQC records only if its HeaderId is non-zero, then saves them
        /// in one SaveChanges. Any failure is caught and never changes the run's outcome; only
        /// non-validation errors are written to debug output.
        /// </summary>
        private void SaveData(MptStepBase step)
        {
            try
            {
                using (BrivabexSQL2015Entities context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    if (step.QAQCModel.ZoneTemperature.HeaderId != 0)
                    {
                        context.ZoneTemperatures.Add(step.QAQCModel.ZoneTemperature);
                    }

                    if (step.QAQCModel.Flow.HeaderId != 0)
                    {
                        context.Flows.Add(step.QAQCModel.Flow);
                    }

                    if (step.QAQCModel.ASRotary.HeaderId != 0)
                    {
                        context.ASRotaries.Add(step.QAQCModel.ASRotary);
                    }

                    if (step.QAQCModel.AS7650.HeaderId != 0)
                    {
                        context.AS7650.Add(step.QAQCModel.AS7650);
                    }

                    if (step.QAQCModel.RotaryValvePosition.HeaderId != 0)
                    {
                        context.RotaryValvePositions.Add(step.QAQCModel.RotaryValvePosition);
                    }

                    if (step.QAQCModel.Event.HeaderId != 0)
                    {
                        context.Events.Add(step.QAQCModel.Event);
                    }

                    context.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                List<string> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes one OtherDataPoint of type id 1 whose Value is the continue-on-error flag as
        /// text, for example "True", under the given header.
        /// </summary>
        private void SaveOtherDataPoints(MptParameters parameters)
        {
            long headerid = parameters.HeaderId;

            try
            {
                using (BrivabexSQL2015Entities context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    OtherDataPoint otherDataPoint = null;

                    otherDataPoint = new OtherDataPoint();
                    otherDataPoint.HeaderId = headerid;
                    otherDataPoint.OtherDataPointTypeId = 1;
                    otherDataPoint.Value = parameters.Configuration.IsContinueOnErrorEnabled.ToString();
                    context.OtherDataPoints.Add(otherDataPoint);

                    context.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                List<string> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Looks up the header by parameters.HeaderId and writes its InjectTime; with no matching
        /// row nothing is saved. Exceptions are not caught here and leave PerformProcess.
        /// </summary>
        private void SaveInjectionTime(MptParameters parameters)
        {
            if(parameters == null) return;

            using (BrivabexSQL2015Entities context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                Header selectedheader = context.Headers.Where(x => x.HeaderId == parameters.HeaderId).FirstOrDefault();

                if (selectedheader != null)
                {
                    selectedheader.InjectTime = parameters.SequenceItem.InjectTime;
                    context.SaveChanges();
                }
            }
        }
        #endregion
    }
}
