/*
 * Prepares the FastReport template lzd.frx for one plan. On the first GET it loads the rows for
 * pplan_id and pads them to at least 15. It registers the rows as table "Lzd" in dataset "ds". It
 * then fills the report parameters from the query string, the Company_Name parameter and the
 * current time, and prepares the report for the WebReport control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class lzdprint : PageBase
    {
        /// <summary>
        /// Pads the result with blank rows up to 15, so the printed table always has at least 15
        /// lines. For example, 12 rows gain 3 empty rows, and 20 rows stay 20.
        /// </summary>
        private DataTable GetData(string  pplan_id)
        {
            bllpgdbg poll = new bllpgdbg();
            DataTable dt = poll.Getwislzd(pplan_id);

            int num = dt.Rows.Count;
            if (num < 15)
            {
                for (int i = 0; i < 15-num; i++)
                {
                    DataRow dr = dt.NewRow();
                    dt.Rows.Add(dr);
                }
            }

            return dt;
        }
        /// <summary>
        /// One dataset per page instance; Page_Load adds the single table to it.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string pplan_id = Request.QueryString["pplan_id"];
                string jh_code = Request.QueryString["jh_code"];
                string lj_code = Request.QueryString["lj_code"];
                string jh_num = Request.QueryString["jh_num"];
                string lj_name = Request.QueryString["lj_name"];
                string gg = Request.QueryString["gg"];
                string jh_unit = Request.QueryString["jh_unit"];
                string time = DateTime.Now.ToString();               
                // A DataTable can belong to only one DataSet, so a copy is renamed and added
                // instead of the original.
                DataTable dt = this.GetData(pplan_id).Copy();
                dt.TableName = "Lzd";
                ds.Tables.Add(dt);
               
                // Web mode is switched on before the template is loaded and prepared.
                FastReport.Utils.Config.WebMode = true;
                FastReport.Web.WebReport WebReport1 = this.WebReport1;
                {
                    var webReport1_ReportFile = Server.MapPath("~/WIS/Report/lzd.frx");
                    WebReport1.Report.Load(webReport1_ReportFile);
                    // Trim is applied to the stored company name before it is passed to the
                    // report.
                    WebReport1.Report.SetParameterValue("company", bllParameter.GetParameterbyname("Company_Name").Trim());
                    WebReport1.Report.SetParameterValue("jh_code", jh_code);
                    WebReport1.Report.SetParameterValue("lj_code", lj_code);
                    WebReport1.Report.SetParameterValue("lj_name", lj_name);
                    WebReport1.Report.SetParameterValue("gg", gg);
                    WebReport1.Report.SetParameterValue("jh_unit", jh_unit);
                    WebReport1.Report.SetParameterValue("jh_num", jh_num);
                    WebReport1.Report.SetParameterValue("time", time);
                    // The data is registered under "ds" with table "Lzd", the names the template
                    // binds to.
                    WebReport1.Report.RegisterData(ds, "ds");
                    WebReport1.Report.Prepare();
                }
                  
            }
        }
    }
}
