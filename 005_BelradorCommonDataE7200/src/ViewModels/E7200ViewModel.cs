/*
 * Drives the E7200 sample browser: it lists runs grouped by start or injection time, shows QAQC
 * and method reports for the picked run, and builds a day report of QAQC pages for a selected
 * group to view, save as PDF or export. Every query uses the base class's current
 * ConnectionString, which the database commands swap before reloading by start time. Its
 * PropertyChanged handler on Samples rebuilds both single-run reports when SelectedItem changes
 * and re-evaluates the day commands when SelectedItems changes. Samples must exist before the
 * commands run, so Initialize creates it first.
 */
namespace Belrador.Common.Data.E7200.ViewModels
{
    using Belrador.Common.Data.Connections;
    using Belrador.Common.Data.E7200.Constants;
    using Belrador.Common.Data.E7200.Models.DataSource;
    using Belrador.Common.Data.E7200.Models.DatabaseExport;
    using Belrador.Common.Data.E7200.Models.Reports.Methods;
    using Belrador.Common.Data.E7200.Models.Reports.QAQCs;
    using Belrador.Common.Data.Reporting;
    using Belrador.Common.IO;
    using Belrador.MVVM.Commands;
    using System;
    using System.IO;
    using Telerik.Reporting;
    using Telerik.Reporting.Processing;
    using System.Linq;
    using System.ComponentModel;
    using System.Windows.Forms;

    public sealed partial class E7200ViewModel : ReportViewModelBase, IBelradorCommands
    {
        /// <summary>
        /// In the designer no model or commands are built, so none of the command properties is set
        /// there.
        /// </summary>
        public E7200ViewModel()
            : base(AppConstants.E7200_CONNECTION_STRING_NAME)
        {
            if (IsDesignTime) return;
            Initialize();
        }

        public BelradorCommand DefaultDatabaseCommand { get; private set; }

        public BelradorCommand ExportDataCommand { get; private set; }

        public BelradorCommand ExportDayCommand { get; private set; }

        public BelradorCommand LoadByInjectTimeCommand { get; private set; }

        public BelradorCommand LoadByStartTimeCommand { get; private set; }

        public BelradorCommand LoadDatabaseCommand { get; private set; }

        public BelradorCommand NewDatabaseCommand { get; private set; }

        public BelradorCommand PrintDayCommand { get; private set; }

        #region Overrides
        /// <summary>
        /// Reads through DefaultConnectionStringName, not the current ConnectionString that the
        /// load commands use.
        /// </summary>
        public override void LoadInitialData()
        {
            GroupedDataSourceModel model = new GroupedDataSourceModel(DefaultConnectionStringName);
            Samples.GroupedItems = model.GetSamplesByGroupedByStartTime(this.DateOrder, this.TimeOrder);
        }
        #endregion

        #region Private

        /// <summary>
        /// Returns the picked path, or an empty string when the dialog is not confirmed, which
        /// LoadDatabaseExecute treats as a request to do nothing.
        /// </summary>
        private String CallOpenDialogBox()
        {
            String extension = String.Format(".{0}", "db");

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.DefaultExt = extension;
            openFileDialog.Filter = String.Format("{1} files (*.{0})|*.{0}", "db", "db");
            openFileDialog.FilterIndex = 0;
            openFileDialog.InitialDirectory = DatabaseDirectory;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }
            else
                return String.Empty;
        }

        private void ClearSamplesModel()
        {
            if (this.Samples != null)
            {
                // The handler is detached before Clear so no change raised while clearing reaches
                // the report code, which needs a selected item.
                Samples.PropertyChanged -= Samples_PropertyChanged;
                Samples.Clear();
                Samples = null;
            }
        }
                
        private bool DefaultDatabaseCanExecute(object arg)
        {
            return true;
        }
        /// <summary>
        /// Returns to the configured connection and always reloads grouped by start time, whatever
        /// grouping was shown before.
        /// </summary>
        private void DefaultDatabaseExecute(object arg)
        {
            var connectionString = ConnectionSupport.GetConnectionStringFromConnectionName(AppConstants.E7200_CONNECTION_STRING_NAME);
            SetConnectionString(connectionString);
            LoadByStartTimeExecute(null);
        }

        private bool ExportDataCanExecute(object arg)
        {
            return true;
        }

        private void ExportDataExecute(object obj)
        {
            // ExportDataCanExecute always allows the command, so the empty-selection test lives
            // here.
            if (Samples.SelectedItems != null && Samples.SelectedItems.Samples.Count() > 0)
                GenerateExportedDatabase(Samples.SelectedItems);
        }

