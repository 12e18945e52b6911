/*
 * Runs one CTS sequence item from validation to bakeout. It checks the item, then builds a
 * CtsParameters bundle from a freshly loaded configuration file and method file. It writes a
 * header row and then runs a fixed chain of step objects through PerformWork. A single isCancelled
 * flag carries any failure forward, so once a step fails none of the later gated steps run.
 * parameters.IsSampleErrored, which this class only reads, skips the sample-specific trap and
 * transfer work but lets the inlet, injection and bakeout steps continue. Steps run with
 * OnCallBack have their QA/QC records written to the database, and CleanUp maps the outcome onto
 * the item's SequenceStatus.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.Support;
using Belrador.Common.Globalization.Dictionaries;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.Timers;
using Belrador.MVVM.ViewModels.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core;
using Brivabex.Modules.Cts.Process.Parameters;
using Brivabex.Modules.Cts.Process.Steps;
using Brivabex.Modules.Methods.Models;
using Brivabex.Modules.Methods.ViewModels.Cts;
using Brivabex.Modules.Sequence.Models;
using Header = Belrador.Common.Data.E7200.Header;

namespace Brivabex.Modules.Cts.Process
{
    internal sealed class CtsProcess : ProcessBase
    {
        #region members

        /// <summary>
        /// Instrument core handed to every step; this class also reads its sequence, configuration,
        /// temperature and communication state.
        /// </summary>
        private readonly Core _Core;

        #endregion

        #region constructor

        internal CtsProcess (Prism.Events.IEventAggregator eventAggregator, Core core) : base(eventAggregator, "CtsProcess", "Default", true)
        {
            _Core = core;
        }

        #endregion

        #region methods

        #region private

        /// <summary>
        /// Fails when either inlet reports Is7032 or inlet one reports Is7410, recording the text
        /// through SetError; it returns false rather than throwing, so PerformProcess simply sets
        /// isCancelled.
        /// </summary>
        private bool IsInletValid (CtsParameters parameters)
        {
            if (parameters.Configuration.InletOneValue.Is7032() ||
                parameters.Configuration.InletTwoValue.Is7032() ||
                parameters.Configuration.InletOneValue.Is7410())
            {
                SetError("Invalid Inlet Configuration.");
                return false;
            }

            return true;
        }

        #endregion

        #region protected

        /// <summary>
        /// Called by ProcessBase with the SequenceItem boxed as obj; returns true when the run was
        /// cancelled or failed and false when it completed. Exceptions thrown by IsMethodValid,
        /// CreateParameters or SaveInjectionTime are not caught here and leave before CleanUp runs.
        /// </summary>
        protected override bool PerformProcess (object obj)
        {
            var isCancelled = false;

            //Init
            SetStatus(string.Empty);
            // Clears status and error text left from a previous run so only this run's messages
            // show.
            SetError(string.Empty);
            var item = (SequenceItem) obj;

            // IsMethodValid throws for an empty method name instead of returning false, so this
            // line either passes or exits the method.
            isCancelled = isCancelled || !IsMethodValid(item);
            // Built before the cancel check because CleanUp reads parameters.SequenceItem on every
            // path that reaches the end.
            var parameters = CreateParameters(item);
            // The || short-circuits, so once the run is cancelled this check and its SetError are
            // skipped and the first error message is kept.
            isCancelled = isCancelled || !IsInletValid(parameters);
            // Published before the heated-sample check, so subscribers get the step list even when
            // that check cancels the run.
            PublishStepItems(parameters);
            // Only checks anything when the method heats the sample; exceptions inside are turned
            // into SetError and false.
            isCancelled = isCancelled || !IsAnalysisValidDueToMethod(parameters);

            if (isCancelled == false)
            {
                // The header must exist before the data points and method copy are saved, because
                // both are keyed by parameters.HeaderId. CreateHeader catches its own save errors,
                // so a 0 id is the only failure signal and it stops every following step.
                parameters.HeaderId = CreateHeader(parameters);
                isCancelled = parameters.HeaderId == 0;

                if (!isCancelled)
                    SaveOtherDataPoints(parameters);

                // Stores a copy of the method settings against this run's header.
                if (!isCancelled)
                    new MethodDataSource("BrivabexSQL2015Entities", parameters.HeaderId).SaveMethod(parameters.Method);

                #region steps

                //Zone Heat Up
                if (isCancelled == false &&
                    PerformWork(new S01_ZoneHeatUp(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Wait for GC 
                if (isCancelled == false &&
                    PerformWork(new S02_WaitGCReady(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Cool M1 M2
                if (isCancelled == false &&
                    PerformWork(new S03_CoolM1M2(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                // Every step block in this region follows one pattern: it runs only while
                // isCancelled is false, and a false result from PerformWork sets isCancelled.
                // Blocks wrapped in a volume check are skipped outright when that volume is 0,
                // without cancelling.
                if (isCancelled == false &&
                    PerformWork(new S03B_FlushM2(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Internal Standard
                if (parameters.SequenceItem.IntStdVolume > 0)
                {
                    // Flush Internal Standard
                    if (isCancelled == false &&
                        PerformWork(new S04_IntStdFlush(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;

                    // Trap Internal Standard
                    if (isCancelled == false &&
                        PerformWork(new S05_IntStdTrap(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;
                }

                //Calibration Standard
                if (parameters.SequenceItem.CalStdVolume > 0)
                {
                    // Flush Calibration Standard
                    if (isCancelled == false &&
                        PerformWork(new S06_CalStdFlush(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;

                    // Trap Calibration Standard
                    if (isCancelled == false &&
                        PerformWork(new S07_CalStdTrap(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;
                }

                //Sample
                if (parameters.SequenceItem.SampleVolume > 0)
                {
                    // Flush
                    if (isCancelled == false &&
                        PerformWork(new S08A_XferLineFlush(_Core, parameters)) == false)
                        isCancelled = true;

                    // Flush
                    if (isCancelled == false &&
                        PerformWork(new S08B_SampleFlush(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;

                    //Concentrate Sample
                    if (isCancelled == false &&
                        parameters.IsSampleErrored == false &&
                        PerformWork(new S09_SampleTrap(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;
                }

                //Helium Flush
                if (parameters.Method.FlushVolume > 0)
                {
                    // Flush
                    if (isCancelled == false &&
                        parameters.IsSampleErrored == false &&
                        PerformWork(new S10_HeliumFlush(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;

                    // Trap
                    if (isCancelled == false &&
                        parameters.IsSampleErrored == false &&
                        PerformWork(new S11A_HeliumTrap(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;
                }

                //Preheat M1
                if (isCancelled == false &&
                    parameters.IsSampleErrored == false &&
                    PerformWork(new S12A_M1Preflush(_Core, parameters)) == false)
                    isCancelled = true;

                // S12A, S12AA and S12B run without OnCallBack, so no QA/QC rows are written for
                // them.
                if (isCancelled == false &&
                    parameters.IsSampleErrored == false &&
                    PerformWork(new S12AA_AirWaterEvac(_Core, parameters)) == false)
                    isCancelled = true;

                if (isCancelled == false && parameters.IsSampleErrored == false &&
                    PerformWork(new S12B_CoolPurgeM1(_Core, parameters)) == false)
                    isCancelled = true;

                // From here on, IsSampleErrored gates the M1 and M2 work. The GC wait, inlet
                // flush, pressure reduction, inject and bakeout steps below ignore that flag, so
                // they still run after a sample error.
                if (isCancelled == false &&
                    parameters.IsSampleErrored == false &&
                    PerformWork(new S12C_PreHeatM1(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Transfer M1 to M2

                if (parameters.Method.M1M2Volume > 0)
                {
                    // The whole transfer block, including the DAC save and the water-elimination
                    // steps, is entered only when the method's M1M2Volume is positive.
                    if (isCancelled == false &&
                        parameters.IsSampleErrored == false &&
                        PerformWork(new S13_M1_To_M2(_Core, parameters), OnCallBack) == false)
                        isCancelled = true;

                    // Saves M1M2PVEndingDAC under the CTS method type. It is gated only by
                    // isCancelled, so it also runs when IsSampleErrored skipped S13.
                    if (isCancelled == false)
                        M1M2DACHelper.SaveDAC(MethodTypes.CTS, parameters.M1M2PVEndingDAC);

                    //Pre-Desorb H2O
                    if (parameters.Method.IsM2PreDesorbH2OEliminationEnabled == true)
                    {
                        // Both pre-desorb water steps need the method flag set as well as a
                        // positive M1M2Volume.
                        if (isCancelled == false &&
                            parameters.IsSampleErrored == false &&
                            PerformWork(new S13B_M2BallisticHeat(_Core, parameters), OnCallBack) == false)
                            isCancelled = true;

                        // Trap
                        if (isCancelled == false &&
                            parameters.IsSampleErrored == false &&
                            PerformWork(new S13C_M2_H2O_Purge(_Core, parameters), OnCallBack) == false)
                            isCancelled = true;

                    }
                }

                //Wait for GC
                if (isCancelled == false &&
                    PerformWork(new S14A_WaitGCReady(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Flush Inlet  
                if (isCancelled == false &&
                    PerformWork(new S14B_InletFlush(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Reduce Pressure
                if (isCancelled == false &&
                    PerformWork(new S14C_ReducePressure(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                // M2 preheat and hold are the last steps skipped for an errored sample; injection
                // below still runs.
                if (isCancelled == false &&
                    parameters.IsSampleErrored == false &&
                    PerformWork(new S15_PreHeatM2(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Hold
                if (isCancelled == false &&
                    parameters.IsSampleErrored == false &&
                    PerformWork(new S16_M2Hold(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //go to Inject Position
                if (isCancelled == false &&
                    PerformWork(new S17_Inject(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                // Runs whether or not a step failed, once initial validation passed. Unlike the
                // other database helpers it has no catch, so a database error here propagates out
                // before CleanUp.
                SaveInjectionTime(parameters);

                // Perform Sample Flush on 2nd sample
                if (_Core.SequenceViewModel.GetHasQueuedOrRepeatItems())
                {
                    // Only the first queued or repeat item is considered, so at most one following
                    // sample is pre-flushed per run. Tray T always qualifies, while trays A and B
                    // qualify only while the 7650 is communicating.
                    var nextItem = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();

                    // Check if next item is A,B,or T
                    if (nextItem.Tray == TrayTypes.T ||
                        ((nextItem.Tray == TrayTypes.A || 
                          nextItem.Tray == TrayTypes.B) &&
                          _Core.Communication.Is7650Communicating))
                    {
                        // Check if there is another sample
                        if (nextItem.SampleVolume > 0)
                        {
                            // Taken from S08A and modified to suit
                            var nextQueuedParameters = new CtsParameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                            // The next item's parameters come from the live ConfigurationViewModel
                            // and temperatures rather than the default configuration file used by
                            // CreateParameters. HeaderId is never set because S18 runs without
                            // OnCallBack.
                            nextQueuedParameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();

                            var nextMethodViewModel = new CtsMethodViewModel();
                            // Loads the next item's own method so the flush follows that sample's
                            // settings, not the current run's.
                            nextMethodViewModel.LoadFromPath(nextItem.MethodName);

                            nextQueuedParameters.Method = nextMethodViewModel.ShallowCloneOfUnderLyingModel();
                            nextQueuedParameters.SequenceItem = nextItem.ShallowClone();

                            // The step is constructed even after a failure, but it is only
                            // executed while isCancelled is still false.
                            var ssflush = new S18_SampleFlush(_Core, nextQueuedParameters);
                            if (isCancelled == false)
                            {
                                // On success the queued item is disabled through IsEnabled =
                                // false. On failure this run is cancelled and the next item stays
                                // enabled.
                                if (PerformWork(ssflush) == false)
                                    isCancelled = true;
                                else
                                {
                                    // Mark as disabled
                                    nextItem.IsEnabled = false;
                                }
                            }
                        }
                        else
                        {
                            // Moving to second sample was going to be an error, just skip and leave queued
                        }
                    }
                    else
                    {
                        // 7650 not connected, skip. Causes Tray WarmUp if it was processed, but that shouldn't hurt anything
                    }
                }
                else
                {
                    // no queued after current, must be last, nothing more to do
                }

                //back to standby, idle  Bakeout
                if (isCancelled == false &&
                    PerformWork(new S19_BakeOut(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                //Inlet Bakeout
                if (isCancelled == false &&
                    PerformWork(new S20A_BakeOut(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                // S19, S20A, S20B and S21 run in that order, and each one is skipped once an
                // earlier step has failed.
                if (isCancelled == false &&
                    PerformWork(new S20B_BakeOut(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;
                
                //Delay
                if (isCancelled == false &&
                    PerformWork(new S21_Delay(_Core, parameters), OnCallBack) == false)
                    isCancelled = true;

                // EndTime is stamped even when a step failed, provided initial validation passed.
                // Runs cancelled before the step region get no EndTime here.
                parameters.SequenceItem.EndTime = DateTime.Now;

                #endregion
            }

            // Reached after both validation failures and normal completion, so either outcome is
            // mapped to a status.
            CleanUp(isCancelled, parameters.SequenceItem);
            parameters = null;

            return isCancelled;
        }

        /// <summary>
        /// A cancelled run becomes Error. Otherwise Warning is kept, Finishing becomes Completed,
        /// and Running or any other status is left as it was. The status text is cleared in every
        /// case.
        /// </summary>
        private void CleanUp (bool isCancelled, SequenceItem item)
        {
            if (isCancelled)
            {
                item.Status = SequenceStatus.Error;
            }
            else
            {
                if (item.Status != SequenceStatus.Warning)
                {
                    if (item.Status == SequenceStatus.Finishing)
                    {
                        item.Status = SequenceStatus.Completed;
                    }
                    else if (item.Status == SequenceStatus.Running)
                    {
                        item.Status = SequenceStatus.Running;
                    }
                }
            }

            SetStatus(string.Empty);
        }

        /// <summary>
        /// Loads a new ConfigurationViewModel from its default file on every run instead of using
        /// _Core.ConfigurationViewModel, then loads the item's method file. A failed method load
        /// throws with the view model's FileErrorMessage. The starting DAC is 0, and the item is
        /// assigned directly, so later status and time changes land on the queued item.
        /// </summary>
        private CtsParameters CreateParameters (SequenceItem item)
        {
            var configurationViewModel = new Modules.Configuration.ViewModels.ConfigurationViewModel();
            configurationViewModel.LoadDefaultFile();
            var methodViewModel = new CtsMethodViewModel();

            if (methodViewModel.LoadFromPath(item.MethodName) == false)
                throw new Exception(methodViewModel.FileErrorMessage);

            byte dac = (byte)0;

            var parameters = new CtsParameters(configurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher)
            {
                Method = methodViewModel.ShallowCloneOfUnderLyingModel(), SequenceItem = item, Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel(), M1M2PVStartingDAC = dac
            };

            return parameters;
        }

        /// <summary>
        /// Turns any exception from IsHeatedSampleValid into a SetError message and a false result.
        /// A method that does not heat the sample is accepted without further checks.
        /// </summary>
        private bool IsAnalysisValidDueToMethod(CtsParameters parameters)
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
        /// Passes only if the position is valid, a sample volume is present, heating is enabled and
        /// an oven type other than Disabled is configured; any miss throws error 114.
        /// IsPositionValid can throw error 113 first, and that message is the one shown. Example: a
        /// heated method with SampleVolume 0 and CalStdVolume 5 passes IsPositionValid but fails
        /// here on hasSampleVolume.
        /// </summary>
        private bool IsHeatedSampleValid(CtsParameters parameters)
        {
            var isValidPosition = IsPositionValid(parameters);
            var hasSampleVolume = parameters.SequenceItem.SampleVolume > 0;
            var isSampleHeatedEnabled = parameters.Method.IsSampleHeated;
            var isOven7100Installed = parameters.Configuration.OvenType != Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Disabled;

            if (isValidPosition && isSampleHeatedEnabled && isOven7100Installed && hasSampleVolume)
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(114));
        }

        /// <summary>
        /// Returns true for any non-empty method name and throws error 109 otherwise.
        /// </summary>
        private bool IsMethodValid(SequenceItem item)
        {
            if (string.IsNullOrEmpty(item.MethodName) == false)
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(109));
        }

        /// <summary>
        /// Accepts a sample that has a non-empty position, or any item with a positive internal or
        /// calibration standard volume; anything else throws error 113. For example, SampleVolume
        /// 10 with an empty Position still passes if IntStdVolume is 2.
        /// </summary>
        private bool IsPositionValid(CtsParameters parameters)
        {
            // Sample Tray Valid
            if (parameters.SequenceItem.SampleVolume > 0 &&
                string.IsNullOrEmpty(parameters.SequenceItem.Position) == false)
                return true;

            //position is ok, next check for tray
            if (parameters.SequenceItem.IntStdVolume > 0)
                return true;

            if (parameters.SequenceItem.CalStdVolume > 0)
                return true;

            throw new Exception(ErrorDictionary.GetErrorMessage(113));
        }

        #region event handlers

        /// <summary>
        /// Passed to PerformWork for most steps. The object must be a CtsStepBase or the cast
        /// throws, and its QA/QC records are written through SaveData.
        /// </summary>
        private void OnCallBack (object obj)
        {
            var step = (CtsStepBase) obj;
            SaveData(step);
        }

        #endregion

        #region publish

        /// <summary>
        /// Publishes the CTS step list from CtsStepItemFactory with 0 as the second argument;
        /// nothing is published when EventAggregator is null.
        /// </summary>
        private void PublishStepItems (CtsParameters parameters)
        {
            var eventAggregator = EventAggregator;
            eventAggregator?.GetEvent<StepItemsAddedEvent>().Publish(
                new StepItemsAddedEventArgs(CtsStepItemFactory.Create(), 0)
            );
        }

        #endregion

        #region database

        /// <summary>
        /// Creates the header row that later data points, the method copy and the injection time
        /// refer to, and returns its HeaderId.
        /// </summary>
        private long CreateHeader (CtsParameters parameters)
        {
            using (var context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                var item = parameters.SequenceItem;
                var header = new Header();
                
                // Set Run Type and ID
                if (parameters.SequenceItem.RunType == "CTD3")
                {
                    // Only the five listed RunType strings are mapped; any other value leaves
                    // RunTypeId at its default.
                    header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.CTD);
                }
                else if (parameters.SequenceItem.RunType == "MPT3")
                {
                    header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.MPT);
                }
                else if (parameters.SequenceItem.RunType == "MIL3")
                {
                    header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.MIL);
                }
                else if (parameters.SequenceItem.RunType == "LP13")
                {
                    header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.LP1);                    
                }
                else if (parameters.SequenceItem.RunType == "CTS")
                {
                    header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.CTS);
                }

                header.SequenceID = item.SequenceID;
                // An item without a SequenceID falls back to the loaded sequence's file name, when
                // that name is not empty.
                if (string.IsNullOrEmpty(item.SequenceID) && !string.IsNullOrEmpty(_Core.SequenceViewModel.FileName))
                {
                    header.SequenceID = _Core.SequenceViewModel.FileName;
                }
                header.UniqueGuid = Guid.NewGuid().ToString();
                header.SampleName = item.Name;
                header.Tray = Enum.GetName(typeof(TrayTypes), item.Tray);
                header.Position = item.Position;
                header.InternalStandardVolume = item.IntStdVolume;
                header.CalibrationStandardVolume = item.CalStdVolume;
                header.SampleVolume = item.SampleVolume;
                // StartTime must already be set on the item; Nullable.Value throws
                // InvalidOperationException when it is null.
                header.StartTime = item.StartTime.Value;
                header.MethodName = item.MethodName;
                header.SoftwareVersion = (Assembly.GetEntryAssembly().GetName().Version).ToString();

                if (string.IsNullOrEmpty(_Core.ConfigurationViewModel.InstrumentID))
                {
                    // A blank instrument ID is stored as "1".
                    header.SystemID = "1";
                }
                else
                {
                    header.SystemID = _Core.ConfigurationViewModel.InstrumentID;
                }

                header.SerialNumber = string.Empty;
                // Stores the inlet as its numeric enum value in text form.
                header.Inlet = ((int) item.Inlet).ToString();

                // Tower tray (T) runs record no autosampler or autosampler position.
                if (item.Tray != TrayTypes.T)
                {
                    // For tray T the autosampler fields are left unset.
                    header.AutoSampler = _Core.ConfigurationViewModel.GetInletType(item.Inlet).GetDisplayName();
                    header.AutoSamplerPosition = item.PositionName;
                }

                #region save

                context.Headers.Add(header);

                // Save errors are caught and only written to debug output, so the method still
                // returns header.HeaderId. PerformProcess treats a returned 0 as failure.
                try
                {
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException ex)
                {
                    var messages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                }

                #endregion

                return header.HeaderId;
            }
        }

        /// <summary>
        /// Adds each QA/QC record whose HeaderId is non-zero and commits them in one SaveChanges,
        /// so a record without a header id is skipped. Database errors are caught, so a failed
        /// write does not interrupt the running step.
        /// </summary>
        private void SaveData (CtsStepBase step)
        {
            try
            {
                using (var context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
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
                var messages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the configuration's continue-on-error flag as "True" or "False" under data point
        /// type 1 for this header. Errors are caught so the run carries on.
        /// </summary>
        private void SaveOtherDataPoints (CtsParameters parameters)
        {
            var headerId = parameters.HeaderId;
            try
            {
                using (var con = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    //methodparams
                    var v = new OtherDataPoint
                    {
                        HeaderId = headerId, OtherDataPointTypeId = 1, Value = parameters.Configuration.IsContinueOnErrorEnabled.ToString()
                    };

                    con.OtherDataPoints.Add(v);
                    con.SaveChanges();
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                var messages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(ex, true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Finds the header by id and copies the item's InjectTime onto it. A null parameters
        /// object or a missing row leaves the database unchanged.
        /// </summary>
        private void SaveInjectionTime (CtsParameters parameters)
        {
            if (parameters == null)
                return;

            using (var context = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                var row = (from x in context.Headers
                    where x.HeaderId == parameters.HeaderId
                    select x).FirstOrDefault();
                if (row != null)
                {
                    row.InjectTime = parameters.SequenceItem.InjectTime;
                    context.SaveChanges();
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
