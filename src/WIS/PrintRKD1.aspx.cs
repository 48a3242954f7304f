/*
 * Renders a printable stock-in sheet for the rkcode given in the query string, using a FastReport
 * template. The stock-in lines are padded to at least eight rows, copied into a table named Lzd,
 * and registered with the report under the name "ds". The company name, rkcode and today's date
 * become report parameters before Prepare builds the report. All of this happens only on the first
 * request, not on postbacks.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using FastReport.Utils;
using FastReport;
using FastReport.Web;

namespace ALSAREL.Site.WIS
{
    public partial class PrintRKD1 : PageBase
    {
        ALSAREL.Core.Bussiness.WMS.bllwms_rkstorage _bllwms_rkstorage = new ALSAREL.Core.Bussiness.WMS.bllwms_rkstorage();
        /// <summary>
        /// This holds the one table handed to the report.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string rkcode = Request.QueryString["rkcode"];
                string time = DateTime.Now.ToString("yyyy-MM-dd");
                // The copy is a fresh table that belongs to no DataSet, so it can be added to ds
                // even if the returned table already belongs to one.
                DataTable dt1 = GetData(rkcode).Copy();
                dt1.TableName = "Lzd";
                ds.Tables.Add(dt1);

                Config.WebMode = true;

                WebReport webReport1 = this.WebReport3;
                {
                    string prpath = Server.MapPath("~/WIS/Report/rkdwis.frx");
                    webReport1.Report.Load(prpath);
                    webReport1.Report.SetParameterValue("company", ALSAREL.Core.Bussiness.bllParameter.GetParameterbyname("Company_Name").Trim());
                    webReport1.Report.SetParameterValue("rkcode",rkcode);
                    webReport1.Report.SetParameterValue("time", time);
                    // The report template has to refer to the data source "ds" and the table
                    // "Lzd", or its bands find no data.
                    webReport1.Report.RegisterData(ds, "ds");
                    webReport1.Report.Prepare();
                }

            }
        }

        private DataTable GetData(string rkcode)
        {

            DataTable dt = _bllwms_rkstorage.GetMATERIALRK(rkcode);

            //添加获取空数据的条数
            int RowNum = dt.Rows.Count;
            // Blank rows fill the sheet up to eight lines. Three stock-in lines get five empty
            // rows, and eight or more are left as they are.
            if (RowNum < 8)
            {
                for (int i = 0; i < 8 - RowNum; i++)
                {
                    DataRow childRow1 = dt.NewRow();
                    dt.Rows.Add(childRow1);
                }
            }
            return dt;
        }
    }
}