        private void ExportDayExecute(object arg)
        {
            if (Samples.SelectedItems != null && Samples.SelectedItems.Samples.Count() > 0)
            {
                InstanceReportSource reports = GenerateDayReport(Samples.SelectedItems);
                ExportDayReport(reports);
            }
        }

        /// <summary>
        /// The PDF is rendered before the dialog opens, so a cancelled save has still done the
        /// rendering; the suggested file name is the book's DocumentName plus the rendered
        /// extension.
        /// </summary>
        private void ExportDayReport(InstanceReportSource report)
        {
            ReportProcessor reportProcessor = new ReportProcessor();
            RenderingResult result = reportProcessor.RenderReport("PDF", report, null);

            SaveFileDialog sfd = new SaveFileDialog()
            {
                DefaultExt = String.Format("*.{0}", "PDF"),
                Filter = String.Format("Adobe PDF Document (*.{0})|*.{0}", "PDF"),
                FileName = result.DocumentName + "." + result.Extension,
                InitialDirectory = DatabaseDirectory
            };

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // Disposing the writer also closes the stream the dialog opened.
                using (BinaryWriter writer = new BinaryWriter(sfd.OpenFile()))
                {
                    writer.Write(result.DocumentBytes);
                }
            }
        }

        /// <summary>
        /// Adds one QAQC report per sample whose HeaderId is positive, always through
        /// QAQCReportModel whatever the run type, and returns the book wrapped for a viewer or the
        /// PDF renderer; with no such sample the book stays empty.
        /// </summary>
        private InstanceReportSource GenerateDayReport(SampleCollection sampleCollection)
        {

             // DocumentName is set from Date below as yyyyMMdd; a Date that DateTime.Parse cannot
             // read under the current culture throws FormatException before any report is shown.
             ReportBook reports = new ReportBook();

            foreach (SampleItemModel model in sampleCollection.Samples)
            {
                if (model.HeaderId > 0)
                {
                    QAQCReportModel qaqcModel = new QAQCReportModel(ConnectionString);
                    Telerik.Reporting.Report report = qaqcModel.GetQAQCReport(model.HeaderId);

                    reports.Reports.Add(report);
                }
            }

            // set report name
            reports.DocumentName = DateTime.Parse(sampleCollection.Date).ToString("yyyyMMdd");

            InstanceReportSource instanceReportSource = new InstanceReportSource();
            instanceReportSource.ReportDocument = reports;

            return instanceReportSource;
        }

        /// <summary>
        /// Hands the whole selected group, not just one sample, to the export model on the current
        /// connection.
        /// </summary>
        private void GenerateExportedDatabase(SampleCollection sampleCollection)
        {
            DatabaseExportModel dem = new DatabaseExportModel(ConnectionString);
            dem.Export(sampleCollection);
        }
        private void Initialize()
        {
            // Samples must exist before any command is built, since PrintDayCanExecute and every
            // execute method read it.
            InitializeSampleModel();

            // sample 
            LoadByStartTimeCommand = new BelradorCommand(LoadByStartTimeExecute, LoadByStartTimeCanExecute, true);
            LoadByInjectTimeCommand = new BelradorCommand(LoadByInjectTimeExecute, LoadByInjectTimeCanExecute, true);

            // database
            NewDatabaseCommand = new BelradorCommand(NewDatabaseExecute, NewDatabaseCanExecute, true);
            LoadDatabaseCommand = new BelradorCommand(LoadDatabaseExecute, LoadDatabaseCanExecute, true);
            DefaultDatabaseCommand = new BelradorCommand(DefaultDatabaseExecute, DefaultDatabaseCanExecute, true);


            // report
            PrintDayCommand = new BelradorCommand(PrintDayExecute, PrintDayCanExecute, true);
            // Shares PrintDayCanExecute, so viewing and exporting the day report are enabled
            // together; Samples_PropertyChanged refreshes both.
            ExportDayCommand = new BelradorCommand(ExportDayExecute, PrintDayCanExecute, true);

            // data export
            ExportDataCommand = new BelradorCommand(ExportDataExecute, ExportDataCanExecute, true);

        }

        private void InitializeSampleModel()
        {
            Samples = new SampleModel();
            Samples.PropertyChanged += Samples_PropertyChanged;
        }

        private bool LoadByInjectTimeCanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the grouped list from the current database in the current date and time order,
        /// replacing what was shown.
        /// </summary>
        private void LoadByInjectTimeExecute(object arg)
        {
            GroupedDataSourceModel model = new GroupedDataSourceModel(ConnectionString);
            Samples.GroupedItems = model.GetSamplesByGroupedByInjection(this.DateOrder, this.TimeOrder);
        }


        private bool LoadByStartTimeCanExecute(object arg)
        {
            return true;
        }

        private void LoadByStartTimeExecute(object arg)
        {
            GroupedDataSourceModel model = new GroupedDataSourceModel(ConnectionString);
            Samples.GroupedItems = model.GetSamplesByGroupedByStartTime(this.DateOrder, this.TimeOrder);
        }

        private bool LoadDatabaseCanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// A cancelled dialog leaves the connection and the listed samples unchanged.
        /// </summary>
        private void LoadDatabaseExecute(object arg)
        {
            // load database
            String databaseFullPath = CallOpenDialogBox();
            if (!String.IsNullOrEmpty(databaseFullPath))
            {
                String connectionString = ConnectionSupport.ChangeConnectionStringDatabaseFile(ConnectionString, databaseFullPath);
                SetConnectionString(connectionString);
                LoadByStartTimeExecute(null);
            }
        }

        private bool NewDatabaseCanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Enabled only with a non-empty selected group: a null model, a null group or a group of
        /// zero samples each gives false.
        /// </summary>
        private bool PrintDayCanExecute(object arg)
        {
            if (Samples == null) return false;
            if (Samples.SelectedItems == null) return false;
            if (Samples.SelectedItems.Samples.Count == 0) return false;
            return true;
        }

        private void PrintDayExecute(object arg)
        {
            // Replaces the single-run QAQC report shown in Report with the day book; selecting
            // another run rebuilds it again.
            if(Samples.SelectedItems != null && Samples.SelectedItems.Samples.Count() > 0)
                Report = GenerateDayReport(Samples.SelectedItems);
        }

        private void Samples_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched as literal strings, so a renamed property in SampleModel
            // stops these updates without an error.
            if(e.PropertyName == "SelectedItem")
            {
                SetQAQCReport();
                SetMethodReport();
            }
            else if(e.PropertyName == "SelectedItems")
            {
                PrintDayCommand.RaiseCanExecuteChanged();
                ExportDayCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Looks up the selected run's header to read its RunTypeId, then picks the CTS, CTS C2 or
        /// generic method report; for example, a header whose RunTypeId equals the CTSBlankRun
        /// value gets CTSMethodReportModel. Samples.SelectedItem must be non-null here.
        /// </summary>
        private void SetMethodReport()
        {
            InstanceReportSource report = new InstanceReportSource();
            QAQCDataSource dataSource = new QAQCDataSource(ConnectionString);
            var headerId = Samples.SelectedItem.HeaderId;
            long runTypeId = dataSource.GetHeader(headerId).RunTypeId;
            if( runTypeId == (long)AppEnumerations.RunType.CTSBlankRun)
            {
               report.ReportDocument = new CTSMethodReportModel(ConnectionString).GetMethodReport(headerId);
            }
            else if(runTypeId == (long)AppEnumerations.RunType.CTSC2BlankRun)
            {
                report.ReportDocument = new CtsC2MethodReportModel(ConnectionString).GetMethodReport(headerId);
            }
            else
            {
                report.ReportDocument = new MethodReportModel(ConnectionString).GetMethodReport(headerId);
            }

            // Method holds the method report and Report the QAQC report, set separately by the two
            // Set methods.
            Method = report;
        }

        /// <summary>
        /// Same three-way choice by run type as SetMethodReport, using the QAQC report models, each
        /// called with the same HeaderId.
        /// </summary>
        private void SetQAQCReport()
        {
            InstanceReportSource report = new InstanceReportSource();
            QAQCDataSource dataSource = new QAQCDataSource(ConnectionString);
            var headerId = Samples.SelectedItem.HeaderId;
            long runTypeId = dataSource.GetHeader(Samples.SelectedItem.HeaderId).RunTypeId;

            if (runTypeId == (long)AppEnumerations.RunType.CTSBlankRun)
            {
                report.ReportDocument = new CTSQAQCReportModel(ConnectionString).GetQAQCReport(headerId);
            }
            else if (runTypeId == (long)AppEnumerations.RunType.CTSC2BlankRun)
            {
                report.ReportDocument = new CTSC2QAQCReportModel(ConnectionString).GetQAQCReport(headerId);
            }
            else
            {
                report.ReportDocument = new QAQCReportModel(ConnectionString).GetQAQCReport(headerId);
            }

            Report = report;
        }
        #endregion
    }
}
