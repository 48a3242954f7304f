// Stand-in for the Report Viewer web control (Microsoft.Reporting.WebForms), which can't be had here: the local
// report reads its definition (an XML file <Report title=""><DataSet name="" /></Report>, the plainest form of an
// .rdlc) from ReportPath; the viewer shows the report's title and, for each data set the definition names, the rows
// of the data source added under that name (all its columns; image bytes as images). No report formatting is done.
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>Data handed to the report under the name of one of its data sets.</summary>
    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public DataTable Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    /// <summary>A report definition on this server, with the data sources added to it.</summary>
    public class LocalReport
    {
        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        /// <summary>The viewer reads the definition and the data when it renders.</summary>
        public void Refresh() { }
    }

    /// <summary>Shows its local report as HTML: title, then one table per data set of the definition.</summary>
    public class ReportViewer : Control
    {
        public LocalReport LocalReport { get; } = new LocalReport();

        protected override void Render(HtmlTextWriter w)
        {
            // The report path is relative to the application's root, as the control reads it; a missing file throws.
            string path = Path.Combine(HttpRuntime.AppDomainAppPath, LocalReport.ReportPath ?? "");
            if (!File.Exists(path)) throw new FileNotFoundException("Report definition not found", path);
            XElement root = XElement.Load(path);
            w.Write("<div class=\"report-viewer\"><h2>" + HttpUtility.HtmlEncode((string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(path)) + "</h2>");
            foreach (string name in root.Elements("DataSet").Select(d => (string)d.Attribute("name")))
            {
                ReportDataSource source = LocalReport.DataSources.FirstOrDefault(s => s.Name == name);
                if (source == null || source.Value == null) continue;
                DataTable dt = source.Value;
                w.Write("<table border=\"1\" data-table=\"" + HttpUtility.HtmlAttributeEncode(name) + "\"><tr>");
                foreach (DataColumn c in dt.Columns) w.Write("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
                w.Write("</tr>");
                foreach (DataRow r in dt.Rows)
                    w.Write("<tr>" + string.Concat(dt.Columns.Cast<DataColumn>().Select(c => "<td>" + Cell(r[c]) + "</td>")) + "</tr>");
                w.Write("</table>");
            }
            w.Write("</div>");
        }

        private static string Cell(object value)
        {
            byte[] image = value as byte[];
            return image != null ? "<img src=\"data:image/png;base64," + Convert.ToBase64String(image) + "\" />" : HttpUtility.HtmlEncode(Convert.ToString(value));
        }
    }
}
