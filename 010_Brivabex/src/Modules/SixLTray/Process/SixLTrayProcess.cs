using Belrador.Common.Modules.Process;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Sequence.Process.Steps;
using Brivabex.Modules.SixLTray.Process.Parameters;
using Brivabex.Modules.SixLTray.Process.Steps;
using Prism.Events;
using System;
using System.Linq;

namespace Brivabex.Modules.SixLTray.Process
{
    /// <summary>
    /// Main Sample Process. This is the parent process that will call all the child processes.
    /// </summary>
    internal sealed class SixLTrayProcess : ProcessBase
    {
        private Brivabex.Models.Core.Core _Core;

        internal SixLTrayProcess(IEventAggregator eventAggregator, Brivabex.Models.Core.Core core) : base(eventAggregator, "SixLTrayProcess", "Default", true)
        {
            _Core = core;
        }

        #region private Properties

        private Brivabex.Modules.Configuration.ViewModels.ConfigurationViewModel ConfigurationViewModel
        {
            get { return _Core.ConfigurationViewModel; }
        }

        private Brivabex.Modules.Sequence.ViewModels.SequenceViewModel SequenceViewModel
        {
            get { return _Core.SequenceViewModel; }
        }

        #endregion private Properties

        #region Protected Methods

        /// <summary>
        /// Returns true when the run was refused, failed or was cancelled. The precondition checks
        /// below return before homing and valve setup, but the finally block still runs.
        /// </summary>
        protected override bool PerformProcess(object obj)
        {
            /*
             *  6L Tray Process
             *  
             *  A1 6 L Tray
                A2 6 L Tray
                A3 6 L Tray
                A4 6 L Tray
                A5 6 L Tray
                A6 6 L Tray

             *  No Processing since time is a big issue.
             *  Just a battery of programs to process the complete tray.
             */

            bool isCancelled = false;
            // Early returns still run the finally block. IdleSetpoints is applied after these
            // refusals too, and CleanUp keeps their status message because isCancelled is true.
            try
            {
                //Check if Tray Options are set correctly
                if (!(ConfigurationViewModel.TrayA == Belrador.Instruments.AutoSamplers.E7650.Models.Trays.TrayOptions.HS_LT900_006))
                {
                    // Only a 6 L tray in slot A is accepted for this process.
                    base.SetStatus("Invalid Trays");
                    isCancelled = true;
                    return isCancelled;
                }

                //If we are not communicating, CleanUp() for return
                if (!_Core.Communication.Is7200Communicating)
                {
                    base.SetStatus(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(Globalization.Errors.Cant_Communicate_To_7200));
                    isCancelled = true;
                    return isCancelled;
                }
                //If we are not communicating, CleanUp() and return
                if (!_Core.Communication.Is7650Communicating)
                {
                    base.SetStatus(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(Globalization.Errors.Cant_Communicate_To_7650));
                    isCancelled = true;
                    return isCancelled;
                }


                // If SequenceViewModel wants to Home the 7650 and all its dependency is matched, Then Home the 7650
                isCancelled = TryHoming7650();

                // Assure that valve and device are not stuck in the wrong positions
                SetDefaultSixLTrayValvePositions();

                #region Starting Canister run

                // Here isCancelled holds the homing result. When it is true, every position below
                // is skipped, but the valve defaulting above has already run.
                base.SetStatus("Starting 6L Test");
                ProcessParameters runParameters;

                // Setting Run Param for A1 position
                runParameters = InitializeRunParametersModel();

                // Positions run in fixed order A1 to A6, whatever their order in the sequence
                // collection. A position listed more than once still runs at most once.
                if (ConfigurationViewModel.TrayA == Belrador.Instruments.AutoSamplers.E7650.Models.Trays.TrayOptions.HS_LT900_006)
                {
                    //Run only if sequence contains position A1.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A1" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A1";
                        // All positions share one runParameters instance. S01SixLTray copies
                        // PositionName in its constructor, so reassigning it for the next position
                        // leaves this step's name unchanged.
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        // After any position fails or is cancelled, the remaining positions are
                        // still matched but not run.
                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }


                    //Run only if sequence contains position A2.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A2" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A2";
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }

                    //Run only if sequence contains position A3.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A3" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A3";
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }


                    //Run only if sequence contains position A4.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A4" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A4";
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }

                    //Run only if sequence contains position A5.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A5" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A5";
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }

                    //Run only if sequence contains position A6.
                    if ((from t in SequenceViewModel.Collection where t.PositionName == "A6" select t).Count() > 0)
                    {
                        runParameters.PositionName = "A6";
                        S01SixLTray s1 = new S01SixLTray(_Core, runParameters);

                        if (!isCancelled)
                        {
                            isCancelled = !PerformWork(s1);
                        }
                    }
                }

                #endregion Starting Canister run

            }
            catch (Exception e)
            {
                isCancelled = true;
                this.SetError(e.Message);
                Belrador.Logging.DebugLog.WriteToLog(Paths.Current.Logs, e);
            }
            finally
            {
                // Runs on every exit, so the instrument is returned to idle setpoints after any
                // run or refusal.
                CleanUp(isCancelled);
                _Core.IdleSetpoints();
            }
            return isCancelled;
        }

        /// <summary>
        /// Cleanup method
        /// </summary>
        /// <param name="isCancelled">if true, becomes canceled.</param>
        private void CleanUp(bool isCancelled)
        {
            // Status is cleared only when the run was not cancelled. The last message of a
            // cancelled or refused run stays visible.
            if (!isCancelled)
            {
                base.SetStatus(string.Empty);
            }
        }

        #endregion Protected Methods

        #region private Methods

        /// <summary>
        /// Initialize and Shallow Clone a ProcessParameters model
        /// </summary>
        private ProcessParameters InitializeRunParametersModel()
        {
            // Each call takes a fresh shallow clone of the configuration. Later edits to top-level
            // settings don't reach the run, but nested objects are still shared.
            ProcessParameters parameters = new ProcessParameters(ConfigurationViewModel.ShallowCloneOfUnderLyingModel(), base.ProcessStatusPublisher);
            return parameters;
        }

        private bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Sets the Valve Positions to the default value.
        /// Default Run of canister sequence. It asserts that no unwanted stuck of 
        /// values happens
        /// </summary>
        private void SetDefaultSixLTrayValvePositions()
        {
            bool isCancelled = false;
            // The result is not returned. A failure here does not stop the position runs; only the
            // homing result can.
            ProcessParameters runParameters = InitializeRunParametersModel();

            if (!isCancelled)
            {
                isCancelled = !PerformWork(new S00SixLTrayDefault(_Core, runParameters));
            }
            CleanUp(isCancelled);
        }

        /// <summary>
        /// If is there a 7650 and is communicating, Home it
        /// </summary>
        private bool TryHoming7650()
        {
            // Homing is attempted only when the sequence contains a 7650 run. Otherwise this
            // returns false and the run proceeds.
            if (_Core.SequenceViewModel.DoesSequenceContains7650Run())
            {
                if (_Core.Communication.Is7650Communicating)
                {
                    // A successful homing falls through to the final return false.
                    bool isCancelled = !PerformWork(new Homing(_Core, this.ProcessStatusPublisher));
                    if (isCancelled)
                        return isCancelled;
                }
                else
                {
                    this.SetError(Belrador.Common.Globalization.Dictionaries.ErrorDictionary.GetErrorMessage(Globalization.Errors.Cant_Communicate_To_7650));
                    return true;
                }

            }
            return false;
        }
        #endregion private Methods
    }
}
