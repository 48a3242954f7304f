/*
 * Prints dispatch sheets with FastReport. On the first, non-postback request, the pgcode query
 * value becomes a quoted list of plan codes. The matching task plan rows are fetched and copied
 * into a table named "pgddata" in the page's DataSet. The pgdList.frx template is then loaded,
 * given that DataSet under the name "ds" and prepared in WebReport1.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FastReport;
using ALSAREL.Core.Bussiness;
using System.Data;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.WIS
{
    public partial class FastPrint : PageBase
    {
        DataSet ds = new DataSet();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string strPath = Request.QueryString["pgcode"];

               
                // Copy returns a table that belongs to no DataSet, which ds.Tables.Add requires.
                DataTable dt = GetData(strPath).Copy();
                // The table name and the "ds" registration name are what the template's data
                // sources are matched against.
                dt.TableName = "pgddata";
                ds.Tables.Add(dt);

                // Web mode is switched on before the template is loaded and prepared.
                FastReport.Utils.Config.WebMode = true;
                 FastReport.Web.WebReport rpt = this.WebReport1;
                 {

                        string rptPath = Server.MapPath(@"~/WIS/Report/pgdList.frx");
                        rpt.Report.Load(rptPath);
                        rpt.Report.RegisterData(ds, "ds");

                        rpt.Report.Prepare();

                  }
              

            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="ppcdoe"></param>
        /// <returns></returns>
        private DataTable GetData(string ppcdoe)
        {
            bllTaskDispatching bllTaskDispatching = new bllTaskDispatching();
            string ppcodestr = ConvertToStr(ppcdoe);
            DataTable dt = bllTaskDispatching.GetTaskPPlanInfo_3(ppcodestr);//根据计划号查询计划信息 
            

            return dt;
            
        }

        /// <summary>
        /// 转换字符串
        /// </summary>
        /// <param name="ppcode"></param>
        /// <returns></returns>
        private string ConvertToStr(string ppcode)
        {
            // Codes are separated by '|' and empty pieces are skipped. Each code is wrapped in
            // single quotes with any inner quote doubled, and the codes are joined by commas, so
            // "A|B'x|" gives "'A','B''x'". If pgcode is missing, ppcode is null and Split throws.
            string[] ppcodes = ppcode.Split('|');
            System.Text.StringBuilder codes = new System.Text.StringBuilder();
            foreach (string str in ppcodes)
            {
                if (!string.IsNullOrEmpty(str))
                {
                    codes.Append("'");
                    codes.Append(str.Replace("'", "''"));
                    codes.Append("'");
                    codes.Append(",");
                }

            }
            return codes.ToString().TrimEnd(',');
        }


    }
}
