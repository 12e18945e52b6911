using Brivabex.Modules.LeakCheck.Models;

namespace Brivabex.Models.LeakCheck
{
    /// <summary>
    /// The leak-check table export (LeakCheckViewModel's "Export as PDF/XLS"): its rows are the
    /// positions that <see cref="LeakCheckObjectDataSource.GetData"/> returns for the leak-check
    /// model handed in as the data source parameter "obj". The report's designed layout is not in
    /// the source; the report holds only its data source.
    /// </summary>
    public class LeakCheckReport : Telerik.Reporting.Report
    {
        internal Telerik.Reporting.ObjectDataSource objectDataSource1 = new Telerik.Reporting.ObjectDataSource
        {
            DataSource = typeof(LeakCheckObjectDataSource),
            DataMember = nameof(LeakCheckObjectDataSource.GetData),
            Parameters = { new Telerik.Reporting.ObjectDataSourceParameter { Name = "obj" } },
        };

        public LeakCheckReport()
        {
            DataSource = objectDataSource1;
        }
    }
}
