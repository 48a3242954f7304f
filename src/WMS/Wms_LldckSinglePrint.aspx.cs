/*
 * Prints a single issue slip. Page_Load reads one request's codes and the header values sent by
 * the issue page from the query string. It loads the request detail and the issue's material rows
 * into a DataSet as Pgddy and Pgddy1, and passes each header value to the lldckSingle.frx layout
 * as a parameter. The report is built only on the first request, not on postbacks.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;
using PELTARO.Component.Logging;
using ALSAREL.Component.Tools;
using System.Text;
using FastReport;
using FastReport.Web;
using CrystalDecisions.CrystalReports.Engine;
namespace ALSAREL.Site.WMS
{
    public partial class Wms_LldckSinglePrint : PageBase
    {
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //先拿前台的数据跟下面的数据对应一下

                string pg_code = Request.QueryString["_txtpg_code"].ToString();
                // The leading character is removed, so "|P1" becomes "P1"; the issue code is
                // passed on unchanged, since ConvertToStr skips empty pieces in either case.
                pg_code = pg_code.Substring(1, pg_code.Length - 1);//两个pgloglist的单号
                string ll_userid = Request.QueryString["_txtll_userid"];
                string ll_date = Request.QueryString["_txtll_date"];
                string ll_code = Request.QueryString["_txtll_code"];
                string ckcode = Request.QueryString["_txtckcode"];
                string kgy = Request.QueryString["_txtKgy"];
                string ckdate = Request.QueryString["_txtCkdate"];
                string lly = Request.QueryString["_txtLlr"];
                
                // userid filters the material rows, and username fills the report's user
                // parameter.
                string userid = new LoginUserInfo().UserID;
                string usernum = new LoginUserInfo().UserNum;
                string username = new LoginUserInfo().UserName;
                string company = new Companyingo().Companyname;
                // Copies belong to no DataSet, so they can be renamed to the table names the
                // layout binds and added to ds.
                DataTable d1 = GetDataPart(pg_code).Copy();
                d1.TableName = "Pgddy";
                ds.Tables.Add(d1);
                DataTable d2 = GetDataMaterial(ckcode, userid).Copy();
                d2.TableName = "Pgddy1";
                ds.Tables.Add(d2);
                FastReport.Utils.Config.WebMode = true;
                FastReport.Web.WebReport rpt = WebReport1;
                {
                    string reportPath = Server.MapPath("~/WIS/Report/lldckSingle.frx");
                    rpt.Report.Load(reportPath);
                    // Each parameter uses the same name as its query string key, so the layout
                    // shows the same header values the issue page sent.
                    rpt.Report.SetParameterValue("_txtpg_code", pg_code);
                    rpt.Report.SetParameterValue("_txtusername", username);
                    rpt.Report.SetParameterValue("_txtll_userid", ll_userid);
                    rpt.Report.SetParameterValue("_txtll_date", ll_date);
                    rpt.Report.SetParameterValue("_txtll_code", ll_code);
                    rpt.Report.SetParameterValue("_txtckcode", ckcode);
                    rpt.Report.SetParameterValue("_txtKgy", kgy);
                    rpt.Report.SetParameterValue("_txtCkdate", ckdate);
                    rpt.Report.SetParameterValue("_txtLlr", lly);
                    rpt.Report.SetParameterValue("company", company);
                    rpt.Report.RegisterData(ds, "ds");
                    rpt.Report.Prepare();
                }
            }
        }
        /// <summary>
        /// Uses the same quoting as the multi-issue print: "P1|P2" becomes "'P1','P2'", quotes
        /// inside a code are doubled, and empty pieces are dropped.
        /// </summary>
        private string ConvertToStr(string pgcode)
        {
            string[] arr = pgcode.Split('|');
            StringBuilder PGcodeStr = new StringBuilder();
            foreach (string row in arr)
            {
                if (!string.IsNullOrEmpty(row))
                {
                    PGcodeStr.Append("'");
                    PGcodeStr.Append(row.Replace("'", "''"));
                    PGcodeStr.Append("'");
                    PGcodeStr.Append(",");
                }
            }
            return PGcodeStr.ToString().TrimEnd(',');
        }
 


        /// <summary>
        /// 查询领料单明细
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataPart(string pg_code)
        {
            bllwms_ckstorage bll = new bllwms_ckstorage();
            string pg_code_str = this.ConvertToStr(pg_code);
            return bll.FindAllByPGDetailPrint(pg_code_str);
        }

        /// <summary>
        /// 查询领料物料明细
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataMaterial(string _txtckcode, string userid)
        {
            bllwms_ckstorage bll = new bllwms_ckstorage();
            // A single issue code with no '|' becomes one quoted item, e.g. "LLCK001" gives
            // "'LLCK001'".
            string allckcode_str = this.ConvertToStr(_txtckcode);
            return bll.FindCKMaterialDetailPrint(allckcode_str, userid);
        }
    }
}
