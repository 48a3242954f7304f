// Stand-in for the FastReport .NET web runtime, which can't be had here: a report loads its layout file
// (an XML file <Report title=""><Table name="" /></Report>, the plainest form of a .frx), takes its
// parameters and the registered data set; the WebReport control shows the report's title, the parameters
// and, for each table the layout names, the rows of that registered table (all its columns).
// No report formatting is done.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;
using FastReport.Data;

namespace FastReport
{
    /// <summary>A loaded report layout, its parameters and its data.</summary>
    public class Report
    {
        public string Title { get; private set; }

        public string[] TableNames { get; private set; } = new string[0];

        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();

        public List<TableDataSource> DataSources { get; } = new List<TableDataSource>();

        public bool Prepared { get; private set; }

        /// <summary>Loads the layout; a missing file throws as the runtime does.</summary>
        public void Load(string fileName)
        {
            if (!File.Exists(fileName)) throw new FileNotFoundException("Report file not found", fileName);
            XElement root = XElement.Load(fileName);
            Title = (string)root.Attribute("title") ?? Path.GetFileNameWithoutExtension(fileName);
            TableNames = root.Elements("Table").Select(t => (string)t.Attribute("name")).ToArray();
        }

        public void SetParameterValue(string complexName, object value)
        {
            Parameters[complexName] = value;
        }

        /// <summary>Registers each table of the data set under "name.table".</summary>
        public void RegisterData(DataSet data, string name)
        {
            foreach (DataTable t in data.Tables) DataSources.Add(new TableDataSource { Name = t.TableName, Alias = name + "." + t.TableName, Table = t });
        }

        public bool Prepare()
        {
            Prepared = true;
            return true;
        }
    }
}

namespace FastReport.Data
{
    /// <summary>A registered table of the report's data.</summary>
    public class TableDataSource
    {
        public string Name { get; set; }

        public string Alias { get; set; }

        public DataTable Table { get; set; }
    }
}

namespace FastReport.Utils
{
    public static class Config
    {
        public static bool WebMode { get; set; }
    }
}

namespace FastReport.Web
{
    /// <summary>Shows its prepared report as HTML: title, parameters, one table per layout table.</summary>
    public class WebReport : Control
    {
        public Report Report { get; } = new Report();

        /// <summary>The page disposes of the control when it is done; the report stays for rendering until then.</summary>
        public override void Dispose() { }

        protected override void Render(HtmlTextWriter w)
        {
            if (!Report.Prepared) return;
            w.Write("<div class=\"fast-report\"><h2>" + HttpUtility.HtmlEncode(Report.Title) + "</h2><table border=\"1\" data-table=\"Parameters\">");
            foreach (KeyValuePair<string, object> p in Report.Parameters)
                w.Write("<tr><th>" + HttpUtility.HtmlEncode(p.Key) + "</th><td data-parameter=\"" + HttpUtility.HtmlAttributeEncode(p.Key) + "\">"
                    + HttpUtility.HtmlEncode(Convert.ToString(p.Value)) + "</td></tr>");
            w.Write("</table>");
            foreach (string name in Report.TableNames)
            {
                TableDataSource source = Report.DataSources.FirstOrDefault(s => s.Name == name);
                if (source == null) continue;
                DataTable dt = source.Table;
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
