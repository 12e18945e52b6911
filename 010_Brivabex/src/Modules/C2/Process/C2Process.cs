/*
 * Runs one C2 analysis for a sequence item and records it in the BrivabexSQL2015Entities database.
 * PerformProcess checks the item, then builds a C2Parameters bundle from the method file, the
 * default configuration and the current temperatures. It creates a Header row whose id links every
 * later record, then runs the numbered step classes in a fixed order through PerformWork; once any
 * step returns false, the remaining steps are skipped. Steps given OnCallBack have their QA/QC
 * readings saved by SaveData as they report. Before bake-out it may pre-flush the next queued
 * sample, and CleanUp finally turns the outcome into the item's Status.
 */
using Belrador.Common.Data.E7200;
using Belrador.Common.Data.E7200.Enums;
using Belrador.Common.Data.Support;
using Belrador.Common.Modules.Sequence.Enums;
using Belrador.Common.Modules.StepStatus.Events;
using Belrador.Common.Modules.Timers;
using Brivabex.Infrastructure;
using Brivabex.Infrastructure.Enums;
using Brivabex.Infrastructure.Extensions;
using Brivabex.Infrastructure.Models.Steps.Base;
using Brivabex.Infrastructure.Utils;
using Brivabex.Models.Core;
using Brivabex.Modules.C2.Process.Parameters;
using Brivabex.Modules.C2.Process.Steps;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.Methods.Models;
using Brivabex.Modules.Methods.Models.C2;
using Brivabex.Modules.Methods.ViewModels.C2;
using Brivabex.Modules.Sequence.Models;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Brivabex.Modules.C2.Process
{
    /// <summary>
    /// Process runner for the C2 method. PerformProcess receives the SequenceItem as an object and
    /// returns true when the run was cancelled.
    /// </summary>
    internal sealed class C2Process : Belrador.Common.Modules.Process.ProcessBase
    {
        /// <summary>
        /// Shared core that supplies the sequence, configuration, temperature and communication
        /// view models; it is passed to every step.
        /// </summary>
        private readonly Core _Core;

        internal C2Process(IEventAggregator eventAggregator, Core core) :
            base(eventAggregator, true)
        {
            _Core = core;
        }

        /// <summary>
        /// Rejects the configuration when either inlet value satisfies Is7032, or when inlet one
        /// satisfies Is7410, and otherwise returns true. On rejection it sets the error text
        /// itself, so the caller only has to mark the run cancelled.
        /// </summary>
        private bool IsInletValid(C2Parameters parameters)
        {
            // The double negation reduces to InletOneValue.Is7032() || InletTwoValue.Is7032() ||
            // InletOneValue.Is7410().
            if (!(!parameters.Configuration.InletOneValue.Is7032() && !parameters.Configuration.InletTwoValue.Is7032()) || parameters.Configuration.InletOneValue.Is7410())
            {
                SetError("Invalid Inlet Configuration.");
                return false;
            }

            return true;
        }

        protected override Boolean PerformProcess(object obj)
        {
            // isCancelled is the one flag carried through the whole run. Checks and steps only
            // ever set it to true, and once it is set every later guarded step is skipped.
            Boolean isCancelled = false;

            // clear out the eventual status and error strings
            SetStatus(string.Empty);
            SetError(string.Empty);

            SequenceItem seqItem = (SequenceItem)obj;
            // IsMethodValid either returns true or throws, so an item without a method name leaves
            // this method through the exception and never reaches this flag.
            if (!IsMethodValid(seqItem)) isCancelled = true;

            // Throws with the view model's file error message when the method file named by the
            // item cannot be loaded.
            C2Parameters parameters = CreateParameters(seqItem);
            // A failed inlet check does not stop the next calls: step items are still published
            // and the method checks still run. Only the run body below is skipped.
            if (!IsInletValid(parameters)) isCancelled = true;

            // Happens before the last check, so the step list is published even when the run is
            // about to be cancelled.
            PublishStepItems(parameters);

            // The heated-sample checks report through SetError and a false result instead of
            // letting their exceptions escape.
            if (!IsAnalysisValidDueToMethod(parameters)) isCancelled = true;

            if (!isCancelled)
            {
                // get the new HeaderId each run of the analysis so that the results can be associated independently each time
                parameters.HeaderId = CreateHeader(parameters);
                // CreateHeader swallows its own save errors, so a zero id is the only sign that no
                // header was stored. In that case neither the method nor the extra data point is
                // saved, and every step is skipped.
                if (parameters.HeaderId == 0)
                {
                    SetError("Unable to create the run header.");
                    isCancelled = true;
                }
                else
                {
                    // Both records are keyed by the new HeaderId, so they must come after the
                    // header is created.
                    SaveOtherDataPoints(parameters);
                    // Stores the method settings used for this run against the new header.
                    MethodDataSource mds = new MethodDataSource("BrivabexSQL2015Entities", parameters.HeaderId);
                    mds.SaveMethod(parameters.Method);
                }

                // zone heat up, trap zone
                if (!isCancelled && !PerformWork(new S01_ZoneHeatUp(_Core, parameters), OnCallBack)) isCancelled = true;

                // wait for system to be ready
                if (!isCancelled && !PerformWork(new S02_WaitGCReady(_Core, parameters), OnCallBack)) isCancelled = true;

                // chill M1 and M2
                if (!isCancelled && !PerformWork(new S03_CoolM1M2(_Core, parameters), OnCallBack)) isCancelled = true;

                // flush M2
                if (!isCancelled && !PerformWork(new S03B_FlushM2(_Core, parameters), OnCallBack)) isCancelled = true;

                // Each optional pair runs only for a positive volume. For example, an IntStdVolume
                // of 0 skips S04 and S05 entirely and leaves isCancelled unchanged.
                if (parameters.SequenceItem.IntStdVolume > 0d)
                {
                    // flush M2, flush internal standard
                    if (!isCancelled && !PerformWork(new S04_IntStdFlush(_Core, parameters), OnCallBack)) isCancelled = true;

                    // trap M2, internal standard
                    if (!isCancelled && !PerformWork(new S05_IntStdTrap(_Core, parameters), OnCallBack)) isCancelled = true;
                }

                // The calibration standard pair follows the same pattern, keyed on CalStdVolume.
                if (parameters.SequenceItem.CalStdVolume > 0d)
                {
                    // flush the transfer line, calstd
                    if (!isCancelled && !PerformWork(new S06B_CalStdFlush(_Core, parameters), OnCallBack)) isCancelled = true;

                    // trap M2, calstd
                    if (!isCancelled && !PerformWork(new S07_CalStdTrap(_Core, parameters), OnCallBack)) isCancelled = true;
                }

                // S08A runs without OnCallBack, so its readings do not reach SaveData. From S09
                // on, most steps also require !IsSampleErrored, so an errored sample skips them
                // without cancelling the run. S14, S17A, S17C and S19 to S21 check only
                // isCancelled and still run.
                if (parameters.SequenceItem.SampleVolume > 0)
                {
                    // S08A_XferLineFlush
                    if (!isCancelled && !PerformWork(new S08A_XferLineFlush(_Core, parameters))) isCancelled = true;

                    // flush M2
                    if (!isCancelled && !PerformWork(new S08B_SampleFlush(_Core, parameters), OnCallBack)) isCancelled = true;

                    // trap M2
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S09_SampleTrap(_Core, parameters), OnCallBack)) isCancelled = true;
                }

                // check if helium flush needs to be performed
                if (parameters.Method.FlushVolume > 0d)
                {
                    // attempt a helium backflush
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S10_HeliumFlush(_Core, parameters), OnCallBack)) isCancelled = true;

                    // backflush step
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S11A_HeliumTrap(_Core, parameters), OnCallBack)) isCancelled = true;
                }

                // M1 Preflush
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S12A_M1Preflush(_Core, parameters))) isCancelled = true;

                // M1 cool purge step
                if (!isCancelled && !parameters.IsSampleErrored && !(PerformWork(new S12B_CoolPurgeM1(_Core, parameters)))) isCancelled = true;

                // M1 initial heat sup
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S12C_PreHeatM1(_Core, parameters), OnCallBack)) isCancelled = true;

                // The M1-to-M2 transfer runs only when M1M2Volume is positive.
                if (parameters.Method.M1M2Volume > 0d)
                {
                    // setup zero gas flush
                    if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S13_M1_To_M2(_Core, parameters), OnCallBack)) isCancelled = true;
                    // Stores the value left in parameters.M1M2PVEndingDAC for the CTSC2 method
                    // type. This line checks only isCancelled.
                    if (!isCancelled) M1M2DACHelper.SaveDAC(MethodTypes.CTSC2, parameters.M1M2PVEndingDAC);
                }

                // wait for system to be ready
                if (!isCancelled && !PerformWork(new S14_WaitGCReady(_Core, parameters), OnCallBack)) isCancelled = true;

                // m2 heat up
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S15A_PreHeatC2(_Core, parameters), OnCallBack)) isCancelled = true;

                // advance m2
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S15B(_Core, parameters), OnCallBack)) isCancelled = true;

                // hold, m2 cooling to row temp
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S15C(_Core, parameters), OnCallBack)) isCancelled = true;

                // get ready to inject to column, heat up M2
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S16A_PreHeatM2(_Core, parameters), OnCallBack)) isCancelled = true;

                // hold, get ready
                if (!isCancelled && !parameters.IsSampleErrored && !PerformWork(new S16B_M2Hold(_Core, parameters), OnCallBack)) isCancelled = true;

                // inject to column, wait for gc to get ready, and wait for sample to be injected
                if (!isCancelled && !PerformWork(new S17A_Inject(_Core, parameters), OnCallBack)) isCancelled = true;

                // finish any inject steps
                if (!isCancelled && !PerformWork(new S17C_Inject(_Core, parameters), OnCallBack)) isCancelled = true;

                // Runs whenever the header was created, even after a step cancelled, and copies
                // SequenceItem.InjectTime onto the header row. Unlike the other saves it has no
                // try block, so a database error propagates.
                SaveInjectionTime(parameters);

                // Before the bake-out steps, the first queued or repeat item is sample-flushed
                // ahead of time. This happens only when that item is on tray T, or on tray A or B
                // while the 7650 link is communicating.
                if (_Core.SequenceViewModel.GetHasQueuedOrRepeatItems())
                {
                    SequenceItem subNextItem = _Core.SequenceViewModel.GetFirstQueuedOrRepeatItem();

                    if (subNextItem.Tray == TrayTypes.T || ((subNextItem.Tray == TrayTypes.A || subNextItem.Tray == TrayTypes.B) && _Core.Communication.Is7650Communicating))
                    {
                        // Only items with a sample volume are flushed; items carrying only
                        // standards are left alone.
                        if (subNextItem.SampleVolume > 0)
                        {
                            // Unlike CreateParameters, this clones the live configuration view
                            // model instead of loading the default file, and it never sets
                            // HeaderId on these parameters.
                            C2Parameters newParameters = new C2Parameters(_Core.ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
                            newParameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();

                            C2MethodViewModel newMethodViewModel = new C2MethodViewModel();
                            newMethodViewModel.LoadFromPath(subNextItem.MethodName);

                            // The next item's method and a shallow clone of that item feed only
                            // S18; this run's parameters are not touched.
                            newParameters.Method = newMethodViewModel.ShallowCloneOfUnderLyingModel();
                            newParameters.SequenceItem = subNextItem.ShallowClone();

                            // sample flush of the next queued item
                            S18_SampleFlush c2_18 = new S18_SampleFlush(_Core, newParameters);
                            // When isCancelled is already true, neither branch runs, so the next
                            // item stays enabled.
                            if (!isCancelled && !PerformWork(c2_18))
                            {
                                isCancelled = true;
                            }
                            else if (!isCancelled)
                            {
                                // Disables the original queued item, not the clone, once its flush
                                // has succeeded.
                                subNextItem.IsEnabled = false;
                            }
                        }
                    }
                }

                // clean column step
                if (!isCancelled && !PerformWork(new S19_BakeOut(_Core, parameters), OnCallBack)) isCancelled = true;

                // swap hotfoot (Sequenced Separate step)
                if (!isCancelled && !PerformWork(new S20A_BakeOut(_Core, parameters), OnCallBack)) isCancelled = true;

                // clean column step
                if (!isCancelled && !PerformWork(new S20B_BakeOut(_Core, parameters), OnCallBack)) isCancelled = true;

                // cool down for next run (Sequenced Separate step)
                if (!isCancelled && !PerformWork(new S20C_BakeOut(_Core, parameters), OnCallBack)) isCancelled = true;

                // delay (Sequenced Separate step)
                if (!isCancelled && !PerformWork(new S21_Delay(_Core, parameters), OnCallBack)) isCancelled = true;

                // sequencing - end time is the same as cleanout
                parameters.SequenceItem.EndTime = DateTime.Now;
            }

            // clean up after the run is done
            CleanUp(isCancelled, parameters.SequenceItem);

            parameters = null;

            // True means cancelled, the same value CleanUp used to set the status.
            return isCancelled;
        }

        /// <summary>
        /// A cancelled run becomes Canceled whatever its earlier status. Otherwise only a Running
        /// item is promoted to Completed, and Error or any other status is kept as it is.
        /// </summary>
        private void CleanUp(Boolean isCancelled, SequenceItem item)
        {
            if (isCancelled)
            {
                item.Status = SequenceStatus.Canceled;
            }
            else
            {
                if (item.Status != SequenceStatus.Error)
                {
                    if (item.Status == SequenceStatus.Running)
                    {
                        item.Status = SequenceStatus.Completed;
                    }
                    else if (item.Status == SequenceStatus.Error)
                    {
                        item.Status = SequenceStatus.Error;
                    }
                }
            }

            // clear the status string
            SetStatus(string.Empty);
        }

        /// <summary>
        /// Builds a fresh parameter bundle for this run. The configuration comes from the default
        /// file loaded into a new view model rather than from the core, while the temperatures are
        /// cloned from the core's live model.
        /// </summary>
        private C2Parameters CreateParameters(SequenceItem item)
        {
            ConfigurationViewModel configurationViewModel = new ConfigurationViewModel();
            configurationViewModel.LoadDefaultFile();   // we don't want to save a config file at this point

            C2MethodViewModel methodViewModel = new C2MethodViewModel();
            // A method file that fails to load raises an exception carrying the view model's
            // message, and PerformProcess does not catch it.
            if (!methodViewModel.LoadFromPath(item.MethodName)) throw new Exception(methodViewModel.FileErrorMessage);

            C2Parameters parameters = new C2Parameters(configurationViewModel.ShallowCloneOfUnderLyingModel(), ProcessStatusPublisher);
            parameters.Temperatures = _Core.Temperatures.ShallowCloneOfUnderLyingModel();
            // Stores the item itself, not a clone, so EndTime, Status and other writes made during
            // the run land on the caller's sequence item.
            parameters.SequenceItem = item;
            parameters.Method = methodViewModel.ShallowCloneOfUnderLyingModel();

            return parameters;
        }

        /// <summary>
        /// Returns false, with the exception text as the error, when heated-sample checks fail.
        /// Methods without IsSampleHeated always pass.
        /// </summary>
        private Boolean IsAnalysisValidDueToMethod(C2Parameters parameters)
        {
            try
            {
                // are we using the heated sample feature?
                if (parameters.Method.IsSampleHeated) IsHeatedSampleValid(parameters);
            }
            catch (Exception ex)
            {
                SetError(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Requires a valid position (IsPositionValid may throw its own message first), a positive
        /// sample volume, the heated flag, and an oven type other than Disabled. If any is missing,
        /// it throws dictionary message 114, and the caller ignores the boolean. For example, an
        /// item with only IntStdVolume 5 passes the position check but fails the volume check, so
        /// it throws.
        /// </summary>
        private Boolean IsHeatedSampleValid(C2Parameters parameters)
        {
            Boolean isPositionValid = IsPositionValid(parameters);
            Boolean isVolumeValid = parameters.SequenceItem.SampleVolume > 0;
            Boolean isSampleHeated = parameters.Method.IsSampleHeated;
            Boolean isHeatedModuleOn = parameters.Configuration.OvenType != Belrador.Instruments.AutoSamplers.E7650.Enums.OvenTypes.Disabled;

            if (isPositionValid && isSampleHeated && isHeatedModuleOn && isVolumeValid) return true;

            throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(114));
        }

        private Boolean IsMethodValid(SequenceItem item)
        {
            if (!string.IsNullOrEmpty(item.MethodName)) return true;

            throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(109));
        }

        /// <summary>
        /// Returns true for a sample with a non-empty Position, or for any item carrying an
        /// internal or calibration standard volume, and throws otherwise. For example, SampleVolume
        /// 0 with CalStdVolume 2 passes even without a position.
        /// </summary>
        private Boolean IsPositionValid(C2Parameters parameters)
        {
            // when it is a sample, test the position
            if (parameters.SequenceItem.SampleVolume > 0 && !string.IsNullOrEmpty(parameters.SequenceItem.Position)) return true;

            // not a sample and there is any std, it is ok
            if (parameters.SequenceItem.IntStdVolume > 0) return true;

            // not a sample and there is any std, it is ok
            if (parameters.SequenceItem.CalStdVolume > 0) return true;

            throw new Exception(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(113));
        }

        /// <summary>
        /// Callback handed to PerformWork. It casts the reporting step to C2StepBase and saves that
        /// step's QA/QC model.
        /// </summary>
        private void OnCallBack(Object obj)
        {
            SaveData(((C2StepBase)obj));
        }

        /// <summary>
        /// Publishes the list from C2StepItemFactory with a starting value of 0. Without an event
        /// aggregator nothing is published.
        /// </summary>
        private void PublishStepItems(C2Parameters parameters)
        {
            if (EventAggregator == null) return;
            EventAggregator.GetEvent<StepItemsAddedEvent>().Publish(new StepItemsAddedEventArgs(C2StepItemFactory.Create(), 0));
        }

        /// <summary>
        /// Inserts the run's Header row and returns HeaderId as it stands after SaveChanges. Save
        /// failures are written to debug output or gathered as validation messages and never
        /// rethrown, so the caller sees failure only as a zero id.
        /// </summary>
        private Int64 CreateHeader(C2Parameters parameters)
        {
            using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                SequenceItem seqItem = parameters.SequenceItem;

                Header header = new Header();
                header.RunTypeId = MethodTypesConverter.ToInt32(MethodTypes.CTSC2);
                header.SequenceID = seqItem.SequenceID;
                // Items without their own SequenceID fall back to the current sequence file name,
                // when one is set.
                if (string.IsNullOrEmpty(seqItem.SequenceID) && !string.IsNullOrEmpty(_Core.SequenceViewModel.FileName))
                {
                    header.SequenceID = _Core.SequenceViewModel.FileName;
                }

                // A new GUID is made for each header, so repeated runs of the same item still get
                // different values.
                header.UniqueGuid = Guid.NewGuid().ToString();
                header.SampleName = seqItem.Name;
                header.Tray = Enum.GetName(typeof(TrayTypes), seqItem.Tray);
                header.Position = seqItem.Position;
                header.InternalStandardVolume = seqItem.IntStdVolume;
                header.CalibrationStandardVolume = seqItem.CalStdVolume;
                header.SampleVolume = seqItem.SampleVolume;
                // StartTime is cast from a nullable value, so an item whose StartTime is null
                // throws InvalidOperationException here.
                header.StartTime = (DateTime)seqItem.StartTime;
                header.MethodName = seqItem.MethodName;
                // Records the version of the entry assembly, the running application.
                header.SoftwareVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
                // An empty instrument id is stored as "1".
                if (string.IsNullOrEmpty(_Core.ConfigurationViewModel.InstrumentID))
                {
                    header.SystemID = "1";
                }
                else
                {
                    header.SystemID = _Core.ConfigurationViewModel.InstrumentID;
                }
                header.SerialNumber = string.Empty;
                // The inlet enum is stored as its numeric value; for example, an inlet whose
                // underlying value is 2 becomes "2".
                header.Inlet = ((Int32)seqItem.Inlet).ToString();
                // Tray T items record no autosampler. Other trays store the inlet type's display
                // name and the position name.
                if (seqItem.Tray != TrayTypes.T)
                {
                    header.AutoSampler = _Core.ConfigurationViewModel.GetInletType(seqItem.Inlet).GetDisplayName();
                    header.AutoSamplerPosition = seqItem.PositionName;
                }

                entities.Headers.Add(header);

                try
                {
                    entities.SaveChanges();
                }
                catch (DbEntityValidationException l_dbEx)
                {
                    // The validation messages are collected but not used further, and execution
                    // goes on to return the id.
                    List<String> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(l_dbEx, true);
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex.Message);
                    Debug.WriteLine(ex.StackTrace);
                }

                return header.HeaderId;
            }
        }

        /// <summary>
        /// Saves one step's QA/QC snapshot. Each record is added only when its HeaderId is
        /// non-zero, so records never tied to a run are skipped. Any failure is swallowed.
        /// </summary>
        private void SaveData(MainStepBase<C2Parameters, C2MethodModel> step)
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

                    // All accepted records go in one SaveChanges, so one invalid record stops
                    // every record from this callback being stored.
                    entities.SaveChanges();
                }
            }
            catch (DbEntityValidationException l_dbEx)
            {
                List<String> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(l_dbEx, true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the IsContinueOnErrorEnabled setting as an OtherDataPoint of type 1 for the
        /// header. The bool's ToString gives "True" or "False", and errors are swallowed.
        /// </summary>
        private void SaveOtherDataPoints(C2Parameters parameters)
        {
            Int64 headerId = parameters.HeaderId;
            try
            {
                using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    OtherDataPoint otherDataPoint = new OtherDataPoint();
                    otherDataPoint.HeaderId = headerId;
                    otherDataPoint.OtherDataPointTypeId = 1;
                    otherDataPoint.Value = parameters.Configuration.IsContinueOnErrorEnabled.ToString();
                    entities.OtherDataPoints.Add(otherDataPoint);
                    entities.SaveChanges();
                }
            }
            catch (DbEntityValidationException l_dbEx)
            {
                List<String> errorMessages = EntityFrameworkExceptionHandler.GetListOfDbEntityValidationErrors(l_dbEx, true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Reloads the header by id in a new context and copies the item's InjectTime onto it. If
        /// no row has that id, nothing is written.
        /// </summary>
        private void SaveInjectionTime(C2Parameters parameters)
        {
            if (parameters == null) return;

            using (BrivabexSQL2015Entities entities = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
            {
                Header localHeader = entities.Headers.Where(x => x.HeaderId == parameters.HeaderId).FirstOrDefault();
                if (localHeader != null)
                {
                    localHeader.InjectTime = parameters.SequenceItem.InjectTime;
                    entities.SaveChanges();
                }
            }
        }

    }
}
