/*
 * Backs the sequence editing screen, where each row holds a method file, inlet, tray, position and
 * an optional real-time schedule. The configuration held in _ConfigSub sets how many default rows
 * there are, the method dialog filter, position ranges and the volume mask, and its change
 * notifications are passed on to this view model's properties. Edits to rows flow through
 * OnCollectionItemPropertyChanged, which goes from inlet to inlet type to default tray and then
 * recomputes position limits. Real-time scheduling gives blank rows hourly times from a start
 * time, asking the validator for free slots. Initialize builds the configuration before adding
 * rows and subscribes to events last; Dispose releases those subscriptions.
 */
namespace Brivabex.Modules.Sequence.ViewModels
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Forms;

    using Belrador.Common.Data.E7200.Enums;
    using Belrador.Common.Extensions.Information;
    using Belrador.Common.Modules.ApplicationStatus.Events;
    using Belrador.Common.Modules.Sequence.Enums;
    using Belrador.Common.Modules.Sequence.ViewModels;
    using Belrador.MVVM.Collections;
    using Belrador.MVVM.Commands;

    using global::Brivabex.Infrastructure.Directories;
    using global::Brivabex.Infrastructure.Enums;
    using global::Brivabex.Infrastructure.Extensions;
    using global::Brivabex.Modules.Configuration.Models;
    using global::Brivabex.Modules.Configuration.ViewModels;
    using global::Brivabex.Modules.Sequence.Models;
    using global::Brivabex.Modules.Sequence.Validation;


    using Prism.Events;

    using Telerik.Reporting;
    using Telerik.Reporting.Processing;
    using Belrador.MVVM.Utils.DesignMode;

    public sealed class SequenceViewModel : SequenceViewModelBase<SequenceModel, SequenceCollection, SequenceItem>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Parameterless constructor: at design time it builds sample rows; otherwise it runs
        /// Initialize with no event aggregator and no configuration, so ConfigurationSub is built
        /// from the aggregator alone and the busy-event subscription is skipped.
        /// </summary>
        public SequenceViewModel()
        {
            if (IsDesignTime)
            {
                this.InitializeForDesignTime();
            }
            else
            {
                this.Initialize();
            }
        }


        #endregion
        
        /// <summary>
        /// Minutes added to the current time when no row has a real time yet, giving the first
        /// scheduled slot some lead time.
        /// </summary>
        private const double REAL_TIME_SCHEDULE_GRACE_TIME_MIN = 5; //Five minutes

        #region Fields

        /// <summary>
        /// Owned by this view model and used both to check a single row's real time when it changes
        /// and to test whether an hour slot is free during scheduling.
        /// </summary>
        private readonly SequenceRealTimeValidator _RealTimeValidator = new SequenceRealTimeValidator();
        /// <summary>
        /// Configuration view shared by most logic here: inlet lookup, tray limits, default method,
        /// real-time and volume-mask flags; it is disposed with this view model.
        /// </summary>
        private ConfigurationSub _ConfigSub;
        private IEventAggregator _EventAggregator;
        private SequenceInletOptionCollection _InletOptionCollection;
        private bool _IsMIL3;
        private SequenceTrayOptionCollection _TrayOptionCollection;
        private string _VolumeMask;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Constructor for callers that supply the event aggregator and configuration model; both
        /// are forwarded to ConfigurationSub, and the aggregator is also used for the busy
        /// subscription.
        /// </summary>
        internal SequenceViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration)
        {
            this.Initialize(eventAggregator, configuration);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Exports the sequence report; disabled while IsRunInProgress is true, which follows the
        /// busy event filtered to "SequenceProcess".
        /// </summary>
        public BelradorCommand ExportCommand { get; private set; }

        /// <summary>
        /// Filtered view over the inlet options; only options with IsVisible set pass, and it is
        /// refreshed when any option's property changes.
        /// </summary>
        public ICollectionView InletCollectionView { get; private set; }
        /// <summary>
        /// Read straight from the configuration, with no backing field; ConfigSub_PropertyChanged
        /// raises the change notification so bindings update when the configuration flag flips.
        /// </summary>
        public bool IsRealTimeEnabled
        {
            get {  return _ConfigSub.IsRealTimeEnabled; }
        }

        /// <summary>
        /// True only when the configuration's default method is MIL; set once in Initialize and
        /// again on every DefaultMethod change.
        /// </summary>
        public bool IsMIL3
        {
            get
            {
                return _IsMIL3;
            }

            private set
            {
                SetProperty(ref _IsMIL3, value);
            }
        }

        /// <summary>
        /// Opens a method file dialog and assigns the chosen file to the selected rows that accept
        /// it.
        /// </summary>
        public BelradorCommand MethodNameCommand { get; private set; }

        public ICollectionView TrayCollectionView { get; private set; }

        /// <summary>
        /// Takes a count of rows to schedule; zero clears the real times on blank rows instead.
        /// </summary>
        public BelradorCommand LoadRealTimeSequenceCommand { get; private set; }

        /// <summary>
        /// Input mask for the volume fields, switched between two mask strings by the
        /// configuration's IsVolumeMaskEnabled flag.
        /// </summary>
        public string VolumeMask
        {
            get
            {
                return _VolumeMask;
            }

            private set
            {
                SetProperty(ref _VolumeMask, value);
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The items still to run: those queued or to repeat.
        /// </summary>
        public int ItemsToComplete => Model.Collection.Count(q => q.Status == SequenceStatus.Queue || q.Status == SequenceStatus.Repeat);

        /// <summary>
        /// True only when inlet one is configured as E7410 and at least one queued row uses tray P;
        /// rows with any other status are ignored.
        /// </summary>
        public bool DoesSequenceContains7410Run()
        {
            if (!(this._ConfigSub.InletOneValue == InletTypes.E7410))
            {
                return false;
            }

            foreach (var item in Model.Collection)
            {
                if (item.Status == SequenceStatus.Queue && item.Tray == TrayTypes.P)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test for the E7650 inlet: inlet one must be E7650 and some queued row must sit on
        /// tray A, B, C or D.
        /// </summary>
        public bool DoesSequenceContains7650Run()
        {
            if (!(this._ConfigSub.InletOneValue == InletTypes.E7650))
            {
                return false;
            }

            foreach (var item in Model.Collection)
            {
                if (item.Status == SequenceStatus.Queue && this.Is7650Tray(item))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Needs the configuration to be a CTS 7200 and a queued row whose RunType equals the CTS
        /// enum name, compared without regard to case.
        /// </summary>
        public bool DoesSequenceContainsCtsRun()
        {
            if (!(this._ConfigSub.E7200Value == E7200Types.Is7200Cts))
            {
                return false;
            }

            foreach (var item in Model.Collection)
            {
                if (item.Status == SequenceStatus.Queue
                    && item.RunType.ToUpper() == MethodTypes.CTS.ToString().ToUpper())
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rows made here are blank, have an empty method name and are editable;
        /// GetFirstRealTimeItem also returns one when no row has a real time.
        /// </summary>
        protected override SequenceItem BlankItemModel()
        {
            return new SequenceItem() { Status = SequenceStatus.Blank, MethodName = string.Empty, IsEnabled = true };
        }

        /// <summary>
        /// Fill-and-increment is allowed only if the base check passes and the first cached row has
        /// a real tray other than F and a numeric position, because IncrementItem computes
        /// positions from that number.
        /// </summary>
        protected override bool FillAndIncrementCanExecute(object arg)
        {
            if (base.FillAndIncrementCanExecute(arg))
            {
                return this.CachedItems[0].Tray != TrayTypes.None && this.CachedItems[0].Tray != TrayTypes.F
                    && this.CachedItems[0].Position.IsNumeric();
            }

            return false;

        }

        /// <summary>
        /// Copies the first cached row into the item, then replaces its position with one derived
        /// from the count, the cached position and the last position of that tray: 16 for T, 9 for
        /// C and D, 10 for P, and the configured last position for A and B. Trays F and O, and any
        /// tray not listed, keep the copied position.
        /// </summary>
        protected override void IncrementItem(SequenceItem item, int count)
        {
            this.PasteItem(item);
            switch (this.CachedItems[0].Tray)
            {
                case TrayTypes.T:
                    {
                        item.Position = this.DetermineNextPosition(count, this.CachedItems[0].Position, 16);
                        break;
                    }

                case TrayTypes.A:
                    {
                        item.Position = this.DetermineNextPosition(
                            count, 
                            this.CachedItems[0].Position, 
                            this._ConfigSub.LastTrayAPosition);
                        break;
                    }

                case TrayTypes.B:
                    {
                        item.Position = this.DetermineNextPosition(
                            count, 
                            this.CachedItems[0].Position, 
                            this._ConfigSub.LastTrayBPosition);
                        break;
                    }

                case TrayTypes.C:
                    {
                        item.Position = this.DetermineNextPosition(count, this.CachedItems[0].Position, 9);
                        break;
                    }

                case TrayTypes.D:
                    {
                        item.Position = this.DetermineNextPosition(count, this.CachedItems[0].Position, 9);
                        break;
                    }

                case TrayTypes.P:
                    {
                        item.Position = this.DetermineNextPosition(count, this.CachedItems[0].Position, 10);
                        break;
                    }

                case TrayTypes.F:
                    {
                        break;
                    }

                case TrayTypes.O:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Starts a new sequence by clearing every row and adding the default rows: 24 with real
        /// time enabled, 100 without.
        /// </summary>
        protected override void NewExecute(object arg)
        {
            this.Model.Collection.Clear();
            this.AddDefaultSequenceItems();
        }

        /// <summary>
        /// Overridden with an empty body, so adding or removing rows triggers nothing in this
        /// class.
        /// </summary>
        protected override void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles changes from individual rows. An Inlet change sets InletType from the
        /// configuration; if the row then raises an InletType change, this handler runs again and
        /// picks the default tray for that inlet type. A method name or real-time change updates
        /// the status, and a real-time change is validated against the other rows first. Whatever
        /// property changed, position limits are recomputed at the end.
        /// </summary>
        protected override void OnCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var sequenceItem = sender as SequenceItem;
            if (sequenceItem == null)
            {
                return;
            }

            if (e.PropertyName == "Inlet")
            {
                sequenceItem.InletType = this._ConfigSub.GetInletType(sequenceItem.Inlet);
            }
            else if (e.PropertyName == "InletType")
            {
                sequenceItem.Tray = this.GetDefaultTrayPosition(sequenceItem.InletType);
            }
            else if (e.PropertyName == nameof(sequenceItem.MethodName))
            {
                sequenceItem.AutoSetStatus(IsRealTimeEnabled);
            }
            else if (e.PropertyName == nameof(sequenceItem.RealTime))
            {
                this._RealTimeValidator.ValidateRealTime(sequenceItem, this.Collection);
                sequenceItem.AutoSetStatus(IsRealTimeEnabled);
            }
            

            this.SetSequenceItemMinMax(sequenceItem);
        }

        /// <summary>
        /// Empty override: changes to model-level properties need no handling here.
        /// </summary>
        protected override void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Copies identity, method, inlet, tray, position, warnings and volumes from the first
        /// cached row. The status becomes Queue only when the copied method name is not empty;
        /// otherwise the target keeps its own status. The error text is always cleared and the row
        /// enabled.
        /// </summary>
        protected override void PasteItem(SequenceItem item)
        {
            item.ID = this.CachedItems[0].ID;
            item.MethodName = this.CachedItems[0].MethodName;
            item.Name = this.CachedItems[0].Name;
            item.Inlet = this.CachedItems[0].Inlet;
            item.SequenceID = this.CachedItems[0].SequenceID;
            if (!string.IsNullOrEmpty(this.CachedItems[0].MethodName))
            {
                item.Status = Belrador.Common.Modules.Sequence.Enums.SequenceStatus.Queue;
            }

            item.Tray = this.CachedItems[0].Tray;
            item.Position = this.CachedItems[0].Position;
            item.Warnings = this.CachedItems[0].Warnings;
            item.CalStdVolume = this.CachedItems[0].CalStdVolume;
            item.SampleVolume = this.CachedItems[0].SampleVolume;
            item.IntStdVolume = this.CachedItems[0].IntStdVolume;
            item.IsEnabled = true;
            item.Error = string.Empty;  
        }

        /// <summary>
        /// Blank rows lose their method name; the inject time is cleared for every row whatever its
        /// status.
        /// </summary>
        protected override void ResetItem(SequenceItem item)
        {
            if (item.Status == SequenceStatus.Blank)
            {
                item.MethodName = string.Empty;
            }

            item.InjectTime = null;
        }

        /// <summary>
        /// Builds a Windows Forms filter string of "label|pattern" pairs for the default method
        /// type, with MIL3 added as a second choice when an E7650 is present. For example, CTD with
        /// Has7650 gives "CTD3 (*.CTD3)|*.CTD3|MIL3 (*.MIL3)|*.MIL3|All files (*.*)|*.*" if
        /// ExtensionTypes.MIL3 prints as MIL3. CTD and MSD share the CTD3 pair.
        /// </summary>
        private string BuildDialogFilter()
        {
            string _filter = string.Empty;
            switch (_ConfigSub.DefaultMethod)
            {
                case MethodTypes.CTD:
                case MethodTypes.MSD:
                    _filter = "CTD3 (*.CTD3)|*.CTD3";
                    if (_ConfigSub.Has7650)
                    {
                        _filter += $"|{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    }
                    break;
                case MethodTypes.MPT:
                    _filter += $"{ExtensionTypes.MPT3} (*.{ExtensionTypes.MPT3})|*.{ExtensionTypes.MPT3}";
                    if (_ConfigSub.Has7650)
                    {
                        _filter += $"|{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    }
                    break;
                case MethodTypes.MIL:
                   
                    _filter = $"{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    break;

                case MethodTypes.CTS:
                    _filter = $"{ExtensionTypes.CTS} (*.{ExtensionTypes.CTS})|*.{ExtensionTypes.CTS}";
                    if (_ConfigSub.Has7650)
                    {
                        _filter += $"|{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    }
                    break;
                case MethodTypes.CTSC2:
                    _filter = $"{ExtensionTypes.CTSC2} (*.{ExtensionTypes.CTSC2})|*.{ExtensionTypes.CTSC2}";

                    if (_ConfigSub.Has7650)
                    {
                        _filter += $"|{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    }
                    break;
                case MethodTypes.CTSLN2:
                    _filter = $"{ExtensionTypes.CTSLN2} (*.{ExtensionTypes.CTSLN2})|*.{ExtensionTypes.CTSLN2}";
                    if (_ConfigSub.Has7650)
                    {
                        _filter += $"|{ExtensionTypes.MIL3} (*.{ExtensionTypes.MIL3})|*.{ExtensionTypes.MIL3}";
                    }
                    break;
            }

            //all files
            _filter += $"|All files (*.*)|*.*";
            return _filter;
        }

        /// <summary>
        /// Keeps the properties derived from configuration in step with it: the volume mask, the
        /// IsMIL3 flag and the IsRealTimeEnabled notification.
        /// </summary>
        private void ConfigSub_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == nameof(_ConfigSub.IsVolumeMaskEnabled))
            {
                this.SetVolumeMask();
            }
            else if (e.PropertyName == nameof(_ConfigSub.DefaultMethod))
            {
                IsMIL3 = _ConfigSub.DefaultMethod == MethodTypes.MIL;
            }
            else if (e.PropertyName == nameof(_ConfigSub.IsRealTimeEnabled))
            {
                RaisePropertyChanged(nameof(IsRealTimeEnabled));
            }
        }
       

        /// <summary>
        /// Picks "#4.1" when the volume mask is enabled and "#4" otherwise; runs at start-up and
        /// whenever that flag changes.
        /// </summary>
        private void SetVolumeMask()
        {
            if(this._ConfigSub.IsVolumeMaskEnabled)
            {
                this.VolumeMask = "#4.1";
            }
            else
            {
                this.VolumeMask = "#4";
            }
        }
        private bool ExportCanExecute(object parameter)
        {
            return !this.IsRunInProgress;
        }

        /// <summary>
        /// The command parameter is the export format, such as pdf; the report is built from the
        /// current model and then rendered and saved by Save.
        /// </summary>
        private void ExportExecute(object parameter)
        {
            InstanceReportSource report = this.GenerateReport();
            this.Save(parameter.ToString(), report);
        }

        /// <summary>
        /// The document name is the current local time written as year, month, day, hour and minute
        /// digits with no separators, which Save then uses as the suggested file name. A shallow
        /// clone of the model is the report's "obj" data source.
        /// </summary>
        internal InstanceReportSource GenerateReport()
        {
            InstanceReportSource report = new InstanceReportSource();
            SequenceReport reportForCode = new SequenceReport();
            reportForCode.DocumentName = DateTime.Now.ToString("yyyyMMddHHmm");
            reportForCode.objectDataSource1.Parameters["obj"].Value = this.Model.ShallowClone();
            report.ReportDocument = reportForCode;
            return report;
        }

        /// <summary>
        /// Reads _ConfigSub, so the configuration must exist before this runs; adds 24 single-can
        /// rows when real time is enabled and 100 otherwise.
        /// </summary>
        private void AddDefaultSequenceItems()
        {
            if (this._ConfigSub.IsRealTimeEnabled)
            {
                this.Model.Collection.AddSingleCanItems(24);
            }
            else
            {
                this.Model.Collection.AddSingleCanItems(100);
            }
        }

        /// <summary>
        /// Order matters: the model and _ConfigSub are created before the default rows because
        /// AddDefaultSequenceItems reads the configuration, and rows exist before their position
        /// limits are set. The WPF collection views are created through DesignModeHelper.RunWpf.
        /// Event handlers are attached last, after every object they touch has been built.
        /// </summary>
        private void Initialize(IEventAggregator eventAggregator = null, IConfigurationModel configuration = null)
        {
            // Sequences are saved with the "7200.Seq" extension in the configured sequences folder
            // by default.
            this.DefaultExtension = "7200.Seq";
            this.DefaultSelectedExportFormat = "7200.Seq";
            this.DefaultFolder = Paths.Current.Sequences;
            this._EventAggregator = eventAggregator;
            this.Model = new SequenceModel();
            if (configuration == null)
            {
                this._ConfigSub = new ConfigurationSub(this._EventAggregator);
            }
            else
            {
                this._ConfigSub = new ConfigurationSub(this._EventAggregator, configuration);
            }
            
            this.AddDefaultSequenceItems();
            this._InletOptionCollection = new SequenceInletOptionCollection(this._EventAggregator);
            DesignModeHelper.RunWpf(() =>
            {
                this.InletCollectionView = CollectionViewSource.GetDefaultView(this._InletOptionCollection);
                this.InletCollectionView.Filter = this.InletFilter;
            });
          
            this._TrayOptionCollection = new SequenceTrayOptionCollection(this._EventAggregator);
            DesignModeHelper.RunWpf(() =>
            {
                this.TrayCollectionView = CollectionViewSource.GetDefaultView(this._TrayOptionCollection);
                this.TrayCollectionView.Filter = this.TrayFilter;
            });

            // Sets position limits for the default rows up front, because the property-change
            // handler only runs on later edits.
            foreach (SequenceItem item in this.Collection)
            {
                this.SetSequenceItemMinMax(item);
            }

            this.LoadRealTimeSequenceCommand = new BelradorCommand(LoadRealTimeSequenceExecute);

            this.ExportCommand = new BelradorCommand(
                this.ExportExecute, 
                this.ExportCanExecute,
                true);
            this.MethodNameCommand = new BelradorCommand(this.MethodNameExecute, true);
            // Reads the initial DefaultMethod and volume-mask flag directly; later changes come
            // through ConfigSub_PropertyChanged.
            this.IsMIL3 = _ConfigSub.DefaultMethod == MethodTypes.MIL;
            this.SetVolumeMask();
            this.SubscribeToEvents();
        }

        /// <summary>
        /// The parameter is converted with Convert.ToInt32 and clamped to 0 through 24, so "30"
        /// schedules 24 rows and -3 becomes 0. Zero removes real times from blank rows; any
        /// positive count schedules that many slots.
        /// </summary>
        private void LoadRealTimeSequenceExecute(object obj)
        {
            if (obj == null)
            {
                return;
            }

            int itemsToAdd = Convert.ToInt32(obj);

            if (itemsToAdd > 24)
            {
                itemsToAdd = 24;
            }
            else if(itemsToAdd < 0)
            {
                itemsToAdd = 0;
            }

            //Blank RealTime
            if(itemsToAdd == 0)
            {
                // GetHasBlankRealTimeItems returns false when real time is disabled, so nothing is
                // cleared then.
                if(GetHasBlankRealTimeItems())
                {
                   //All blank items with real time get the real time removed
                   Collection.Where(q => q.RealTime.HasValue && q.Status == SequenceStatus.Blank).ToList()
                        .ForEach(q => q.RealTime = null);
                }
            }
            else
            {
                LoadRealTimeSchedules(itemsToAdd);
            }
        }

        /// <summary>
        /// Maps an inlet type to its default tray: T for the syringe inlets listed, A for E7650, P
        /// for E7410, and S for everything else, including single can and error.
        /// </summary>
        private TrayTypes GetDefaultTrayPosition(InletTypes inletType)
        {
            switch (inletType)
            {

                //Syringe check
                case InletTypes.E7016CA2:
                case InletTypes.E7016D:
                case InletTypes.E7032:
                case InletTypes.E7032D:
                    return TrayTypes.T;

                case InletTypes.E7650:
                    return TrayTypes.A;

                case InletTypes.E7410:
                    return TrayTypes.P;
                    
                default:
                    return TrayTypes.S;
            }
        }

        /// <summary>
        /// When a row already has a real time, the start is the next upcoming row time from
        /// GetFirstRealTimeItem. Otherwise it is now plus five minutes, truncated to the minute:
        /// 10:57:42 gives 11:02:42 and then 11:02:00.
        /// </summary>
        private DateTime GetRealTimeScheduleStartTime()
        {

            //Get First Item
            if (GetHasRealTimeItems())
            {
                return GetFirstRealTimeItem().RealTime.Value;
            }

            //Current time plus grace, truncated to the minute
            var time = DateTime.Now.AddMinutes(REAL_TIME_SCHEDULE_GRACE_TIME_MIN);

            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0);
        }

        /// <summary>
        /// Gives blank rows that have no real time consecutive hourly times from the start time,
        /// taking rows in the numeric order of their Name; int.Parse throws if a Name is not an
        /// integer.
        /// </summary>
        private void LoadRealTimeSchedules(int itemsToAdd)
        {
            //Sort blank rows by LineId
            IEnumerable<SequenceItem> blankItems = Collection.Where(q => !q.RealTime.HasValue && q.Status == SequenceStatus.Blank);
            var blankItemsSorted = blankItems.OrderBy(q => int.Parse(q.Name)).ToList();

            // Shared across all rows, so each row continues from the hour after the last slot
            // tried rather than restarting at the start time.
            int hoursAdded = 0;

            // Counts slots tried, not rows filled. With itemsToAdd 3, if 11:02 is taken and 12:02
            // and 13:02 are free, row one costs two tries and gets 12:02, row two gets 13:02 and
            // the count reaches 3, so a third row gets nothing.
            int itemsAdded = 0;

            //Start Time
            var timeStart = GetRealTimeScheduleStartTime();

            //For Each Blank Item
            foreach (var item in blankItemsSorted)
            {
                //Excluded item check
                if(item.Status == SequenceStatus.Excluded)
                {
                    continue;
                }

                //Early exit if not enough items
                if (itemsAdded >= itemsToAdd)
                {
                    break;
                }

                //Initial loop condition
                bool hasSetTime = false;
                // The do loop always makes at least one try per row. The 25-hour bound stops
                // retries only until hoursAdded first reaches 25; after that each remaining row
                // gets a single try at the next hour.
                do
                {

                    //Add time and add another hour to check next time slot
                    var timeToAdd = timeStart.AddHours(hoursAdded);
                    hoursAdded++;

                    //Try to Load Time to Slot, set has set true if success
                    hasSetTime = TryLoadScheduleTime(item, timeToAdd);
                    itemsAdded++;
                  
                    //Check for infinite loop, and for next loop condition while the time to set isnt available
                } while (!hasSetTime && hoursAdded < 25);
                
            }
        }

        /// <summary>
        /// Only the time of day is checked with the validator, so the date part of dateTime does
        /// not affect availability. On success the row's RealTime is set, which also passes through
        /// the row property-change handler if the row raises that change.
        /// </summary>
        private bool TryLoadScheduleTime(SequenceItem item, DateTime dateTime)
        {
            //Check if time is open
            if (_RealTimeValidator.GetIsTimeAvailable(dateTime.TimeOfDay))
            {
                //Yes: Open, so set to the RealTime Sequence
                item.RealTime = dateTime;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Design-time data: default rows with the first row excluded and the third disabled, so
        /// the designer shows those states; only the tray view is created.
        /// </summary>
        private void InitializeForDesignTime()
        {
            this.Model = new SequenceModel();
            this.AddDefaultSequenceItems();
            this.Collection.First().Status = SequenceStatus.Excluded;
            this.Collection[2].IsEnabled = false;
            this._TrayOptionCollection = new SequenceTrayOptionCollection(null);
            DesignModeHelper.RunWpf(() => this.TrayCollectionView = CollectionViewSource.GetDefaultView(this._TrayOptionCollection));
        }

        /// <summary>
        /// Recreates the model if it is null, then replaces every row with the default set for the
        /// current real-time setting.
        /// </summary>
        protected override void SetModelDefaultValues()
        {
            if (this.Model == null) this.Model = new SequenceModel();
            this.Model.Collection.Clear();
            AddDefaultSequenceItems();
        }

        /// <summary>
        /// A WPF collection view does not re-run its filter when an item's property changes, so the
        /// matching handler below calls Refresh whenever an option changes.
        /// </summary>
        private bool InletFilter(object item)
        {
            SequenceInletOption inlet = item as SequenceInletOption;
            return inlet.IsVisible;
        }

        private void InletOptionCollection_CollectionItemPropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            DesignModeHelper.RunWpf(() => this.InletCollectionView.Refresh());
        }

        /// <summary>
        /// Trays A through D are treated as E7650 trays; every other tray returns false.
        /// </summary>
        private bool Is7650Tray(SequenceItem item)
        {
            if (item.Tray == TrayTypes.A)
            {
                return true;
            }
            else if (item.Tray == TrayTypes.B)
            {
                return true;
            }
            else if (item.Tray == TrayTypes.C)
            {
                return true;
            }
            else if (item.Tray == TrayTypes.D)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// FilterIndex 1 selects the first pair from BuildDialogFilter, the one for the default
        /// method type. Cancelling leaves every row untouched. Otherwise the chosen path goes to
        /// each selected row for which GetIsBlankQueuedOrRepeat is true, and each assignment
        /// updates that row's status through the property-change handler.
        /// </summary>
        private void MethodNameExecute(object obj)
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                DefaultExt = _ConfigSub.DefaultMethod.GetExtensionsString(),
                Filter = BuildDialogFilter(),
                FilterIndex = 1,
                InitialDirectory = Paths.Current.Methods,
                ShowHelp = false
            };

            string fileName = string.Empty;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = dialog.FileName;
            }
            else
            {
                return;
            }

            foreach (SequenceItem item in this.SelectedItems)
            {
                if (item.GetIsBlankQueuedOrRepeat())
                {
                    item.MethodName = fileName;
                }
            }
        }

        /// <summary>
        /// The busy event is shared, so only events whose filter is "SequenceProcess" update
        /// IsRunInProgress, which in turn gates export.
        /// </summary>
        private void OnIsBusyChangedCallBack(IsBusyChangedEventArgs args)
        {
            if (args.Filter == "SequenceProcess")
            {
                this.IsRunInProgress = args.Value;
            }
        }

        /// <summary>
        /// The report is rendered before the save dialog opens, using the extension in upper case
        /// as the format name (pdf becomes PDF), so cancelling the dialog throws the rendered bytes
        /// away. The suggested file name comes from the rendered document's name and extension.
        /// </summary>
        private void Save(string extension, InstanceReportSource report)
        {
            string _ext = extension.ToLower();
            ReportProcessor reportProcessor = new ReportProcessor();
            RenderingResult result = reportProcessor.RenderReport(_ext.ToUpper(), report, null);

            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                DefaultExt = string.Format("*.{0}", _ext),
            };

            if (_ext == "pdf")
                saveFileDialog.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", _ext);

            if (_ext == "xls")
                saveFileDialog.Filter = string.Format("Excel Document (*.{0})|*.{0}", _ext);
            else
                saveFileDialog.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", _ext);


            saveFileDialog.FileName = result.DocumentName + "." + result.Extension;
            saveFileDialog.InitialDirectory = this.DefaultFolder;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The stream from the dialog is owned by the writer and closed when the using
                // block ends.
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(saveFileDialog.OpenFile()))
                {
                    writer.Write(result.DocumentBytes);
                }
            }
        }

        

        /// <summary>
        /// Sets a row's position range from its inlet type: 0 to 1 for error and single can, 1 to
        /// 16 for the syringe inlets, 1 to 10 for E7410, and the configured tray limits for E7650.
        /// Inlet types not listed leave the current range as it is.
        /// </summary>
        private void SetSequenceItemMinMax(SequenceItem sequenceItem)
        {
            switch (_ConfigSub.GetInletType(sequenceItem.Inlet))
            {
                case InletTypes.Error:
                    {
                        sequenceItem.MaxPositions = 1;
                        sequenceItem.MinPositions = 0;
                        break;
                    }

                case InletTypes.SingleCan:
                    {
                        sequenceItem.MaxPositions = 1;
                        sequenceItem.MinPositions = 0;
                        break;
                    }

                case InletTypes.E7016CA2:
                    {
                        sequenceItem.MaxPositions = 16;
                        sequenceItem.MinPositions = 1;
                        break;
                    }

                case InletTypes.E7016D:
                    {
                        sequenceItem.MaxPositions = 16;
                        sequenceItem.MinPositions = 1;
                        break;
                    }

                case InletTypes.E7032:
                    {
                        sequenceItem.MaxPositions = 16;
                        sequenceItem.MinPositions = 1;
                        break;
                    }

                case InletTypes.E7032D:
                    {
                        sequenceItem.MaxPositions = 16;
                        sequenceItem.MinPositions = 1;
                        break;
                    }

                case InletTypes.E7650:
                    {
                        sequenceItem.MaxPositions = this._ConfigSub.MaxTrayPositions(sequenceItem.Tray);
                        sequenceItem.MinPositions = this._ConfigSub.MinTrayPositions(sequenceItem.Tray);
                        break;
                    }

                case InletTypes.E7410:
                    {
                        sequenceItem.MaxPositions = 10;
                        sequenceItem.MinPositions = 1;
                        break;
                    }
            }
        }

        /// <summary>
        /// Each source is null-checked because the design-time path creates only some of them; the
        /// busy subscription is skipped when there is no event aggregator.
        /// </summary>
        private void SubscribeToEvents()
        {
            if (_InletOptionCollection != null)
            {
                _InletOptionCollection.CollectionItemPropertyChanged += InletOptionCollection_CollectionItemPropertyChanged;
            }

            if (_TrayOptionCollection != null)
            {
                _TrayOptionCollection.CollectionItemPropertyChanged += TrayOptionCollection_CollectionItemPropertyChanged;
            }

            if (_ConfigSub != null)
            {
                _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;
            }

            _EventAggregator?.GetEvent<IsBusyChangedEvent>().Subscribe(OnIsBusyChangedCallBack);
        }

        private bool TrayFilter(object item)
        {
            SequenceTrayOption tray = item as SequenceTrayOption;
            return tray.IsVisible;
        }

        /// <summary>
        /// Re-applies TrayFilter after any tray option changes, since the view does not re-filter
        /// on its own.
        /// </summary>
        private void TrayOptionCollection_CollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DesignModeHelper.RunWpf(() => this.TrayCollectionView.Refresh());
        }

        /// <summary>
        /// Returns true if any sequence item has real time set
        /// </summary>
        public bool GetHasRealTimeItems()
        {
            // With real time disabled this reports false even if rows still hold real times, which
            // also stops the schedule from starting at an existing row's time.
            if (!this._ConfigSub.IsRealTimeEnabled)
            {
                return false;
            }
            return Collection.Any(q => q.RealTime.HasValue);
        }

        /// <summary>
        /// Same real-time gate; counts only blank rows that carry a real time.
        /// </summary>
        public bool GetHasBlankRealTimeItems()
        {
            if (!this._ConfigSub.IsRealTimeEnabled)
            {
                return false;
            }
            return Collection.Any(q => q.RealTime.HasValue && q.Status == SequenceStatus.Blank);
        }

        /// <summary>
        /// Returns earliest in terms of time non past real time scheduled item
        /// </summary>
        public SequenceItem GetFirstRealTimeItem()
        {
            if (GetHasRealTimeItems())
            {
                // Orders by time of day only, ignoring the date. With rows at 09:00, 14:00 and
                // 20:00, the result is the 20:00 row at 15:30, and at 21:00 no row is later, so
                // the 09:00 row is returned.
                var timeOrdered = Collection.Where(q => q.RealTime.HasValue).OrderBy(q => q.RealTime.Value.TimeOfDay);
                foreach (var item in timeOrdered)
                {
                    if (item.RealTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                    {
                        return item;
                    }
                }

                //Return if none other is found past the current time, first item can be returned
                //As this sequence is encapsulated within a midnight event
                return timeOrdered.First();
            }
            else
            {
                // Returns a fresh blank row whose RealTime is unset; GetRealTimeScheduleStartTime
                // only reads the value after GetHasRealTimeItems is true.
                return this.BlankItemModel();
            }
        }

        /// <summary>
        /// Mirrors SubscribeToEvents so that no handler keeps this view model alive after disposal.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            if (_InletOptionCollection != null)
            {
                _InletOptionCollection.CollectionItemPropertyChanged -= InletOptionCollection_CollectionItemPropertyChanged;
            }

            if (_TrayOptionCollection != null)
            {
                _TrayOptionCollection.CollectionItemPropertyChanged -= TrayOptionCollection_CollectionItemPropertyChanged;
            }

            if (_ConfigSub != null)
            {
                _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;
            }

            _EventAggregator?.GetEvent<IsBusyChangedEvent>().Unsubscribe(OnIsBusyChangedCallBack);
        }
        bool _Disposed;
        /// <summary>
        /// _Disposed makes a second call skip cleanup. Handlers are detached before the
        /// configuration and option collections they point to are disposed, and the base class is
        /// called every time.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    this.UnsubscribeFromEvents();
                    if (this._ConfigSub != null) { _ConfigSub.Dispose(); }
                    if (this._InletOptionCollection != null) { _InletOptionCollection.Dispose(); }
                    if (this._TrayOptionCollection != null) { _TrayOptionCollection.Dispose(); }
                }
                _Disposed = true;
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
