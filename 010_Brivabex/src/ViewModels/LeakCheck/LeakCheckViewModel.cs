using Belrador.Common.Modules.Sequence.ViewModels;
using Belrador.MVVM.Commands;
using Belrador.MVVM.Utils.DesignMode;
using Brivabex.Infrastructure.Directories;
using Brivabex.Modules.Configuration.Models;
using Brivabex.Modules.Configuration.ViewModels;
using Brivabex.Modules.LeakCheck.Models;
using Prism.Events;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Brivabex.ViewModels.LeakCheck
{
	public sealed partial class LeakCheckViewModel : SequenceViewModelBase<LeakCheckModel, LeakCheckCollection, LeakCheckItem>, ILeakCheck
	{
		#region Private Fields

		private readonly ConfigurationSub _ConfigSub;
		private readonly Infrastructure.Models.Inlet.InletsSub _InletsSub;

		/// <summary>
		/// Local event aggregator. Triggers events that other classes are subscribed to.
		/// </summary>
		private readonly IEventAggregator _EventAggregator;

		private object _Report;
		private bool _Disposed;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Default constructor, needed for designtime.
		/// </summary>
		public LeakCheckViewModel()
		{
			if (IsDesignTime)
			{
			}
		}

		#endregion Public Constructors

		#region Internal Constructors

		/// <summary>
		/// In design mode nothing is wired: the subscription fields stay null and Initialize is
		/// skipped.
		/// </summary>
		internal LeakCheckViewModel(IEventAggregator eventAggregator, IConfigurationModel configuration)
		{
			if (IsDesignTime) return;

			_EventAggregator = eventAggregator;
			_ConfigSub = new ConfigurationSub(eventAggregator, configuration);
			_InletsSub = new Infrastructure.Models.Inlet.InletsSub(eventAggregator, configuration);

			// Must follow the field assignments, because Initialize reads _InletsSub and
			// subscribes to both subs and the aggregator.
			Initialize();
		}

		#endregion Internal Constructors

		#region Public Properties

		public BelradorCommand ClearCommand { get; private set; }
		public BelradorCommand ExportCommand { get; private set; }
		public BelradorCommand FillCommand { get; private set; }

		/// <summary>
		/// Each read reinstalls the filter on the default view of Model.Collection. Every binding
		/// to that collection shares this view, so all of them see only enabled rows and rows with
		/// inlet 7200.
		/// </summary>
		public System.ComponentModel.ICollectionView FilteredCollection
		{
			get
			{
				//show enabled items and items with inlet 7200

				var view = System.Windows.Data.CollectionViewSource.GetDefaultView(Model.Collection);
				view.Filter = (item) =>
				{
					var li = item as LeakCheckItem;
					return (li != null && li.IsEnabled) || li.Inlet == 7200;
				};
				return view;
			}
		}

		public int FlushCycles
		{
			get { return Model.FlushCycles; }
			set { Model.FlushCycles = value; }
		}

		public double FlushEvacuationDuration
		{
			get { return Model.FlushEvacuationDuration; }
			set { Model.FlushEvacuationDuration = value; }
		}

		public double FlushPressurizationDuration
		{
			get { return Model.FlushPressurizationDuration; }
			set { Model.FlushPressurizationDuration = value; }
		}

		public double LeakCheckDuration
		{
			get { return Model.LeakCheckDuration; }
			set { Model.LeakCheckDuration = value; }
		}

		public double LeakCheckEqualibrateDuration
		{
			get { return Model.LeakCheckEqualibrateDuration; }
			set { Model.LeakCheckEqualibrateDuration = value; }
		}

		public double LeakCheckEvacuateDuration
		{
			get { return Model.LeakCheckEvacuateDuration; }
			set { Model.LeakCheckEvacuateDuration = value; }
		}

		public object Report
		{
			get { return _Report; }
			private set
			{
				SetProperty(ref _Report, value);
			}
		}

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Initializes the ViewModel.
		/// </summary>
		private void Initialize()
		{
			DefaultExtension = "7200.LK";
			DefaultSelectedExportFormat = "7200.LK";
			DefaultFolder = DefaultFolder = Paths.Current.LeakChecks; //default save path

			// The saved default file supplies the settings when present; otherwise defaults are
			// written so the next start can load them.
			if (DoesDefaultFileExist())
			{
				LoadDefaultExecute(null);
			}
			else
			{
				Model = new LeakCheckModel();
				SetDefaultValues(); //set defaults values

				//save the new file
				SaveDefaultExecute(null);
			}

			// Rows read from the default file are discarded, so the grid always starts from the
			// default item set and only the settings carry over.
			Model.Collection.Clear();
			Model.Collection.AddDefaultItems();

			// Called once here because the handlers subscribed below only react to later changes.
			Update7650Positions(_InletsSub.IsAnyInletA7650);
			
			//---------------------
			//Setup Commands
			//---------------------
			FillCommand = new BelradorCommand(FillExecute, FillCanExecute, true);
			ClearCommand = new BelradorCommand(ClearExecute, ClearCanExecute, true);
			ExportCommand = new BelradorCommand(ExportExecute, ExportCanExecute, true);
			SubscribeToEvents();
		}

		private void SubscribeToEvents()
		{
			//Subscribe to events
			//this is to let the LK tab know if the Fixed C or F locations are enabled or disabled.
			if (_ConfigSub != null) _ConfigSub.PropertyChanged += ConfigSub_PropertyChanged;

			if (_InletsSub != null) _InletsSub.PropertyChanged += InletsSub_PropertyChanged;

			_EventAggregator?.GetEvent<Infrastructure.Events.ConfigViewModelChangedEvent>().Subscribe(OnChangeCallBack);
			SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
		}

		private void InletsSub_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals(nameof(_InletsSub.IsAnyInletA7650)))
				Update7650Positions(_InletsSub.IsAnyInletA7650);
		}

		private void ConfigSub_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// A Fixed C or D change is re-applied using the inlets' current 7650 flag.
			if (e.PropertyName.Equals(nameof(_ConfigSub.IsFixedCEnabled)) || e.PropertyName.Equals(nameof(_ConfigSub.IsFixedDEnabled)))
				Update7650Positions(_InletsSub.IsAnyInletA7650);
		}

		/// <summary>
		/// Must detach every handler attached in SubscribeToEvents, or the subs keep this view
		/// model referenced and its handlers keep running after disposal.
		/// </summary>
		private void UnsubscribeFromEvents()
		{
			if (_ConfigSub != null) _ConfigSub.PropertyChanged -= ConfigSub_PropertyChanged;

			if (_InletsSub != null) _InletsSub.PropertyChanged -= InletsSub_PropertyChanged;

			_EventAggregator?.GetEvent<Infrastructure.Events.ConfigViewModelChangedEvent>().Unsubscribe(OnChangeCallBack);
			SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
		}

		/// <summary>
		/// Creates the model if there is none, then resets both the settings and the rows.
		/// </summary>
		protected override void SetModelDefaultValues()
		{
			if (Model == null) Model = new LeakCheckModel();
			Model.SetDefaultValues();

			Model.Collection.Clear();
			Model.Collection.AddDefaultItems();
		}

		/// <summary>
		/// Sets default values.
		/// </summary>
		private void SetDefaultValues()
		{
			Model.SetDefaultValues();
		}

		/// <summary>
		/// Generates the document.
		/// </summary>
		internal void GenerateReport()
		{
			var report = new Telerik.Reporting.InstanceReportSource();

			var leakCheckReport = new Models.LeakCheck.LeakCheckReport();
			// Twelve digits, year down to minute, local time. Two exports in the same minute get
			// the same suggested name.
			leakCheckReport.DocumentName = DateTime.Now.ToString("yyyyMMddHHmm");
			// Assumes the data source has at least one parameter; First throws on an empty list.
			leakCheckReport.objectDataSource1.Parameters.First().Value = Model.ShallowClone();
			report.ReportDocument = leakCheckReport;
			Report = report;
		}

		internal LeakCheckModel ShallowCloneOfUnderLyingModel()
		{
			return Model.ShallowClone();
		}

		protected override LeakCheckItem BlankItemModel()
		{
			return new LeakCheckItem() { Status = (Belrador.Common.Modules.Sequence.Enums.SequenceStatus)125 };
		}

		/// <summary>
		/// Leak-check rows are a fixed default set, so incrementing always throws.
		/// </summary>
		protected override void IncrementItem(LeakCheckItem item, int count)
		{
			throw new NotSupportedException();
		}

		protected override bool NewCanExecute(object arg)
		{
			if (IsRunInProgress) return false;
			return true;
		}

		/// <summary>
		/// Rebuilds only the rows; durations and flush cycles are left as they are.
		/// </summary>
		protected override void NewExecute(object arg)
		{
			//create a new set
			Model.Collection.Clear();
			Model.Collection.AddDefaultItems();
		}

		protected override void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
		}

		protected override void OnCollectionItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Re-raised under the same name so bindings to the forwarding properties above refresh.
		/// This relies on each forwarding property having the same name as its model property.
		/// </summary>
		protected override void OnModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}

		protected override void PasteItem(LeakCheckItem item)
		{
		}

		protected override void ResetItem(LeakCheckItem item)
		{
		}

		/// <summary>
		/// Verifies the method can be cleared.
		/// </summary>
		/// <param name="parameter">The parameter passed.</param>
		/// <returns>A value indicating whether the method can be cleared.</returns>
		private bool ClearCanExecute(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Clears the method.
		/// </summary>
		/// <param name="parameter">The parameters passed.</param>
		private void ClearExecute(object parameter)
		{
			// Clears every row in the collection, including rows the filter hides and rows that
			// are not selected. Null times mean nothing is recorded.
			foreach (var item in Model.Collection)
			{
				item.PositionVoltage = 0;
					item.StartPressure = 0;
					item.EvacuationPressure = 0;
					item.EquilibrationPressure = 0;
					item.EndPressure = 0;
					item.StartTime = null;
					item.EndTime = null;
				}
		}

		/// <summary>
		/// Verifies the document can be exported.
		/// </summary>
		/// <param name="parameter">The parameter passed.</param>
		/// <returns>A value indicating whether the document can be exported.</returns>
		private bool ExportCanExecute(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Exports the document.
		/// </summary>
		/// <param name="parameter">The parameters passed.</param>
		private void ExportExecute(object parameter)
		{
			// Must run before Save, which renders whatever Report holds.
			GenerateReport();

			// The parameter names the format, such as "pdf" or "xls". It is lower-cased for the
			// dialog and upper-cased for the renderer.
			Save(parameter.ToString());
		}

		private void Save(string extension)
		{
			var ext = extension.ToLower();

			//save logic here
			var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();

			var result = reportProcessor.RenderReport(ext.ToUpper(), Report as Telerik.Reporting.InstanceReportSource, null);

			var save = new SaveFileDialog();
			save.DefaultExt = string.Format("*.{0}", ext);

			if (ext == "pdf")
				save.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", ext);

			if (ext == "xls")
				save.Filter = string.Format("Excel Document (*.{0})|*.{0}", ext);
			else
				save.Filter = string.Format("Adobe PDF Document (*.{0})|*.{0}", ext);

			// Suggests the timestamp name set in GenerateReport plus the renderer's extension.
			save.FileName = result.DocumentName + "." + result.Extension;
			save.InitialDirectory = DefaultFolder;

			// Cancelling drops the rendered bytes, so nothing is written.
			if (save.ShowDialog() == DialogResult.OK)
			{
				// Disposing the writer also closes the stream from OpenFile. Write(byte[]) writes
				// the raw bytes with no length prefix.
				using (BinaryWriter writer = new BinaryWriter(save.OpenFile()))
				{
					writer.Write(result.DocumentBytes);
				}
			}
		}

		/// <summary>
		/// Verifies the method can be filled.
		/// </summary>
		/// <param name="parameter">The parameter passed.</param>
		/// <returns>A value indicating whether the method can be filled.</returns>
		private bool FillCanExecute(object parameter)
		{
			return true;
		}

		/// <summary>
		/// Fills the method.
		/// </summary>
		/// <param name="parameter">The parameters passed.</param>
		private void FillExecute(object parameter)
		{
			if (SelectedItems.Count > 0)
			{
				var selectedItem = SelectedItems.First();

				int count = 0;

				//update values of selected items
				foreach (var item in SelectedItems)
				{
					//check to see if the copied item is different
					if (selectedItem.Guid != item.Guid)
					{
						count++;
					}
				}
			}
		}

		private void SelectedItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// e.Value must be a boxed InletTypes, or the cast throws.
		/// </summary>
		private void OnChangeCallBack(Infrastructure.Events.ConfigViewModelChangedEventArgs e)
		{
			if (e.PropertyName.Contains("Inlet"))
				IsInletTowerItemsEnabled(e.PropertyName, (Infrastructure.Enums.InletTypes)e.Value);
		}

		/// <summary>
		/// The 7650 rows are usable only while an inlet is a 7650: tray F then, and trays C and D
		/// only while their fixed positions are enabled in the configuration. As with the tower
		/// rows, disabled rows are deselected.
		/// </summary>
		private void Update7650Positions(bool isAnyInletA7650)
		{
			foreach (var row in Model.Collection.Where(w => w.Inlet == 7650))
			{
				bool isTrayEnabled = row.ID.StartsWith("C") ? _ConfigSub.IsFixedCEnabled : !row.ID.StartsWith("D") || _ConfigSub.IsFixedDEnabled;
				row.IsEnabled = isAnyInletA7650 && isTrayEnabled;
				if (!row.IsEnabled) row.IsSelected = false;
			}
			DesignModeHelper.RunWpf(() => FilteredCollection.Refresh());
		}

		/// <summary>
		/// this way user 6450s can remain in the list, even if  they are not visiable.
		/// </summary>
		private void IsInletTowerItemsEnabled(string inlet, Infrastructure.Enums.InletTypes inletType)
		{
			//settype because our inlets are really inlet types in ivar names
			var setType = inletType;

			// Any other property name leaves Empty, so the rows changed are those whose Inlet
			// equals Empty's numeric value.
			Infrastructure.Enums.InletPositionTypes localinlet = Infrastructure.Enums.InletPositionTypes.Empty;

			if (inlet == "InletOneValue")
				localinlet = Infrastructure.Enums.InletPositionTypes.One;
			else if (inlet == "InletTwoValue")
				localinlet = Infrastructure.Enums.InletPositionTypes.Two;
			else if (inlet == "InletThreeValue")
				localinlet = Infrastructure.Enums.InletPositionTypes.Three;
			else if (inlet == "InletFourValue")
				localinlet = Infrastructure.Enums.InletPositionTypes.Four;
			bool enable = false;

			// Only these four inlet types enable the rows; Error and every other type disable
			// them.
			switch (setType)
			{
				case Infrastructure.Enums.InletTypes.E7016CA2:
				case Infrastructure.Enums.InletTypes.E7016D:
				case Infrastructure.Enums.InletTypes.E7032:
				case Infrastructure.Enums.InletTypes.E7032D:
					{
						enable = true;
						break;
					}
				case Infrastructure.Enums.InletTypes.Error:
				default:
					{
						enable = false;
						break;
					}
			}

			//now apply changes to the collection of row items
			foreach (var row in Model.Collection.Where(w => w.Inlet == (int)localinlet))
			{
				row.IsEnabled = enable;
				// Disabled rows are deselected so hidden rows cannot stay selected.
				if (enable == false) row.IsSelected = false;
			}
			//filter view to redisplay
			DesignModeHelper.RunWpf(() => FilteredCollection.Refresh());
		}

		#endregion Private Methods

		#region Dispose Methods

		/// <summary>
		/// The guard makes unsubscription happen once; the base Dispose is still called on every
		/// call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!_Disposed)
			{
				if (disposing)
				{
					UnsubscribeFromEvents();
				}

				_Disposed = true;
			}
			//Base dispose call
			base.Dispose(disposing);
		}

		#endregion Dispose Methods
	}
}
