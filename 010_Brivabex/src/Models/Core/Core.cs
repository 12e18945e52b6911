/*
 * Runs the instrument's top-level core. Construction builds the process map and the sequence and
 * temperature view models, then checks the SQL database version and the loaded configuration; only
 * when both pass does it start idle setpoints and the periodic timer. Each tick publishes up-time,
 * keeps hardware links alive and raises an error while any safety trip is active. A separate timer
 * callback drives the post-inject focuser bake through shared fields for the sequence item, the
 * method, the timer and a re-entry flag. Dispose switches heaters, valves and the mixing oven off.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using Belrador.Common.Modules.ApplicationStatus.Publishers;
using Belrador.Common.Modules.Process;
using Belrador.Common.Modules.Timers;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Brivabex.Infrastructure.Enums;
using Brivabex.Models.Core.Base;
using Brivabex.Models.Instruments;
using Prism.Events;
using Brivabex.Modules.IdleSetpoints.Process;
using Brivabex.Infrastructure.Maps;
using Brivabex.Modules.Configuration.ViewModels;
using Belrador.Common.Data.E7200;
using Belrador.Common.Modules.ApplicationStatus.Events;
using Belrador.Logging;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Override.ViewModels;
using Brivabex.Modules.Sequence.Models;
using Brivabex.Modules.Sequence.ViewModels;
using Brivabex.Modules.Temperatures.ViewModels;
using System.Diagnostics;
using System.Linq;
using Brivabex.Modules.Methods.Models.Base;
using Brivabex.Modules.Temperatures.Models;
using Brivabex.Models.Configuration;
using Brivabex.Modules.Configuration.Models;
using System.Reflection;
using Belrador.SL2.Factories;
using Brivabex.Infrastructure.Models;
using Brivabex.Models.Core;
using Belrador.Instruments.AutoSamplers.E7650.ViewModels;
using Belrador.SL2.Controllers;
using Brivabex.Models.Instruments.E7200.Multi;
using Brivabex.Models.Instruments.E7410;
using Brivabex.Models.Instruments.E7650;
using Brivabex.Modules.Override.Models;
using Brivabex.Infrastructure.Utils;
using Belrador.Common.Directories;
using Belrador.Common.Modules.SplashScreen;
using Belrador.Instruments.AutoSamplers.Rotary;
using Belrador.Instruments.AutoSamplers.Rotary.Configuration;
using Belrador.Ftdi;
using Belrador.Instruments.AutoSamplers.E7650;
using Belrador.Instruments.AutoSamplers.E7650.Models;
namespace Brivabex.Models.Core
{
    using Belrador.Common.Data.E7200;
    using Belrador.Common.Modules.ApplicationStatus.Events;
    using Belrador.Common.Modules.ApplicationStatus.Publishers;
    using Belrador.Common.Modules.Timers;
    using Belrador.MVVM.Commands;
    using Belrador.MVVM.Models;
    using Belrador.MVVM.Models.Base;
    using Belrador.Logging;
    using Brivabex.Infrastructure.Enums;
    using Brivabex.Infrastructure.Maps;
    using Brivabex.Infrastructure.Utils;
    using Brivabex.Models.Core.Base;
    using Brivabex.Models.Instruments;
    using Brivabex.Modules.Configuration.Models;
    using Brivabex.Modules.Configuration.ViewModels;
    using Brivabex.Modules.IdleSetpoints.Process;
    using Brivabex.Modules.Methods.Models.Base;
    using Brivabex.Modules.Override.Models;
    using Brivabex.Modules.Override.ViewModels;
    using Brivabex.Modules.Sequence.Models;
    using Brivabex.Modules.Sequence.ViewModels;
    using Prism.Events;
    using System;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;

    internal sealed class Core : CoreBase, IRefreshable, IDisposable
    {
        #region Fields

        private ApplicationUpTimePublisher _ApplicationUpTimePub;
        private IdleSetpointsProcess _IdleSetpointsProcess;

        private bool _Disposed;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// ConfigurationViewModel must be assigned before Initialize, which reads it to build the
        /// sequence view model and to check whether a configuration file is loaded.
        /// </summary>
        internal Core(IEventAggregator eventAggregator, Instrument instrument, Brivabex.Modules.Configuration.ViewModels.ConfigurationViewModel configurationViewModel, bool isTestMode)
            : base(eventAggregator: eventAggregator, instrument: instrument, isTestMode: isTestMode)
        {
            this.UniqueId = $"Core";
            this.ConfigurationViewModel = configurationViewModel;
            this.Initialize();
        }

        #endregion Constructors

        #region Properties

        public BelradorCommand ClearErrorCommand { get; private set; }
        public ConfigurationViewModel ConfigurationViewModel { get; private set; }
        public SequenceViewModel SequenceViewModel { get; private set; }

        #endregion Properties

        #region Internal Properties

        internal Brivabex.Infrastructure.Maps.ProcessMap ProcessMap { get; private set; }
        internal Brivabex.Modules.Temperatures.ViewModels.TemperaturesSub Temperatures { get; private set; }

        #endregion Internal Properties

        #region Methods

        public void Refresh()
        {
        }

        /// <summary>
        /// Any running focuser bake is stopped first, so the bake valve is off and the bake item
        /// cleared before the idle setpoints process starts with a null argument.
        /// </summary>
        internal void IdleSetpoints()
        {
            this.TurnOffPostInjectFocuserBake();


            _IdleSetpointsProcess.Start(null);
        }

        /// <summary>
        /// Runs on each timer interval, which only happens once Initialize has started the timer.
        /// </summary>
        protected override void Tick()
        {
            _ApplicationUpTimePub.UpdateUpTime();
            this.SendLinkActive();

            if (this.IsAnySafetyTripped)
            {
                // The message lists each tripped entry by its string form, separated by commas.
                // SetError is called again on every tick while a trip persists.
                var selectingSafetyTrippedInfos = this.SafetyTrips.AllSafetyTripInfo.Where(q => q.IsSafetyTripped).ToList();
                if (selectingSafetyTrippedInfos != null && selectingSafetyTrippedInfos.Any())
                {
                    string tripped = String.Join(", ", selectingSafetyTrippedInfos);
                    string msg = string.Format("Heater safety has been tripped: {0}", tripped);
                    this.SetError(msg);
                }
            }
        }

        #region Private

        /// <summary>
        /// Reads the last row of the Versions table in enumeration order and accepts only the
        /// version string "1.2". An empty table, a different version or a query exception (which is
        /// logged) all end in the install-version error and false.
        /// </summary>
        private bool CheckForVersionCompatibility(BrivabexSQL2015Entities db)
        {
            string currentVersion = string.Empty;
            try
            {
                var dbSetDB = db.Versions;
                if (dbSetDB.Count() > 0)
                {
                    currentVersion = dbSetDB.ToList().Last().DatabaseVersion;
                    if (currentVersion == "1.2") return true;
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
            }

            this.SetError(string.Format("Please Install Database Version {0}.", "1.2"));
            return false;
        }

        /// <summary>
        /// Returns true as soon as the Versions table has at least one row. An empty table or a
        /// failing query (logged and written to debug output) is reported as a version 1.0 database
        /// that is incompatible with the entry assembly's version.
        /// </summary>
        private bool CheckForVersionTable(BrivabexSQL2015Entities db)
        {
            try
            {
                var dbSetDB = db.Versions;
                if (dbSetDB.Count() > 0) return true;
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                Debug.WriteLine(ex.Message);
                Debug.WriteLine(ex.StackTrace);
            }

            this.SetError($"Database Version 1.0 is not compatible with {Assembly.GetEntryAssembly().GetName().Version.ToString()}.");
            return false;
        }

        private void ClearErrorExecute(object obj)
        {
            this.ClearError();
        }

        /// <summary>
        /// Turns off the base timer's time-out handling before the timer is started.
        /// </summary>
        private void ConfigureLocalTimer()
        {
            this.IsTimeOutEnabled = false;
        }

        /// <summary>
        /// Order matters here. The process map must exist before the idle setpoints process is
        /// taken from it. The view models are built before the database check, so they exist even
        /// when start-up stops early.
        /// </summary>
        private void Initialize()
        {
            _ApplicationUpTimePub = new ApplicationUpTimePublisher(this.EventAggregator, DateTime.Now);
            this.ProcessMap = new Infrastructure.Maps.ProcessMap(this.EventAggregator, this);

            _IdleSetpointsProcess = ProcessMap.GetProcess<IdleSetpointsProcess>(ProcessType.IdleSetpoints);
            this.InitializeViewModels();

            this.ClearErrorCommand = new BelradorCommand(ClearErrorExecute);
            // A failed database check or a missing configuration file publishes IsBusy true for
            // Core/Default and leaves the timer stopped, so Tick never runs. The configuration
            // case also sets its own error.
            if (!this.InitializeSQL2015())
            {
                this.EventAggregator?.GetEvent<IsBusyChangedEvent>().Publish(new IsBusyChangedEventArgs(true, "Core", "Default"));
            }
            else if (!this.ConfigurationViewModel.IsFileLoaded)
            {
                this.SetError("Please configure your 7200 and restart.");
                this.EventAggregator?.GetEvent<IsBusyChangedEvent>().Publish(new IsBusyChangedEventArgs(true, "Core", "Default"));
            }
            else
            {
                this.IdleSetpoints();
                this.ConfigureLocalTimer();
                this.StartTimer();
            }
        }

        private void InitializeSequenceViewModel()
        {
            this.SequenceViewModel = new SequenceViewModel(eventAggregator: this.EventAggregator, configuration: this.ConfigurationViewModel.ShallowCloneOfUnderLyingModel());
        }

        /// <summary>
        /// Opens a context by connection name, then runs the table check, the version check and the
        /// data update in that order, stopping at the first check that fails. It returns true only
        /// after UpdateDataBase, whose own failures are logged and do not change the result.
        /// Exceptions from opening the context are logged and surfaced through SetError.
        /// </summary>
        private bool InitializeSQL2015()
        {
            try
            {
                using (BrivabexSQL2015Entities db = new BrivabexSQL2015Entities("BrivabexSQL2015Entities"))
                {
                    if (this.CheckForVersionTable(db))
                        if (this.CheckForVersionCompatibility(db))
                        {
                            this.UpdateDataBase(db);

                            return true;
                        }
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
                this.SetError(String.Format("Initialize SQL2015 {0}", ex.Message));
            }

            return false;
        }

        /// <summary>
        /// Loads the default temperatures file into a temporary view model, keeps a shallow clone
        /// of its model and disposes the view model even if loading throws. Such an exception still
        /// propagates, which leaves Temperatures unassigned.
        /// </summary>
        private void InitializeTemperaturesViewModel()
        {
            // Local Variables:
            var oTemperaturesModel = new TemperaturesModel();
            var localTemperaturesVM = new TemperaturesViewModel();
            try
            {
                localTemperaturesVM.LoadDefaultFile();
                oTemperaturesModel = localTemperaturesVM.ShallowCloneOfUnderLyingModel();
            }
            finally
            {
                localTemperaturesVM?.Dispose();
            }

            // Assign 
            this.Temperatures = new Modules.Temperatures.ViewModels.TemperaturesSub(this.EventAggregator, oTemperaturesModel);
        }

        private void InitializeViewModels()
        {
            this.InitializeSequenceViewModel();
            this.InitializeTemperaturesViewModel();
        }

        /// <summary>
        /// Adds the OtherDataPointTypes row with id 1, named IsContinueOnErrorEnabled, only when it
        /// is missing, so repeated start-ups do not insert it twice. Errors are logged and
        /// swallowed.
        /// </summary>
        private void UpdateDataBase(BrivabexSQL2015Entities db)
        {
            try
            {
                var list = db.OtherDataPointTypes.ToList();

                if (!list.Exists(qry => qry.OtherDataPointTypeId == 1))
                {
                    var setting = new OtherDataPointType();
                    setting.OtherDataPointTypeId = 1;
                    setting.Value = "IsContinueOnErrorEnabled";

                    db.OtherDataPointTypes.Add(setting);
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog(Paths.Current.Logs, ex, "");
            }
        }

        #endregion Private

        #region Internal

        /// <summary>
        /// These fields are shared between TurnOffPostInjectFocuserBake and the
        /// M3FocuserBakeRunTime callback. The item and method describe the current bake, and _M3Tmr
        /// is the timer that calls back. _M3FocuserBakeWorking stops a callback from proceeding
        /// while another one is still inside.
        /// </summary>
        internal AutoResetEvent _M3AutoEvent = new AutoResetEvent(false);
        internal SequenceItem _M3FocuserBakeItem;
        internal Timer _M3Tmr;
        internal bool _M3FocuserBakeWorking = false;
        internal MethodModelBase _M3FocuserMethod;

        /// <summary>
        /// Timer callback for the post-inject focuser bake. It returns at once when no bake item is
        /// set or another callback is still working. Without the method's bake-out override,
        /// IsPostInjectFocuserBaking decides whether the delay or bake window is still open, and if
        /// so the callback returns. Otherwise, or when the override is set, the bake valve is
        /// turned off, the highest-temperature record is reset and the timer is disposed. An item
        /// with no inject time leaves everything unchanged.
        /// </summary>
        internal void M3FocuserBakeRunTime(object stateInfo)
        {
            AutoResetEvent autoEvent = (AutoResetEvent)stateInfo;

            if (this._M3FocuserBakeItem == null) return;

            //Recursive Block
            if (this._M3FocuserBakeWorking == true)
            {
                return;
            }
            this._M3FocuserBakeWorking = true;

            Debug.WriteLine("Core Focuser Bake Start");

            if (this._M3FocuserBakeItem.InjectTime != null)
            {
                if (!this._M3FocuserMethod.IsFocuserBakeOutOverride)
                {
                    Debug.WriteLine("Wrong Path.");
                    // IsPostInjectFocuserBaking clears the working flag itself before returning
                    // true, so this early return does not leave later callbacks blocked.
                    if (this.IsPostInjectFocuserBaking())
                        return;
                }

                Debug.WriteLine("Bake Finished 2");
                this._HighestTempratureReachedByGCOven = 0;
                this.Valves.SetFocuserBake(false);
                this._M3FocuserBakeWorking = false;
                this._M3Tmr.Dispose();
            }

            this._M3FocuserBakeWorking = false;
        }
        private double _HighestTempratureReachedByGCOven;

        /// <summary>
        /// When a bake timer exists it is disposed and the bake valve is switched off. The item is
        /// cleared in every case, so any callback still arriving returns at its null-item check.
        /// </summary>
        internal void TurnOffPostInjectFocuserBake()
        {
            if (this._M3Tmr != null)
            {
                this._M3Tmr.Dispose();
                this._M3FocuserBakeWorking = false;
                this._HighestTempratureReachedByGCOven = 0;

                Debug.WriteLine("Forced Bake Finished");

                this.Valves.SetFocuserBake(false);
            }

            this._M3FocuserBakeItem = null;
        }

        #endregion Internal

        #endregion Methods

        #region Treverse
        /// <summary>
        /// Measures the minutes since the item's inject time against two windows built from the
        /// method. The first is the post-inject delay plus the bake-out delay; the second is that
        /// sum plus the bake-out duration. For example, delays of 2 and 3 with a duration of 10
        /// give waiting until minute 5, baking with the valve on until minute 15, and false from
        /// minute 15 on. Requires _M3FocuserBakeItem with an inject time and _M3FocuserMethod to be
        /// set.
        /// </summary>
        private bool IsPostInjectFocuserBaking()
        {
            // Focuser Bake
            var now = DateTime.Now;
            var totalMinutes = now.Subtract(this._M3FocuserBakeItem.InjectTime.Value).TotalMinutes;
            var delayDuration = this._M3FocuserMethod.PostInjectDelayDuration + this._M3FocuserMethod.FocuserBakeOutDelayDuration;

            // Before bake
            if (delayDuration > totalMinutes)
            {
                Debug.WriteLine(Belrador.Common.Functions.Formats.DateTimes.Minutes.Format("Focuser Bake Delay", totalMinutes, delayDuration));
                this._M3FocuserBakeWorking = false;
                return true;
            }
            else
            {
                // During Bake Out:
                var bakeOutDuration = delayDuration + this._M3FocuserMethod.FocuserBakeOutDuration;
                if (bakeOutDuration > totalMinutes)
                {
                    // The bake start time is recorded only on the first callback that falls inside
                    // the bake window.
                    if (this._M3FocuserBakeItem.FocuserBakeStartTime == null)
                        this._M3FocuserBakeItem.FocuserBakeStartTime = DateTime.Now;

                    this.Valves.SetFocuserBake(true);

                    Debug.WriteLine(Belrador.Common.Functions.Formats.DateTimes.Minutes.Format("Focuser Bake", totalMinutes, bakeOutDuration));
                    this._M3FocuserBakeWorking = false;
                    return true;
                }
                else
                {
                    // After Bake
                    return false;
                }
            }
        }

        private bool IsPostInjectFocuserBakingByGCOven()
        {
            // Focuser Bake:
            var gcOvenTemp = this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value;
            if (this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value > this._HighestTempratureReachedByGCOven) this._HighestTempratureReachedByGCOven = this.Instrument.Instrument7200.TemperatureZones.CryoTrap1.Value;

            if (this._HighestTempratureReachedByGCOven < 200)
            {
                string msg = string.Format("Waiting for GC Oven > 200. {0} ", gcOvenTemp.ToString("N0"));
                Debug.WriteLine(msg);

                this._M3FocuserBakeWorking = false;
                return true;
            }
            else if (gcOvenTemp > 190)
            {
                Debug.WriteLine(String.Format("Waiting for GC Oven {0} < 190", gcOvenTemp.ToString("N0")));
                this._M3FocuserBakeWorking = false;
                return true;
            }
            else
            {
                if (this._M3FocuserBakeItem.FocuserBakeStartTime == null)
                    this._M3FocuserBakeItem.FocuserBakeStartTime = DateTime.Now;

                var now = DateTime.Now;
                var runTime = now.Subtract(this._M3FocuserBakeItem.FocuserBakeStartTime.Value).TotalMinutes;
                var timeForOvenToHeatUp = this._M3FocuserMethod.FocuserBakeOutDuration;

                if (runTime < this._M3FocuserMethod.FocuserBakeOutDuration)
                {
                    this.Valves.SetFocuserBake(true);

                    Debug.WriteLine(string.Format("Focuser Baking {0} ({1})", runTime.ToString("N2"), timeForOvenToHeatUp.ToString("N2"))); ;
                    this._M3FocuserBakeWorking = false;
                    return true;
                }
                else
                {
                    Debug.WriteLine("Bake Finished");

                    this._M3FocuserBakeWorking = false;
                    return false;
                }

            }
        }

        /// <summary>
        /// The _Disposed guard means hardware is switched off only once. On explicit disposal, all
        /// 7200 temperature zones and valves are turned off, the 7650 mixing oven is stopped and
        /// the bake timer is disposed. The base class is disposed on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._Disposed)
            {
                if (disposing)
                {
                    if (this.Instrument != null)
                    {
                        if (this.Instrument.Instrument7200 != null)
                        {
                            this.Instrument.Instrument7200.TemperatureZones.TurnOffAllZones();
                            this.Instrument.Instrument7200.Valves.TurnOffAllValves();
                        }

                        if (this.Instrument.Instrument7650 != null)
                            this.Instrument.Instrument7650.MixingOven.Stop();
                    }

                    if (_M3Tmr != null)
                        _M3Tmr.Dispose();
                }

                this._Disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
