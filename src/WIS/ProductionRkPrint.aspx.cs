/*
 * On the first request, renders productionprint2.frx as a FastReport web report for production
 * stock-in records. The rk_code query value is turned into a quoted list, and
 * bllproductionrk.Getwispg_print2 returns the rows. The rows are registered as table Pgddy in a
 * DataSet named "ds".
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using System.Data;
using ALSAREL.Core.Bussiness.WMS;
using FastReport.Web;
using FastReport.Utils;
using FastReport;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class ProductionRkPrint : PageBase
    {
        DataSet ds = new DataSet();
        private DataTable pgddata = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string filepath = Server.MapPath("~/WIS/Report/productionprint2.frx");
                // A missing or non-numeric type throws. Type 1 quotes rk_code as one code, and any
                // other type splits it on |, so "A|B||C" becomes 'A','B','C'. EscapeQuote doubles
                // quotes, so O'K becomes 'O''K', and input with no codes gives an empty string.
                int type = int.Parse(Request.QueryString["type"]);
                string rk_code = Request.QueryString["rk_code"];
                if (type == 1)
                    pgddata = GetData_1("'" + EscapeQuote(rk_code) + "'").Copy();
                else
                    pgddata = GetData_1(ConvertToStr(rk_code)).Copy();

                // Copy gives a table with no owning DataSet, which ds.Tables.Add needs. The names
                // Pgddy and ds are what the report definition binds to.
                pgddata.TableName = "Pgddy";

                ds.Tables.Add(pgddata);

                Config.WebMode = true;
                WebReport report = WebReport1;
                {
                    report.Report.Load(filepath);
                    report.Report.RegisterData(ds, "ds");
                    report.Report.Prepare();
                }
            }
        }
        private DataTable GetData_1(string rk_code)
        {
            bllproductionrk blltemp = new bllproductionrk();
            return blltemp.Getwispg_print2(rk_code);
        }

        private string ConvertToStr(string ppcode)
        {
            //对配置数据做转换
            string[] aryppcode = ppcode.Split('|');
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            foreach (string temp in aryppcode)
            {
                if (!string.IsNullOrEmpty(temp))
                {
                    strb.Append("'");
                    strb.Append(EscapeQuote(temp));
                    strb.Append("'");
                    strb.Append(",");
                }
            }

            return strb.ToString().TrimEnd(',');
        }

        private string EscapeQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
