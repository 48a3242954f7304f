/*
 * Base page for the site's pages. Before a page runs, it checks a machine registration code and a
 * forms-authentication login, and redirects to the registration or login page when either check
 * fails. Errors raised by the page are logged through WriteLog, and the request is then
 * transferred to Error.aspx. InitializeCulture picks the theme and culture from session, cookies
 * and app settings. The static helpers write log records, export a grid's JSON rows as an Excel
 * download, and copy DataRows into a new table; one WriteLog overload reads the current user from
 * the ticket data that LoginUserInfo parses.
 */
using System;
using System.Data;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetConfig;
using Ext.Net;
using System.Xml;
using System.Linq.Expressions;
using System.Xml.Xsl;
using System.Text;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetBean;

using System.Web.UI;
using System.Collections.Generic;
using System.Linq;
namespace ALSAREL.Site
{
    public class PageBase : System.Web.UI.Page
    {
        /// <summary>
        /// 系统登录用户
        /// </summary>
        public class LoginUserInfo
        {
            /// <summary>
            /// Each field re-reads the current request's forms ticket and splits UserData on '|'.
            /// Segments 0 to 3 are ID, number, account and name, so "7|N1|acct|nm" gives UserID
            /// "7". Fewer than four segments throws when the class is constructed.
            /// </summary>
            public string UserID = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData.Split('|')[0];
            public string UserNum = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData.Split('|')[1];
            public string UserAccount = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData.Split('|')[2];
            public string UserName = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData.Split('|')[3];
        }

        /// <summary>
        /// 系统公司信息
        /// </summary>
        public class Companyingo
        {
            /// <summary>
            /// Reads Company_Name through bllParameter.GetParameterbyname on each construction and
            /// trims it.
            /// </summary>
            public string Companyname = bllParameter.GetParameterbyname("Company_Name").Trim();

        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The handlers are attached before the checks, so a page that passes them gets
            // UserBasePage_Error for its unhandled errors.
            this.Load += new EventHandler(UserBasePage_Load);
            this.Error += new EventHandler(UserBasePage_Error);

            //判断是否已经授权
            if (!Regist())
            {
                // Response.Redirect ends the response here, so a machine that fails the
                // registration check never reaches the login check.
                Response.Redirect("~/Frame/WebRegist.aspx");
            }
            if (!isLogin())
            {
                // Reached only on a registered machine; a request without a usable forms ticket
                // goes to the login page.
                Response.Redirect("~/Frame/Login.aspx");
            }
        }

        /// <summary>
        /// 系统授权
        /// </summary>
        private bool Regist()
        {
            // The machine key is the CPU info followed by the disk volume serial. Its 32-character
            // MD5 must equal the RegistrationCode app setting exactly, so a code made on another
            // machine fails.
            string machine = DotNetServerInfo.GetCpuInfo() + DotNetServerInfo.GetDiskVolumeSerialNumber();
            string machineMD5 = Md5Helper.MD5(machine, 32);
            string regCode = ALSAREL.Component.Tools.DotNetConfig.ConfigHelper.GetAppSettings("RegistrationCode");
            return machineMD5 == regCode;
        }

