/*
 * Builds the combined issue printout. Page_Load takes pipe-separated request codes and issue codes
 * from the query string, turns each list into a quoted comma list, and fetches three tables. These
 * go into one DataSet under the names the lldck.frx layout expects. The FastReport web control
 * then loads the layout, receives the user name and company as parameters, and prepares the
 * report, on the first request only.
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
using CrystalDecisions.CrystalReports.Engine;
namespace ALSAREL.Site.WMS
{
    public partial class Wms_LldckPrint : PageBase
    {
        DataSet ds = new DataSet();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string pg_code = Request.QueryString["_txtpg_code"];
                string ckcode = Request.QueryString["_txtckcode"];
                // The first character is dropped, e.g. "|P1|P2" becomes "P1|P2"; ConvertToStr
                // ignores any empty pieces anyway.
                pg_code = pg_code.Substring(1, pg_code.Length - 1);//两个pgloglist的单号
                string allckcode = Request.QueryString["_txtckcode"];//所有要出来领料单的
                // Only strings longer than two characters are trimmed; shorter or missing values
                // become empty, which ConvertToStr turns into an empty list.
                if (allckcode != null && allckcode != "" && allckcode.Length > 2)
                {
                    allckcode = allckcode.Substring(1, allckcode.Length - 1);//所有要出来领料单的
                }
                else
                {
                    allckcode = "";
                }
                string userid = new LoginUserInfo().UserID;
                string usernum = new LoginUserInfo().UserNum;
                string username = new LoginUserInfo().UserName;
                string company = new Companyingo().Companyname;
                // Copy gives a table owned by no DataSet, so it can be renamed and added to ds;
                // the names pgdata, Pgddy and Pgddy1 are what the report binds to.
                DataTable d = GetPg(pg_code, allckcode).Copy();//从数据库中获取查询，后续拼接
                d.TableName = "pgdata";
                ds.Tables.Add(d);
                DataTable d1 = GetDataPart(pg_code).Copy();
                d1.TableName = "Pgddy";
                ds.Tables.Add(d1);
                DataTable d2 = GetDataMaterial(allckcode, userid).Copy();
                d2.TableName = "Pgddy1";
                ds.Tables.Add(d2);
                FastReport.Utils.Config.WebMode = true;
                FastReport.Web.WebReport rpt = WebReport1;
                {
                    string reportPath = Server.MapPath("~/WIS/Report/lldck.frx");
                    rpt.Report.Load(reportPath);
                    rpt.Report.SetParameterValue("_txtusername", username);
                    rpt.Report.SetParameterValue("company", company);
                    // The DataSet is registered as "ds" before Prepare, which builds the pages
                    // from it.
                    rpt.Report.RegisterData(ds, "ds");
                    rpt.Report.Prepare();
                }
            }
        }

        /// <summary>
        /// 查询PG单编
        /// </summary>
        /// <returns></returns>
        private DataTable GetPg(string pg_code, string ckcode)
        {
            bllwms_ckstorage bll = new bllwms_ckstorage();
            string pg_code_str = this.ConvertToStr(pg_code);
            string ckcode_str = this.ConvertToStr(ckcode);

            return bll.FindAllByPGPrint(pg_code_str, ckcode_str);
        }

        /// <summary>
        /// Splits on '|', skips empty pieces, wraps each piece in single quotes with inner quotes
        /// doubled, and joins them with commas: "A||B'C" gives "'A','B''C'", and an empty input
        /// gives an empty result.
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
        private DataTable GetDataMaterial(string allckcode, string userid)
        {
            bllwms_ckstorage bll = new bllwms_ckstorage();
            string allckcode_str = this.ConvertToStr(allckcode);
            return bll.FindCKMaterialDetailPrint(allckcode_str, userid);
        }
    }
}
