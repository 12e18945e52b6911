/*
 * Runs one CTD analysis for a sequence item as a fixed chain of numbered steps, S01 through S21.
 * PerformProcess validates the method and the heated-sample rules, builds CtdParameters, publishes
 * the step list and inserts a Header row whose id keys the saved method, the extra data points and
 * the per-step QAQC records. It then runs each step through PerformWork, but only while nothing
 * earlier has cancelled. Steps for a zero standard or sample volume are skipped, IsSampleErrored
 * skips the trap and transfer steps, and step 19 may pre-flush the next queued item. CleanUp then
 * maps the outcome onto the item's status, and the method returns true when the run was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.Support;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Logging;

using Prism.Events;

using Brivabex.Infrastructure.Directories;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Infrastructure.Utils;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Ctd.Process.Parameters;
using Brivabex.Modules.Ctd.Process.Steps;
using Brivabex.Modules.Method.Models.Ctd;
using Brivabex.Modules.Methods.Models;
using Brivabex.Modules.Methods.ViewModels.Ctd;
using Brivabex.Modules.Sequence.Models;

namespace Brivabex.Modules.Ctd.Process
{
    /// <summary>
    /// Drives each CTD run against the shared Core; the only state it keeps between runs is the
    /// pre-flush result in _IsSampleInOven.
    /// </summary>
    internal sealed class CtdProcess : ProcessBase
    {
        #region Fields
        /// <summary>
        /// Gives access to hardware, sequence, configuration and temperatures, and is passed to
        /// every step this process creates together with that run's CtdParameters.
        /// </summary>
        private readonly Models.Core.Core _Core;
        /// <summary>
        /// Result of the last step 19 pre-flush; it is set to false when no eligible next item
        /// exists and left unchanged when the method has step 19 disabled.
        /// </summary>
        private bool _IsSampleInOven;
        #endregion

        #region Constructor
        internal CtdProcess(IEventAggregator eventAggregator, Models.Core.Core core)
            : base(eventAggregator, "CtdProcess", "Default", true)
        {
            _Core = core;
        }
        #endregion

        #region Overrides..
        /// <summary>
        /// Every step after header creation is gated on IsCancelled, so the first failing step
        /// stops the rest of the chain; the result is true when the run was cancelled.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            bool IsCancelled = false;

            // Clear status - start fresh
            SetStatus(string.Empty);
            SetError(string.Empty);

            // The cast throws if obj is not a SequenceItem.
            SequenceItem item = (SequenceItem)obj;

            // Check method
            if (!IsMethodValid(item))
                IsCancelled = true;

            // IsMethodValid throws for an empty method name and CreateParameters throws when the
            // method file cannot be loaded; neither call sits inside a try block, so both
            // exceptions leave PerformProcess before CleanUp runs.
            CtdParameters parameters = CreateParameters(item);

            //Publish Step Items
            PublishStepItems(parameters);

            // Check analysis
            if (!IsAnalysisValidDueToMethod(parameters))
                IsCancelled = true;

            // A failed heated-sample check skips this whole block, header creation included, so no
            // database rows are written for that run.
            if (!IsCancelled)
            {
                //Create a unique header row for this ctd analysis
                //  - this is used as the primary key for nearly all other objects.
                // It is created after checking the validity of method loaded in sequence item.
                parameters.HeaderId = CreateHeader(parameters);
                // CreateHeader swallows its own save errors and returns whatever HeaderId the
                // object holds, so an id of 0 is the only failure signal and cancels the run.
                IsCancelled = parameters.HeaderId == 0;

                //Save some extra method parameters that are configured in the configuration
                //menu and not part of the actual method
                if (!IsCancelled)
                    SaveOtherDataPoints(parameters);

                S21_Delay s21;

                // Save a new method
                try
                {
                    // The data source is built even when the header failed, but the method is
                    // saved only while the run is still live; an exception from either cancels the
                    // run and becomes the error text.
                    MethodDataSource dataSource = new MethodDataSource("BrivabexSQL2015Entities", parameters.HeaderId);
                    if (!IsCancelled)
                        dataSource.SaveMethod(parameters.Method);
                }
                catch (Exception ex)
                {
                    DebugLog.WriteToLog(Paths.Current.Logs, ex);
                    SetError(ex.Message);
                    IsCancelled = true;
                }

                // Run the analysis
                if (!IsCancelled && !PerformWork(new S01_ZoneHeatUp(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                if (!IsCancelled && !PerformWork(new S02_WaitGCReady(_Core,
                                                                        parameters),
                                                                        OnCallBack))
                {
                    IsCancelled = true;
                }

                if (!IsCancelled && !PerformWork(new S03_CoolM1M2(_Core,
                                                                     parameters),
                                                                     OnCallBack))
                {
                    IsCancelled = true;
                }

                //Step 4  - Select Int Std
                //Step 5 and 5B should be skipped
                //if Int Std is 0.  
                if (parameters.SequenceItem.IntStdVolume > 0)
                {
                    // Reached only when the internal standard volume is positive; a volume of 0
                    // skips flush, trap and bleed together, and within the block each step still
                    // stops at the first cancel.
                    if (!IsCancelled && !PerformWork(new S04_IntStdFlush(_Core,
                                                                            parameters),
                                                                            OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    if (!IsCancelled && !PerformWork(new S05_IntStdTrap(_Core,
                                                                           parameters),
                                                                           OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    if (!IsCancelled && !PerformWork(new S05B_IntStdBleed(_Core,
                                                                             parameters),
                                                                             OnCallBack))
                    {
                        IsCancelled = true;
                    }
                }

                //Step 6  - Select Cal Std
                //Step 7 and 7B should be skipped
                //if Cal Std is 0.  
                if (parameters.SequenceItem.CalStdVolume > 0)
                {
                    // Same pattern for the calibration standard: a CalStdVolume of 0 skips all
                    // three steps; otherwise they run in order until one fails.
                    if (!IsCancelled && !PerformWork(new S06_CalStdFlush(_Core,
                                                                            parameters),
                                                                            OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    if (!IsCancelled && !PerformWork(new S07_CalStdTrap(_Core,
                                                                           parameters),
                                                                           OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    if (!IsCancelled && !PerformWork(new S07B_CalStdBleed(_Core,
                                                                             parameters),
                                                                             OnCallBack))
                    {
                        IsCancelled = true;
                    }
                }

                //Step 8 Select Sample
                //Step 9 and 9B should be skipped
                //if Sample is 0.
                if (parameters.SequenceItem.SampleVolume > 0)
                {
                    // With a positive sample volume the flush always runs first; if
                    // IsSampleErrored is set by then, trap and bleed are skipped without
                    // cancelling the run.
                    if (!IsCancelled && !PerformWork(new S08_SampleFlush(_Core,
                                                                            parameters),
                                                                            OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    // From here on, a run with IsSampleErrored set skips the trap, helium flush,
                    // preheat and transfer steps. It still reaches the GC-ready wait, inject,
                    // bake-out and delay steps, which do not test the flag.
                    if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S09_SampleTrap(_Core,
                                                                           parameters),
                                                                           OnCallBack))
                    {
                        IsCancelled = true;
                    }

                    if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S09B_SampleBleed(_Core,
                                                                           parameters),
                                                                           OnCallBack))
                    {
                        IsCancelled = true;
                    }
                }

                //Step 10 - Select Flush
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S10_HeliumFlush(_Core,
                                                                        parameters),
                                                                        OnCallBack))
                {
                    IsCancelled = true;
                }

                //Step 11 - Flush w/ Helium
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S11_HeliumTrap(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                // Run M1 pre heat step
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S12_PreHeat_M1(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                //M1 to M2 trap
                if (parameters.Method.M1M2Volume > 0)
                {
                    // Run the analysis
                    if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S13_M1_To_M2(_Core,
                                                                           parameters),
                                                                           OnCallBack))
                    {
                        // A cancel here also skips the DAC save below; when IsSampleErrored
                        // skipped this transfer instead, the DAC save still runs with whatever
                        // M1M2PVEndingDAC holds.
                        IsCancelled = true;
                    }

                    // Get or save DAC value
                    if(!IsCancelled)
                    {
                        //M1M2DACHelper stores the value saved or the suggested value
                        M1M2DACHelper.SaveDAC(MethodTypes.CTD, 
                                              parameters.M1M2PVEndingDAC);
                    }
                }

                // Runs whether or not the sample errored, like the inject step that follows.
                if (!IsCancelled && !PerformWork(new S14_WaitGCReady(_Core,
                                                                        parameters),
                                                                        OnCallBack))
                {
                    IsCancelled = true;
                }

                // Run M3 cool step
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S15_CoolM3(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                // Run M2 pre heat step
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S16_PreHeat_M2(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                // Run the M2 to M3 transfer step
                if (!IsCancelled && !parameters.IsSampleErrored && !PerformWork(new S17_M2_To_M3(_Core,
                                                                       parameters),
                                                                       OnCallBack))
                {
                    IsCancelled = true;
                }

                // Run the inject step
                if (!IsCancelled && !PerformWork(new S18_Inject(_Core,
                                                                   parameters),
                                                                   OnCallBack))
                {
                    IsCancelled = true;
                }

                //Set inject time in sequence model
                SaveInjectionTime(parameters);

                // Step 19 is an optional sample flush of the next step, step 20 will bake out the manifold 
                if (parameters.Method.IsStep19Enabled)
                {
                    // Pre-flush next sample if available
                    if (_Core.SequenceViewModel.GetHasQueuedOrRepeatItems())
                    {
                        // Only the first queued or repeat item is considered for the pre-flush.
                        SequenceItem nextItem = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();

                        // Checks if the next sample is valid for a pre-flush step
                        if ((nextItem.Tray == TrayTypes.T || ((nextItem.Tray == TrayTypes.A || nextItem.Tray == TrayTypes.B)
                            && _Core.Communication.Is7650Communicating)) && nextItem.SampleVolume > 0)
                        {
                            // The next item is eligible when it is on tray T, or on tray A or B
                            // while Is7650Communicating is true, and it has a positive sample
                            // volume; for example, a tray A item with volume 50 is skipped while
                            // that link is down. Its parameters use the Core's live configuration,
                            // a method loaded from the next item's own file and a shallow clone of
                            // that item.
                            CtdParameters nextParameters = new CtdParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(),
                                                                             ProcessStatusPublisher);

                            nextParameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();

                            CtdMethodViewModel nextMethodViewModel = new CtdMethodViewModel();

                            nextMethodViewModel.LoadFromPath(nextItem.MethodName);

                            nextParameters.Method = nextMethodViewModel.ShallowCloneOfUnderLyingModel();

                            nextParameters.SequenceItem = nextItem.ShallowClone();

                            // Run without OnCallBack, so this process saves no QAQC records for
                            // the pre-flush.
                            S19_SampleFlushB s19 = new S19_SampleFlushB(_Core, nextParameters);

                            // A run that is already cancelled skips the pre-flush and stays
                            // cancelled, leaving _IsSampleInOven and the next item unchanged; on
                            // success the original queued item, not its clone, is disabled.
                            if (IsCancelled || !PerformWork(s19))
                            {
                                IsCancelled = true;
                            }
                            else
                            {
                                // Determine if sample prep is valid
                                _IsSampleInOven = s19.IsSampleInOven;

                                // Set next sample to disabled
                                nextItem.IsEnabled = false;
                            }
                        }
                        else
                        {
                            // A next item that is not eligible clears the flag, as an empty queue
                            // does below.
                            _IsSampleInOven = false;
                        }
                    }
                    else
                    {
                        _IsSampleInOven = false;
                    }
                }

                //Step 20  - Bake out
                if (!IsCancelled && !PerformWork(new S20_BakeOut(_Core,
                                                                    parameters),
                                                                    OnCallBack))
                {
                    IsCancelled = true;
                }

                //Step 21 - Focuser bake out delay
                s21 = new S21_Delay(_Core, parameters);

                // Step 21 runs in every uncancelled case; these settings only decide how it is
                // configured.
                if (parameters.Method.IsFocuserBakeOutEnabled)
                {
                    if(parameters.SequenceItem.InjectTime.HasValue)
                    {
                        // When the next queued or repeat item is a blank, step 21 itself carries
                        // the focuser bake-out durations. Otherwise the item and a clone of the
                        // method are left on Core, and a System.Threading.Timer calls
                        // M3FocuserBakeRunTime at once and then every 1000 ms with _M3AutoEvent as
                        // its state.
                        if(_Core.SequenceViewModel.GetFirstQueuedOrRepeatItem().IsBlank())
                        {
                            s21.FocuserBakeOutDuration = parameters.Method.FocuserBakeOutDuration;
                            s21.FocuserBakeOutDelayDuration = parameters.Method.FocuserBakeOutDelayDuration;
                        }
                        else
                        {
                            // Store the current sequence item for use in the callback
                            _Core._M3FocuserBakeItem = parameters.SequenceItem;

                            // Store the focuser bake out method for use in the callback
                            _Core._M3FocuserMethod = parameters.Method.ShallowClone();

                            // Start the repetitive timer to manage when to perform Step 21 during the analysis
                            _Core._M3Tmr = new Timer(_Core.M3FocuserBakeRunTime, _Core._M3AutoEvent, 0, 1000);
                        }
                    }
                }

                // Runs whether or not the durations were assigned above.
                if (!IsCancelled && !PerformWork(s21,
                                                    OnCallBack))
                {
                    IsCancelled = true;
                }

                // Update sequence end time
                parameters.SequenceItem.EndTime = DateTime.Now;
            }

            // Finish
            CleanUp(IsCancelled, parameters.SequenceItem);

            parameters = null;

            return IsCancelled;
        }
        #endregion

        #region Private Support...
        /// <summary>
        /// Maps the outcome onto the item: any cancel becomes Canceled; otherwise StopPending goes
        /// back to Queue, the combined Error, Retry and StopPending value stays as it is, and any
        /// other status is left untouched. The status text is cleared in every case.
        /// </summary>
        private void CleanUp(bool isCancelled,
                             SequenceItem item)
        {
            if (isCancelled)
            {
                // STOPPPED
                item.Status = SequenceStatus.Canceled;
            }
            else
            {
                if (item.Status == SequenceStatus.StopPending)
                {
                    // Stop pending is the command to place the sample back in the queue, queued
                    item.Status = SequenceStatus.Queue;
                }
                else if (item.Status == (SequenceStatus.Error | SequenceStatus.Retry | SequenceStatus.StopPending))
                {
                    // Action was to mark the item failed and stop analysis
                    item.Status = (SequenceStatus.Error | SequenceStatus.Retry | SequenceStatus.StopPending);
                }
            }

            SetStatus(string.Empty);
        }

        /// <summary>
        /// Throws with the view model's FileErrorMessage when the method cannot be loaded from
        /// item.MethodName. Configuration comes from a freshly loaded default file rather than the
        /// Core's view model, while the temperatures are a shallow clone taken from the Core.
        /// </summary>
        private CtdParameters CreateParameters(SequenceItem item)
        {
            CtdMethodViewModel methodViewModel = new CtdMethodViewModel();

            if (!methodViewModel.LoadFromPath(item.MethodName))
                throw new Exception(methodViewModel.FileErrorMessage);

            ConfigurationViewModel configurationViewModel = new ConfigurationViewModel();

            configurationViewModel.LoadDefaultFile();

            CtdParameters parameters = new CtdParameters(configurationViewModel.ShallowCloneOfUnderLyingModel(),
                                                                  ProcessStatusPublisher);

            parameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();
            parameters.SequenceItem = item;
            parameters.Method = methodViewModel.ShallowCloneOfUnderLyingModel();

            return parameters;
        }

        /// <summary>
        /// Logs the exception, sets the error text and returns false when the heated-sample check
        /// throws; a method without a heated sample always passes.
        /// </summary>
        private bool IsAnalysisValidDueToMethod(CtdParameters parameters)
        {
            //If returning false, the process stops immediately without any
            //cleanup so it's up to the step that returns false to ensure any
            //error status messages are set
            try
            {
                if (parameters.Method.IsSampleHeated)
                    IsHeatedSampleValid(parameters);
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex);

                SetError(ex.Message);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Either returns true or throws, and the caller relies only on the exception: error 113
        /// comes from IsPositionValid, error 114 from here. For example, a heated method with
        /// SampleVolume 0 and IntStdVolume 10 passes the position check through the standard volume
        /// but fails IsVolValid, so it throws 114.
        /// </summary>
        private bool IsHeatedSampleValid(CtdParameters parameters)
        {
            bool IsPosValid = IsPositionValid(parameters);

            bool IsVolValid = parameters.SequenceItem.SampleVolume > 0;

            bool IsSampHeated = parameters.Method.IsSampleHeated;

            bool IsOvenTypeValid = parameters.Configuration.OvenType != Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Disabled;

            if (IsPosValid && IsSampHeated && IsOvenTypeValid && IsVolValid)
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(114));
        }

        /// <summary>
        /// Fails, by throwing error 109, only when the method name is null or empty; the method
        /// file itself is checked later in CreateParameters.
        /// </summary>
        private bool IsMethodValid(SequenceItem item)
        {
            if (!String.IsNullOrEmpty(item.MethodName))
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(109));
        }

        /// <summary>
        /// A sample counts only with a positive volume and a non-empty position, but a positive
        /// internal or calibration standard volume is enough on its own. For example, SampleVolume
        /// 20 with an empty Position and IntStdVolume 5 passes; with nothing valid it throws error
        /// 113.
        /// </summary>
        private bool IsPositionValid(CtdParameters parameters)
        {
            if ((parameters.SequenceItem.SampleVolume > 0) && !String.IsNullOrEmpty(parameters.SequenceItem.Position))
                return true;

            if (parameters.SequenceItem.IntStdVolume > 0)
                return true;

            if (parameters.SequenceItem.CalStdVolume > 0)
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(113));
        }

        /// <summary>
        /// Passed to PerformWork for the logged steps; the cast throws if the callback receives
        /// anything other than a CtdStepBase.
        /// </summary>
        private void OnCallBack(object obj)
        {
            CtdStepBase step = (CtdStepBase)obj;

            SaveData(step);
        }

        /// <summary>
        /// Publishes a newly built CTD step list with 0 as the second argument; nothing is
        /// published when EventAggregator is null.
        /// </summary>
        private void PublishStepItems(CtdParameters parameters)
        {
            //Publish step items
            EventAggregator?.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(CtdStepItemFactory.Create(), 0));
        }

        /// <summary>
        /// Inserts one Header row in its own context and returns its HeaderId; validation and other
        /// save errors are logged and swallowed, so the caller sees a failure only through the
        /// returned id.
        /// </summary>
        private long CreateHeader(CtdParameters parameters)
        {
            using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                SequenceItem item = parameters.SequenceItem;

                Header header = new Header();

                header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.CTD);

                // Header in calculation and report
                header.SequenceID = item.SequenceID;

                // An item without a SequenceID falls back to the sequence file name when one is
                // set; with neither, the header keeps the item's null or empty value.
                if ((string.IsNullOrEmpty(item.SequenceID)) && (!string.IsNullOrEmpty(_Core.SequenceViewModel.FileName)))
                {
                    // When sequence is not started, create the new if not set already
                    header.SequenceID = _Core.SequenceViewModel.FileName;
                }

                // A new GUID is generated on each call, so every header gets a distinct value.
                header.UniqueGuid = Guid.NewGuid().ToString();

                header.SampleName = item.Name;
                header.Tray = Enum.GetName(typeof(TrayTypes), item.Tray);
                header.Position = item.Position;
                header.InternalStandardVolume = item.IntStdVolume;
                header.CalibrationStandardVolume = item.CalStdVolume;
                header.SampleVolume = item.SampleVolume;
                header.StartTime = item.StartTime.Value;
                header.MethodName = item.MethodName;
                header.SoftwareVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();

                if (string.IsNullOrEmpty(_Core.ConfigurationViewModel.InstrumentID))
                {
                    header.SystemID = "1";
                }
                else
                {
                    header.SystemID = _Core.ConfigurationViewModel.InstrumentID;
                }

                header.SerialNumber = string.Empty;

                // Stored as the enum's numeric value, not its name; for example, an inlet whose
                // value is 2 is stored as "2".
                header.Inlet = ((int)item.Inlet).ToString();

                // Autosampler fields are filled only for trays other than T; otherwise they stay
                // empty.
                if (item.Tray != TrayTypes.T)
                {
                    header.AutoSampler = _Core.ConfigurationViewModel.GetInletType(item.Inlet).GetDisplayName();
                    header.AutoSamplerPosition = item.PositionName;
                }

                entities.Headers.Add(header);

                try
                {
                    entities.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException dbException)
                {
                    DebugLog.WriteToLog(Paths.Current.Logs, dbException);

                    //List of validation errors
                    List<string> list = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(dbException, true);
                }
                catch (Exception ex)
                {
                    DebugLog.WriteToLog(Paths.Current.Logs, ex);

                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                }

                //Return the header ID
                return header.HeaderId;
            }
        }

        /// <summary>
        /// Stores a finished step's QAQC records under the run's header; any record whose HeaderId
        /// is still 0 is left out. All records go in one SaveChanges, and any error is logged and
        /// swallowed, so a failed save never cancels the analysis.
        /// </summary>
        private void SaveData(MainStepBase<CtdParameters, CtdMethodModel> step)
        {
            try
            {
                using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    if (step.QAQCModel.ZoneTemperature.HeaderId != 0)
                    {
                        entities.ZoneTemperatures.Add(step.QAQCModel.ZoneTemperature);
                    }

                    if (step.QAQCModel.Flow.HeaderId != 0)
                    {
                        entities.Flows.Add(step.QAQCModel.Flow);
                    }

                    if (step.QAQCModel.ASRotary.HeaderId != 0)
                    {
                        entities.ASRotaries.Add(step.QAQCModel.ASRotary);
                    }

                    if (step.QAQCModel.AS7650.HeaderId != 0)
                    {
                        entities.AS7650.Add(step.QAQCModel.AS7650);
                    }

                    if (step.QAQCModel.RotaryValvePosition.HeaderId != 0)
                    {
                        entities.RotaryValvePositions.Add(step.QAQCModel.RotaryValvePosition);
                    }

                    if (step.QAQCModel.Event.HeaderId != 0)
                    {
                        entities.Events.Add(step.QAQCModel.Event);
                    }

                    //Save changes
                    entities.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbException)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, dbException);

                //List of validation errors
                List<string> list = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(dbException, true);
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex);

                string msg = ex.Message;
            }
        }
        /// <summary>
        /// Writes the item's InjectTime onto the run's header row, or does nothing when no row has
        /// that HeaderId. PerformProcess calls it after the inject step whether or not a step
        /// cancelled, and database errors here are not caught.
        /// </summary>
        private void SaveInjectionTime(CtdParameters parameters)
        {
            if (parameters == null)
                return;

            using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                Header hdr = entities.Headers.Where(x => x.HeaderId == parameters.HeaderId).FirstOrDefault();
                
                if (hdr != null)
                {
                    hdr.InjectTime = parameters.SequenceItem.InjectTime;
                    entities.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Adds one OtherDataPoint with type id 1 that holds the configuration's continue-on-error
        /// flag as the text "True" or "False". Failures are swallowed, and only non-validation ones
        /// are logged.
        /// </summary>
        private void SaveOtherDataPoints(CtdParameters parameters)
        {
            long headerId = parameters.HeaderId;

            try
            {
                using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    OtherDataPoint data = new OtherDataPoint();

                    data.HeaderId = headerId;
                    data.OtherDataPointTypeId = 1;
                    data.Value = parameters.Configuration.IsContinueOnErrorEnabled.ToString();

                    entities.OtherDataPoints.Add(data);

                    entities.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbException)
            {
                //List of validation errors
                List<string> list = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(dbException, true);
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex);

                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }
        #endregion
    }
}
