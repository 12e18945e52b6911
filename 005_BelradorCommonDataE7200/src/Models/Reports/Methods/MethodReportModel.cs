/*
 * Builds a V3CTDReport for one header. GetMethodReport first loads data through small helper
 * steps. Those steps create a QAQCDataSource, read the header, and read the method dictionary only
 * when the header id is not zero. SetReportParameters then fills each report parameter by name
 * from that dictionary, falling back to the text Error. It sets the header id and unique guid
 * last.
 */
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.E7200.Reports.Method;
using System;
using System.Collections.Generic;

namespace Belrador.Common.Data.E7200.Models.Reports.Methods
{
    internal sealed class MethodReportModel
    {
        #region Fields

        private Header _Header;
        private string _ConnectionString;

        private IReadOnlyDictionary<string, string> _MethodDictionary;
        private QAQCDataSource _QAQCDataSource;
        #endregion Fields

        #region Public Constructors

        public MethodReportModel(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion Public Constructors

        #region Public Properties

        public Header Header
        {
            get => _Header;
            set => _Header = value;
        }

        public IReadOnlyDictionary<string, string> MethodDictionary
        {
            get => _MethodDictionary;
            set => _MethodDictionary = value;
        }
        #endregion Public Properties

        #region Public Methods

        public Telerik.Reporting.Report GetMethodReport(long headerId)
        {
            LoadCtdData(headerId);
            return SetReportParameters();
        }

        #endregion Public Methods
        #region Private Methods

        /// <summary>
        /// Order matters: the data source must exist before GetHeader, and GetMethod reads
        /// Header.HeaderId, so the header must be loaded first.
        /// </summary>
        private void LoadCtdData(long headerId)
        {
            InitalizeQAQCDataSource();

            GetHeader(headerId);
            GetMethod(headerId);
        }

        /// <summary>
        /// A new data source is created on every report request, using the connection string given
        /// to the constructor.
        /// </summary>
        private void InitalizeQAQCDataSource()
        {
            _QAQCDataSource = new QAQCDataSource(_ConnectionString);
        }

        private void GetHeader(long headerId)
        {
            Header = _QAQCDataSource.GetHeader(headerId);
        }

        private void GetMethod(long headerId)
        {
            // With a zero id the dictionary is left as it was, which is null on a new instance.
            if (Header.HeaderId != 0)
            {
                MethodDictionary = _QAQCDataSource.GetMethodDictionary(headerId);
            }
        }

        private V3CTDReport SetReportParameters()
        {
            var rpt = new V3CTDReport()
            {
                DocumentName = Header.HeaderId.ToString(),
            };

            foreach (var param in rpt.ReportParameters)
            {
                // Mergeable is cleared on every parameter before its value is set.
                param.Mergeable = false;

                try
                {
                    // A name missing from the dictionary or a null dictionary throws; the catch
                    // then stores the text Error for that parameter.
                    rpt.ReportParameters[param.Name].Value = MethodDictionary[param.Name];
                }
                catch (Exception)
                {
                    rpt.ReportParameters[param.Name].Value = "Error";
                }
            }

            // Set after the loop, so these two values replace whatever the loop put in; the report
            // must define both names.
            rpt.ReportParameters["HeaderId"].Value = Header.HeaderId;
            rpt.ReportParameters["UniqueGuid"].Value = Header.UniqueGuid;

            return rpt;
        }

        #endregion Private Methods
    }
}
