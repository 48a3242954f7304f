/*
 * Supplies a dashboard's client scripts with data. Static page methods return a hand-built JSON
 * table of recent plan records, a one-object pie of good and scrap counts, and bar and line series
 * as parallel string arrays. An Ajax method returns the rolling notice text. Each static method
 * creates its own bllpgdbg per call because it has no page instance; only getRollText uses the
 * page's notice field.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using NPOI.HSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using ALSAREL.Component.Data;
using System.Data;
using Ext.Net;

namespace ALSAREL.Site.WIS.Report
{
    public partial class dashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
        [WebMethod]
        public static string getTable(int num)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            string starttime;
            string endtime;
            DateTime now = DateTime.Now;
            // The query window runs from 100 days before now to today, both as yyyy-MM-dd; the
            // last two filters are passed empty.
            now = now.AddDays(-100);
            starttime = now.ToString("yyyy-MM-dd");
            now = DateTime.Now;
            endtime = now.ToString("yyyy-MM-dd");
            DataTable dt = bll.Getwisplanquery(starttime, endtime, "", "");
            int rows = dt.Rows.Count;
            // num caps the row count: 250 rows with num 10 yields 10 objects, and num of zero or
            // less yields [].
            if (rows > num)
            {
                rows = num;
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            for (int i = 0; i < rows; i++)
            {
                sb.Append("{");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    sb.Append("\"");
                    sb.Append(dt.Columns[j].ColumnName);
                    sb.Append("\":\"");
                    // Backslashes are doubled first so the backslashes added for quote, CR, LF and
                    // tab escapes are not doubled again; a value a"b is written as a\"b.
                    sb.Append(dt.Rows[i][j].ToString().Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t"));
                    sb.Append("\",");
                }
                sb.Remove(sb.Length - 1, 1);
                sb.Append("},");
            }
            // The trailing comma is stripped only when an object was written; with no rows this
            // would otherwise remove the opening bracket.
            if (rows > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append("]");
            string str = sb.ToString();
            return str;
        }

        /// <summary>
        /// 获取滚动公告内容
        /// </summary>
        [DirectMethod]
        public  string getRollText()
        {
            // Notice type 3 feeds this board; when no such notice exists, a fixed slogan is
            // returned.
            WELVALIA_NOTICE model = _bllNotice.getNoticeByType("3");
            if (model != null)
            {
                return model.NOTICE_CONTENT;
            }
            else
            {
                return "安全第一        质量永恒        顾客至上     合作共赢";
            }
        }

        [WebMethod]
        public static string getPie()
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getPie();
            if (dt != null)
            {
                // Builds a one-element JSON array from the first row, with keys for the good,
                // process-scrap and material-scrap counts in that order.
                return "[{\"良品\":\"" + dt.Rows[0]["good_num"]?.ToString() + "\",\"工废\":\"" + dt.Rows[0]["process_dust"]?.ToString() + "\",\"料废\":\"" + dt.Rows[0]["material_dust"]?.ToString()+"\"}]";                
            }
            else
            {
                // When there is no table, the same three keys are returned with fixed counts.
                return "[{\"良品\":\"" + "3423" + "\",\"工废\":\"" + "283" + "\",\"料废\":\"" + "139\"}]";
            }            
        }
        [WebMethod]
        public static string[][] getBar(int num,int dayRange)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getBar(num,dayRange);
            int rows = dt.Rows.Count;
            // Index 0 holds process names and index 1 completed counts, aligned by row: rows (A,5)
            // and (B,7) give [["A","B"],["5","7"]].
            string[][] str = new string[2][];
            string[] strName = new string[rows];
            string[] strNum = new string[rows];
            for (int i = 0; i < rows; i++)
            {
                strName[i] = dt.Rows[i]["process_name"].ToString();
                strNum[i] = dt.Rows[i]["complete_num"].ToString();
            }
            str[0] = strName;
            str[1] = strNum;
            return str;
        }
        [WebMethod]
        public static string[][] getLine(int num,string proName)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getLine(num,proName);
            int rows = dt.Rows.Count;
            string[][] str = new string[2][];
            string[] strName = new string[rows];
            string[] strNum = new string[rows];
            for (int i = 0; i < rows; i++)
            {
                strName[i] = dt.Rows[i]["date"].ToString();
                strNum[i] = dt.Rows[i]["complete_num"].ToString();
            }
            str[0] = strName;
            str[1] = strNum;
            return str;
        }
        /// <summary>
        /// Notice business object created with each page instance; the static methods cannot reach
        /// it.
        /// </summary>
        ALSAREL.Core.Bussiness.bllNotice _bllNotice = new bllNotice();
    }
}
