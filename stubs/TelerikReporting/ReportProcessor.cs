// Stand-in for Telerik Reporting's ReportProcessor (not served by the registry), a plain renderer.
// Whatever format is asked for ("PDF", "XLS", ...), it writes the report as plain UTF-8 text, not
// as a PDF or Excel file: its document name and, for a report bound to an ObjectDataSource, the
// rows its data member gives, one tab-separated line per row under a line of the rows' public
// property names (those holding plain values: numbers, text, dates, enums). No page layout is
// drawn. The extension is the format in lower case.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telerik.Reporting.Processing
{
    public class ReportProcessor
    {
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var report = ((InstanceReportSource)reportSource).ReportDocument;
            var text = new StringBuilder();
            text.AppendLine(report.DocumentName);
            var rows = (report.DataSource as ObjectDataSource)?.GetRows();
            if (rows != null && rows.Count > 0)
            {
                WriteRows(rows, text);
            }

            return new RenderingResult(report.DocumentName, format.ToLowerInvariant(), Encoding.UTF8.GetBytes(text.ToString()));
        }

        private static void WriteRows(List<object> rows, StringBuilder text)
        {
            var properties = rows[0].GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0
                            && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .ToArray();
            text.AppendLine(string.Join("\t", properties.Select(p => p.Name)));
            foreach (var row in rows)
            {
                text.AppendLine(string.Join("\t", properties.Select(p => string.Format("{0}", p.GetValue(row)))));
            }
        }
    }

    public class RenderingResult
    {
        public RenderingResult(string documentName, string extension, byte[] documentBytes)
        {
            DocumentName = documentName;
            Extension = extension;
            DocumentBytes = documentBytes;
        }

        public string DocumentName { get; }

        public string Extension { get; }

        public byte[] DocumentBytes { get; }
    }
}
