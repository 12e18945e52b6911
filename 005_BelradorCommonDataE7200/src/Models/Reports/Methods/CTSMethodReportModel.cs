/*
 * Builds a CTS method report for one header. GetMethodReport makes a QAQCDataSource from the
 * stored connection string and loads the header. When its id is not zero, it also loads the method
 * dictionary that maps parameter names to values. SetReportParameters then copies dictionary
 * values into the report's parameters by name and sets the header id and unique guid last.
 */
using Belrador.Common.Data.E7200.Models.DataSource;
using Belrador.Common.Data.E7200.Reports.Method;
using System;
using System.Collections.Generic;

namespace Belrador.Common.Data.E7200.Models.Reports.Methods
{
    internal sealed class CTSMethodReportModel
    {
        #region Fields

        private Header _Header;
        private string _ConnectionString;

        private IReadOnlyDictionary<string, string> _MethodDictionary;
        private QAQCDataSource _QAQCDataSource;
        #endregion Fields

        #region Public Constructors

        public CTSMethodReportModel(string connectionString)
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
            _QAQCDataSource = new QAQCDataSource(_ConnectionString);
            Header = _QAQCDataSource.GetHeader(headerId);
            // When the id is zero the dictionary is not loaded and keeps its earlier value, which
            // is null on a new instance.
            if (Header.HeaderId != 0) MethodDictionary = _QAQCDataSource.GetMethodDictionary(headerId);

            return SetReportParameters();
        }

        #endregion Public Methods
        #region Private Methods

        private Telerik.Reporting.Report SetReportParameters()
        {
            var rpt = new CTSReport()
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
