// Stand-in for the Crystal Reports runtime, which can't be had here: a report document loads its
// layout file (an XML file <Report title=""><Table name="" /></Report>, the plainest form of a .rpt)
// and takes its data set; the viewer shows the report's title and, for each table the layout names,
// the rows of that table of the data set (all its columns). No report formatting is done.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>A loaded report layout and its data.</summary>
    public class ReportDocument : System.ComponentModel.Component
    {
        public string Title { get; private set; }

        public string[] TableNames { get; private set; }

        public DataSet DataSource { get; private set; }

        /// <summary>Loads the layout; a missing or unreadable file throws as the runtime does.</summary>
        public void Load(string filename)
        {
            if (!File.Exists(filename)) throw new LoadSaveReportException("Load report failed: " + filename);
            XElement root = XElement.Load(filename);
            Title = (string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(filename);
            TableNames = root.Elements("Table").Select(t => (string)t.Attribute("name")).ToArray();
        }

        public void SetDataSource(DataSet dataSet)
        {
            DataSource = dataSet;
        }

        /// <summary>Releases the loaded layout and its data.</summary>
        public void Close()
        {
            TableNames = null;
            DataSource = null;
        }
    }

    public class LoadSaveReportException : Exception
    {
        public LoadSaveReportException(string message) : base(message) { }
    }
}

namespace CrystalDecisions.Web
{
    using CrystalDecisions.CrystalReports.Engine;

    /// <summary>Shows the report source as HTML: the title, then one table per layout table.</summary>
    public class CrystalReportViewer : Control
    {
        public object ReportSource { get; set; }

        protected override void Render(HtmlTextWriter w)
        {
            ReportDocument doc = ReportSource as ReportDocument;
            if (doc == null) return;
            w.Write("<div class=\"crystal-report\"><h2>" + HttpUtility.HtmlEncode(doc.Title) + "</h2>");
            foreach (string name in doc.TableNames)
            {
                DataTable dt = doc.DataSource == null || !doc.DataSource.Tables.Contains(name) ? null : doc.DataSource.Tables[name];
                if (dt == null) continue;
                w.Write("<table border=\"1\" data-table=\"" + HttpUtility.HtmlAttributeEncode(name) + "\"><tr>");
                foreach (DataColumn c in dt.Columns) w.Write("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
                w.Write("</tr>");
                foreach (DataRow r in dt.Rows)
                    w.Write("<tr>" + string.Concat(dt.Columns.Cast<DataColumn>().Select(c => "<td>" + HttpUtility.HtmlEncode(Convert.ToString(r[c])) + "</td>")) + "</tr>");
                w.Write("</table>");
            }
            w.Write("</div>");
        }
    }
}
