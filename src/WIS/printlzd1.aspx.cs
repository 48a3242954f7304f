/*
 * Renders a printable transfer sheet for a production plan and batch, both given in the query
 * string, using a FastReport template. One query, printwislzd1, supplies the header values: plan
 * code, batch, part code and name, spec, unit and planned quantity. They are read from its first
 * row and set as report parameters. A second query, Getwislzd1, supplies the detail lines, padded
 * to eight rows and registered as table Lzd under the data source name "ds". This is all done only
 * on the first request, not on postbacks.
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
    public partial class printlzd1 : PageBase
    {
        ALSAREL.Core.Bussiness.bllpgdbg _bllpgdbg = new ALSAREL.Core.Bussiness.bllpgdbg();
        /// <summary>
        /// This holds the one detail table handed to the report.
        /// </summary>
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string pplan_id = Request.QueryString["pplan_id"];
                string batch_code = Request.QueryString["batch_code"];
                string time = DateTime.Now.ToString("yyyy-MM-dd");
                // dt feeds only the header parameters below. If it has no rows, dt.Rows[0] throws
                // and no report is built.
                DataTable dt = _bllpgdbg.printwislzd1(pplan_id, batch_code);
                // The padded table is copied so that it belongs to no DataSet and can be added to
                // ds.
                DataTable dt1 = GetData(pplan_id, batch_code).Copy();
                dt1.TableName = "Lzd";
                ds.Tables.Add(dt1);

                Config.WebMode = true;

                WebReport webReport1 = this.WebReport3;
                {
                    string prpath = Server.MapPath("~/WIS/Report/lzdwis.frx");
                   
                    webReport1.Report.Load(prpath);
                      // The company name comes from the Company_Name parameter and is trimmed
                      // before printing.
                      webReport1.Report.SetParameterValue("company", ALSAREL.Core.Bussiness.bllParameter.GetParameterbyname("Company_Name").Trim());
                    // Every header value comes from the first row of dt, and any further rows are
                    // ignored.
                    webReport1.Report.SetParameterValue("jh_code",
                        dt.Rows[0]["pplan_code"].ToString());
                    webReport1.Report.SetParameterValue("batch_code",
                        dt.Rows[0]["batch_code"].ToString());
                    webReport1.Report.SetParameterValue("lj_code",
                        dt.Rows[0]["MATERIAL_ID"].ToString());
                    webReport1.Report.SetParameterValue("lj_name",
                        dt.Rows[0]["MATERIAL_NAME"].ToString());
                    webReport1.Report.SetParameterValue("gg",
                       dt.Rows[0]["SPEC_DSCR"].ToString());
                    webReport1.Report.SetParameterValue("jh_unit",
                       dt.Rows[0]["UNIT"].ToString());
                    webReport1.Report.SetParameterValue("jh_num",
                          dt.Rows[0]["pplan_num1"].ToString());
                    webReport1.Report.SetParameterValue("time", time);

                  
        
                    // The template must use the data source "ds" and the table "Lzd" for its
                    // detail band to find the lines.
                    webReport1.Report.RegisterData(ds, "ds");
                   
                    webReport1.Report.Prepare();
                }
        
            }
        }

        private DataTable GetData(string pplan_id, string batch_code)
        {
            DataTable dt = _bllpgdbg.Getwislzd1(pplan_id, batch_code);

            //添加获取空数据的条数
            int RowNum = dt.Rows.Count;
            // Blank rows fill the sheet up to eight lines. Two detail lines get six empty rows,
            // and eight or more are left as they are.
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
