/*
 * Supplies a second dashboard in the same way as the first. Its table comes from the production
 * intake query with no date window and is encoded with HttpUtility.JavaScriptStringEncode. Its pie
 * is an array of value and name objects, and its rolling notice uses type 4. Bar and line series
 * come back as parallel date and count arrays read from bllpgdbg.getBar2.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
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
    public partial class dashboard2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        [WebMethod]
        public static string getTable(int num)
        {
            ALSAREL.Core.Bussiness.WMS.bllproductionrk bll = new ALSAREL.Core.Bussiness.WMS.bllproductionrk();
            DataTable dt = bll.Getwispg();
            int rows = dt.Rows.Count;
            // num caps the number of table rows returned; a num of zero or less yields [].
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
                    // JavaScriptStringEncode escapes quotes, backslashes and control characters
                    // but adds no surrounding quotes, so the quotes appended around it are still
                    // needed.
                    sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(dt.Rows[i][j].ToString()));
                    sb.Append("\",");
                }
                // Drops the comma after the last property of the object.
                sb.Remove(sb.Length - 1, 1);
                sb.Append("},");
            }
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
        public string getRollText()
        {
            // Notice type 4 feeds this board; when no such notice exists, the fixed slogan is
            // returned.
            WELVALIA_NOTICE model = _bllNotice.getNoticeByType("4");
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
        public static string  getPie(int num)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getPie2(num);
            // Each row becomes one object: a row with num 12 and material name X yields
            // {"value":"12","name":"X"}; only the name is encoded.
            int rows = dt.Rows.Count;
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            for (int i = 0; i < rows; i++)
            {
                sb.Append("{");
                sb.Append("\"");
                sb.Append("value");
                sb.Append("\":\"");
                sb.Append(dt.Rows[i]["num"]);
                sb.Append("\",\"");
                sb.Append("name");
                sb.Append("\":\"");
                sb.Append(System.Web.HttpUtility.JavaScriptStringEncode(dt.Rows[i]["MATERIAL_NAME"].ToString()));
                sb.Append("\"");
                sb.Append("},");

            }
            // The trailing comma is stripped only when an object was written, or the opening
            // bracket would be removed.
            if (rows > 0)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Append("]");
            return sb.ToString();

        }
        [WebMethod]
        public static string[][] getBar(int num)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getBar2(num);
            int rows = dt.Rows.Count;
            // Index 0 holds dates and index 1 counts, one entry per row in the query's order.
            string[][] str = new string[2][];
            string[] strName = new string[rows];
            string[] strNum = new string[rows];
            for (int i = 0; i < rows; i++)
            {
                strName[i] =dt.Rows[i]["date"].ToString();
                strNum[i] = dt.Rows[i]["num"].ToString();
            }
            str[0] = strName;
            str[1] = strNum;
            return str;

        }
        [WebMethod]
        public static string[][] getLine(int num)
        {
            ALSAREL.Core.Bussiness.bllpgdbg bll = new ALSAREL.Core.Bussiness.bllpgdbg();
            DataTable dt = bll.getBar2(num);
            int rows = dt.Rows.Count;
            string[][] str = new string[2][];
            string[] strName = new string[rows];
            string[] strNum = new string[rows];
            for (int i = 0; i < rows; i++)
            {
                strName[i] = dt.Rows[i]["date"].ToString();
                strNum[i] = dt.Rows[i]["num"].ToString();
            }
            str[0] = strName;
            str[1] = strNum;
            return str;
        }

        /// <summary>
        /// Notice business object for this page instance; only getRollText uses it.
        /// </summary>
        ALSAREL.Core.Bussiness.bllNotice _bllNotice = new bllNotice();
    }
}