        protected void UserBasePage_Error(object sender, System.EventArgs e)
        {
            System.Exception error = Server.GetLastError();
            if (error != null)
            {
                string err;
                // The message and stack trace are joined, logged with type 303 under app WELVALIA,
                // and cut to 1000 characters by WriteLog.
                err = error.Message + "------Error.StackTrace:" + error.StackTrace;
                WriteLog("WELVALIA", sender.ToString(), 303, err);
                // Server.Transfer hands the request to Error.aspx on the server, with no round
                // trip to the browser.
                Server.Transfer(Request.ApplicationPath + "//Error.aspx");
            }
        }
        private void UserBasePage_Load(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// 判断是否已登录
        /// </summary>
        /// <returns></returns>
        protected bool isLogin()
        {
            bool LoginState = false;
            try
            {
                // Success only needs the identity to be a FormsIdentity with a ticket; the four
                // '|' segments that LoginUserInfo needs are not counted here.
                string[] userData = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.UserData.Split('|');
                LoginState = true;
            }
            catch
            {
                // Any exception, such as an invalid cast for a non-forms identity, counts as not
                // logged in.
                LoginState = false;
            }
            return LoginState;
        }

        public static void WriteLog(string app,string page,int log_type,string log_content)
        {
            WELVALIA_LOG entity = new WELVALIA_LOG();
            entity.LOG_TYPE = Convert.ToDouble( log_type);   //日志类型前端输入
            // Content over 1000 characters is cut, e.g. a 1500-character stack trace keeps its
            // first 1000.
            entity.LOG_CONTENT = log_content.Length>1000?log_content.Substring(0,1000):log_content;//日志记录内容
            entity.LOG_APP =  app; //日志来源前端输入
            entity.LOG_PAGE = page; //记录日志的页面
            // The user comes from the forms ticket, so this overload needs an authenticated
            // request whose UserData has at least four '|' segments, since every LoginUserInfo
            // field is initialized.
            entity.LOG_USERID = new PageBase.LoginUserInfo().UserID; //日志记录人
            bllLog.SaveLog(entity);
        }

        public static void WriteLog(string app, string page, int log_type, string log_content,string user)
        {
            WELVALIA_LOG entity = new WELVALIA_LOG();
            entity.LOG_TYPE = Convert.ToDouble(log_type);   //日志类型前端输入
            entity.LOG_CONTENT = log_content.Length > 1000 ? log_content.Substring(0, 1000) : log_content;//日志记录内容
            entity.LOG_APP = app; //日志来源前端输入
            entity.LOG_PAGE = page; //记录日志的页面
            // Builds the same record as the other overload, but the caller supplies the user, so
            // no forms ticket is read.
            entity.LOG_USERID = user; //日志记录人
            bllLog.SaveLog(entity);
        }

        /// <summary>
        /// Export
        /// </summary>
        /// <param name="page"></param>
        /// <param name="hidJsonValue"></param>
        /// <param name="gp"></param>
        public static void LYGridToExcel(System.Web.UI.Page page, string hidJsonValue, GridPanel gp)
        {
            int n = 0;
            int count = gp.ColumnModel.Columns.Count();
            //存储数据的dataindex集合
            StringBuilder sb = new StringBuilder();
            List<string> list = new List<string>();
            Dictionary<string, string> header = new Dictionary<string, string>();
            // Only visible columns with a DataIndex are exported; list keeps their order, and
            // header maps each DataIndex to its column text. A DataIndex shared by two visible
            // columns goes into list twice, and header keeps the later text.
            for (n = 0; n < count; n++)
            {
                if (gp.ColumnModel.Columns[n].Hidden == false)
                {
                    if (!string.IsNullOrEmpty(gp.ColumnModel.Columns[n].DataIndex))
                    {
                        list.Add(gp.ColumnModel.Columns[n].DataIndex);
                        header[gp.ColumnModel.Columns[n].DataIndex] = gp.ColumnModel.Columns[n].Text;
                    }
                }

            }
            // The header record is prepended to the parsed rows; an empty grid JSON of "[]"
            // gets no header row.
            string replace = hidJsonValue;

            Dictionary<string, string>[] items = JSON.Deserialize<Dictionary<string, string>[]>(replace);
            // The header dictionary becomes the first row, so the sheet starts with the column
            // texts. For example, visible columns A "Name" and C "Qty" with hidden B over
            // [{"A":"x","B":"y","C":"2"}] give [{"A":"Name","C":"Qty"},{"A":"x","C":"2"}].
            if (items.Length > 0) items = new[] { header }.Concat(items).ToArray();
          


            sb.Append("[");

            int i = 0;
            foreach (Dictionary<string, string> d in items)
            {

                sb.Append("{");

                int j = 0;
                // Each row is rewritten with exactly the keys in list, in column order. Keys
                // missing from the row and null values become empty strings, and extra keys are
                // dropped. Commas go between pairs and between rows, but not after the last one.
                foreach (string s in list)
                {

                    if (j < list.Count - 1)
                    {

                        // Keys and values are written as escaped JSON strings.
                        if (d.ContainsKey(s)) sb.Append(JSON.Serialize(s) + ":" + JSON.Serialize(d[s] ?? "") + ",");
                        else sb.Append(JSON.Serialize(s) + ":\"\",");

                    }
                    else
                    {
                        if (d.ContainsKey(s)) sb.Append(JSON.Serialize(s) + ":" + JSON.Serialize(d[s] ?? ""));
                        else sb.Append(JSON.Serialize(s) + ":\"\"");
                    }
                    j++;
                }
                if (i < items.Count() - 1) sb.Append("},");
                else sb.Append("}");

                i++;
            }

            sb.Append("]");
            string json = sb.ToString();


            // StoreSubmitDataEventArgs turns the rebuilt JSON into XML, which the Excel.xsl
            // template then transforms.
            StoreSubmitDataEventArgs eSubmit = new StoreSubmitDataEventArgs(json, null);
            XmlNode xml = eSubmit.Xml;
            // The response is cleared so that only the transformed sheet is sent, as an .xls
            // attachment named after the grid title, or 导出结果 when the title is empty.
            page.Response.Clear();

            page.Response.ContentType = "application/vnd.ms-excel";
            page.Response.AddHeader(
                "Content-Disposition",
                "attachment; filename=" + (string.IsNullOrEmpty(gp.Title) ? "导出结果" : gp.Title) + ".xls"
                );

            System.Xml.Xsl.XslCompiledTransform Xsl_Tran = new System.Xml.Xsl.XslCompiledTransform();
            Xsl_Tran.Load(page.Server.MapPath("~/Resources/ExcelTemp/Excel.xsl"));
            Xsl_Tran.Transform((System.Xml.XPath.IXPathNavigable)xml, (XsltArgumentList)null, page.Response.OutputStream);
            // Response.End stops the page after the file is written, so nothing else is appended
            // to the download.
            page.Response.End();
        }

        /// <summary>
        /// 将DataRow转成DataTable
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static DataTable DataRowToDataTable(System.Data.DataRow[] rows)
        {
            // Null or empty input returns null rather than an empty table, because the schema is
            // taken from the first row's table.
            if (rows == null || rows.Length == 0) return null;
            DataTable tmp = rows[0].Table.Clone();  //复制DataRow的表结构
            // ItemArray copies the values into new rows, so the source rows stay in their own
            // table.
            foreach (DataRow row in rows)
                tmp.Rows.Add(row.ItemArray);    //将DataRow添加到DataTable中
            return tmp;
        }
        /// <summary>
        /// 重写了InitializeCulture方法，根据我们的需求动态设定÷当前线程的语系变量
        /// </summary>
        protected override void InitializeCulture()
        {
            //设置系统样式

            string theme = ALSAREL.Component.Tools.DotNetBean.CookieHelper.GetCookie("SystemTheme");
            // The theme falls back to Blue when the cookie is absent. InitializeCulture runs
            // before PreInit, so Theme can still be set here.
            if (string.IsNullOrEmpty(theme))
            {
                theme = "Blue";
            }
            this.Theme = theme;



            //语言初始化
            string sLang;
            // CreateSpecificCulture below turns a neutral name into a specific one, e.g. "en"
            // becomes "en-US", so formatting gets a region while UI resources use the name as
            // given.
            sLang = (string)Session["Culture"];

            // Lookup order is the session Culture, then the Lang cookie, then the DefaultLang app
            // setting; a missing DefaultLang throws on ToString.
            if (string.IsNullOrEmpty(sLang))
            {
                string lang = ALSAREL.Component.Tools.DotNetBean.CookieHelper.GetCookie("Lang");
                if (string.IsNullOrEmpty(lang))
                    sLang = ConfigurationManager.AppSettings["DefaultLang"].ToString();
                else
                    sLang = ALSAREL.Component.Tools.DotNetBean.CookieHelper.GetCookie("Lang");
            }

            //设置显示语言
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sLang);
            //设置特定的区域性
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture(sLang);
        }
    }
}
