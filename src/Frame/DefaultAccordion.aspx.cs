/// <summary>
/// CIS平台首页
/// </summary>
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetUI;
using System.Web.Security;
using System.Web;
using ALSAREL.Component.Tools.DotNetEncrypt;
using System.Xml;
using ALSAREL.Component.Configuration;
using System.Threading;
using PELTARO.Component.Logging;

namespace ALSAREL.Site.Frame
{
    public partial class DefaultAccordion : PageBase
    {
        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including Ajax callbacks, so the hidden fields always carry
            // the current user's id, account and name for client script and direct methods.
            // GetUser is called once per field.
            hdnUserId.Text = DotNetUser.GetUser().UserID;
            hdnUserAccount.Text = DotNetUser.GetUser().UserAccount;
            hdnUserName.Text = DotNetUser.GetUser().UserName;
            dfdUserName.Text = hdnUserName.Text;
            // Direct events and direct methods arrive as Ajax requests, so the accordion menu,
            // logo and last-login details are built only on the first full load. RefreshMenu
            // rebuilds the menu on its own when asked.
            if (!X.IsAjaxRequest)
            {
                // The button label is HTML markup that shows the user name in white 11pt text.
                btnUser.Text = "<span style='font-size:11pt;color:white'>" + hdnUserName.Text + "</span>";
                InitAccordMenu();
                bllUserManage bll = new bllUserManage();
                imgLogo.ImageUrl = ConfigHelper.GetAppSettings("MainLogo");
                // The first row of the login info is read by position: column 0 is shown as the
                // login time and column 1 as the login IP. A null or empty table leaves both
                // display fields unchanged.
                DataTable dt = bll.GetUserLoginInfo(hdnUserId.Text);
                if (dt != null && dt.Rows.Count > 0)
                {
                    dfdLoginIP.Text = dt.Rows[0][1].ToString();
                    dfdLoginTime.Text = dt.Rows[0][0].ToString();
                }

            }
        }
        #endregion

        #region test direct event
        /// <summary>
        /// Answers any subscribed direct event with an alert that shows the event name from e.Name.
        /// </summary>
        protected void subscribe_Event(object sender, DirectEventArgs e)
        {
            X.MessageBox.Alert("提示", "接收到来自服务器的消息，消息名称：" + e.Name).Show();
        }
        #endregion

        #region 加载可手风琴菜单
        /// <summary>
        /// 加载可手风琴菜单
        /// </summary>
        private void InitAccordMenu()
        {
            // Loads every enabled menu row for the signed-in user once. The same table feeds both
            // the top-level panels here and the recursive child lookup in CreateMenuTree.
            bllMenu bll = new bllMenu();
            DataTable dtNodes = bll.GetAllEnabledMenuByUser(User.Identity.Name);
            // Each row whose PARENT_ID is '100000' becomes its own TreePanel in the left
            // accordion, in the order Select returns the rows.
            DataRow[] dr = dtNodes.Select("PARENT_ID='100000'");
            //多语言
            Repository rep = new Repository();
            // The culture name is cut at its first hyphen, so a culture such as "en-US" passes
            // only "en" to TranslateWeb as the language key, with "Menu" as the category.
            System.Globalization.CultureInfo curCulture = Thread.CurrentThread.CurrentCulture;

            foreach (DataRow rw in dr)
            {
                TreePanel tp = new TreePanel();
                tp.Frame = true;
                tp.MarginSpec = "0 2 2 2";
                tp.AutoScroll = true;
                tp.SkinID = "accordingTreePanelSkin";
                // The panel title is the translated MENU_NAME wrapped in bold white HTML.
                tp.Title = "<span style='font-weight:bold;color:white;'>" + rep.TranslateWeb(curCulture.ToString().Split(new char[] { '-' })[0].ToString(), "Menu", rw["MENU_NAME"].ToString()) + "</span>";
                tp.RootVisible = false;
                // MENU_IMG holds a file name relative to the Themes/Images folder.
                tp.IconPath = "../Themes/Images/" + rw["MENU_IMG"].ToString();
                // The root node is hidden because RootVisible is false. Its children therefore
                // appear as the top rows of the panel.
                Node root = new Node();
                root.NodeID = "root";

                tp.Root.Add(root);
                // Fills the hidden root with every descendant of this group's MENU_ID, starting at
                // depth 0.
                CreateMenuTree(dtNodes, root, rw["MENU_ID"].ToString(), 0);
                // On the client, a click on a node without an href does nothing here. A click on a
                // node with an href stops the default event and calls onTreeItemClick with the
                // record and the current user id, which is embedded in the script as a string
                // literal.
                tp.Listeners.ItemClick.Handler = "if (record.data.href) { e.stopEvent(); onTreeItemClick(record,'" + DotNetUser.GetUser().UserID + "');}";

                // Each panel gets a striped TreeView before it is added to pnlLeft, so its rows
                // render with alternating shading.
                TreeView view = new TreeView();
                view.StripeRows = true;
                tp.View.Add(view);
                //加载完 添加左侧栏
                this.pnlLeft.Items.Add(tp);
            }
        }
        #endregion

        #region CreateMenuTree(构建Menu目录树)
        /// <summary>
        /// 构建Menu目录树
        /// </summary>
        /// <param name="dtNode">所有节点</param>
        /// <param name="tnRoot">父节点</param>
        /// <param name="strRootValue">父节点值</param>
        /// <param name="intDepth">递归深度</param>
        private void CreateMenuTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            //多语言
            Repository rep = new Repository();
            System.Globalization.CultureInfo curCulture = Thread.CurrentThread.CurrentCulture;
            //多语言在此转换.
            DataView dv = new DataView(dtNode);
            // A new DataView is built over the shared table for each call, so filtering it to the
            // direct children of strRootValue does not change the caller's view.
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            // The depth is raised before it is passed on: children of a top-level group are at
            // depth 1 and their children at depth 2.
            intDepth += 1;
            if (dv.Count > 0)
            {
                foreach (DataRowView drv in dv)
                {
                    Node tn = new Node();
                    string strNodeValue = drv["MENU_ID"].ToString();
                    // Node text uses the same language-prefix translation as the panel titles,
                    // keyed by MENU_NAME.
                    string strRouteName = rep.TranslateWeb(curCulture.ToString().Split(new char[] { '-' })[0].ToString(), "Menu", drv["MENU_NAME"].ToString());

                    tn.Text = strRouteName;
                    tn.NodeID = strNodeValue;
                    tn.IconFile = "../Themes/Images/" + drv["MENU_IMG"].ToString();
                    tn.IconCls = "iconcls";
                    // NAVIGATE_TYPE goes to the client as a custom node attribute, so client code
                    // can read it from the record.
                    tn.CustomAttributes.Add(new ConfigItem("NAVIGATE_TYPE", drv["NAVIGATE_TYPE"].ToString(), ParameterMode.Value));

                    tn.Cls = "MenuTreeNodeCls";
                    // Only rows with a non-empty NAVIGATE_URL get an href. A DBNull URL also turns
                    // into an empty string and is skipped, and the ItemClick handler ignores nodes
                    // without an href.
                    if (!drv["NAVIGATE_URL"].ToString().Equals(""))
                    {
                        tn.Href = drv["NAVIGATE_URL"].ToString();
                    }
                    tnRoot.Children.Add(tn);
                    // The filter is switched to this node's own id to count its children.
                    dv.RowFilter = "PARENT_ID = '" + strNodeValue + "'";
                    // A node with no children is marked as a leaf. Otherwise the recursive call
                    // builds its subtree from its own separate DataView.
                    if (dv.Count == 0)
                    {
                        tn.Leaf = (true);
                    }
                    else
                    {
                        CreateMenuTree(dtNode, tn, drv["MENU_ID"].ToString(), intDepth);
                    }
                }
            }
        }
        #endregion

        #region 卡片菜单
        /// <summary>
        /// 刷新菜单
        /// </summary>
        [DirectMethod]
        public void RefreshMenu()
        {
            // The existing panels are cleared first so the groups are not added twice. Render then
            // resends the left panel, because this direct method runs on an Ajax request, where
            // Page_Load does not build the menu.
            this.pnlLeft.Items.Clear();
            this.InitAccordMenu();
            this.pnlLeft.Render();
        }
        #endregion

        #region RefreshUserTree(刷新用户树)
        /// <summary>
        /// 刷新用户
        /// </summary>
        [DirectMethod]
        public string RefreshUserTree()
        {
            bllUserManage bll = new bllUserManage();
            // Builds the user tree for the current user, passing null as the first argument, and
            // returns it as JSON for client script.
            NodeCollection ncUser = bll.InitUserTreeByUser(null, DotNetUser.GetUser().UserID);
            return ncUser.ToJson();
        }
        #endregion

        #region UpdateStatus(更新消息阅读状态)
        /// <summary>
        /// 更新消息阅读状态
        /// </summary>
        [DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            // The reader is always the server-side current user; only the notice id comes from the
            // client.
            string userId = DotNetUser.GetUser().UserID;
            bllNotice bll = new bllNotice();
            bll.UpdateNoticeUser(noticeId, userId);
        }
        #endregion

        #region btnLogout_Click(注销)
        /// <summary>
        /// 用户注销
        /// </summary>
        [DirectMethod]
        public void btnLogout_Click()
        {
            try
            {
                // The cookie is named after the user id. Its value is set to null and its expiry
                // to one day ago, so the browser discards it when the response arrives.
                string strCookieName = DotNetUser.GetUser().UserID;
                HttpCookie cookie = HttpContext.Current.Response.Cookies[strCookieName];
                cookie.Value = null;
                cookie.Expires = DateTime.Now.AddDays(-1);
                HttpContext.Current.Response.Cookies.Add(cookie);
                // Sign-out, session clearing and the logout log entry all run before Redirect.
                // Redirect with endResponse set to true stops any further processing of the
                // request.
                FormsAuthentication.SignOut();
                Session.Clear();
                DotNetLog.WriteLog("WELVALIA", "Login.aspx", LogType.UserLogOut, "用户注销");
                Response.Redirect("Login.aspx", true);
            }
            catch { }
        }
        #endregion

        #region 更新密码处理
        /// <summary>
        /// 保存密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSavePassword_DirectClick(object sender, DirectEventArgs e)
        {
            bllUserManage bll = new bllUserManage();
            string strUserId = DotNetUser.GetUser().UserID;
            // The old and new passwords are read by name from the request collection, not from the
            // text field controls. If either value is missing, ToString throws.
            string strOldPassword = this.Context.Request["OLD_PASSWORD"].ToString();
            string strNewPassword = this.Context.Request["NEW_PASSWORD"].ToString();

            // The admin account is matched case-insensitively by user id. It is checked against
            // the AdminPassword app setting instead of the user table, and its new digest is
            // written back to the XML config through SaveKeyValue.
            if (strUserId.ToLower() == "admin")
            {
                // Both sides are compared as Md5Helper.MD5 digests with a length argument of 32,
                // so the stored setting must hold a digest in the same form.
                if (ConfigHelper.GetAppSettings("AdminPassword") == Md5Helper.MD5(strOldPassword, 32))
                {
                    SaveKeyValue("AdminPassword", Md5Helper.MD5(strNewPassword, 32));
                    // On success the status bar is hidden and a confirmation alert is shown.
                    PasswordStatusBar.Hidden = true;
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                }
                else
                {
                    PasswordStatusBar.Hidden = false;
                    PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                }
            }
            else
            {
                // Other users are looked up by id. If no row comes back, the status bar shows a
                // user-not-found message.
                DataTable dtUser = bll.GetUserByUID(strUserId);
                if (dtUser == null || dtUser.Rows.Count == 0)
                {
                    PasswordStatusBar.Hidden = false;
                    PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "用户名不存在！", IconCls = " ", Clear2 = true });
                }
                else if (dtUser.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(strOldPassword, 32))
                {
                    // The update runs only after the old password has matched. If
                    // UpdateUserPassword returns false, a failure status is shown and the window
                    // stays open.
                    if (bll.UpdateUserPassword(strUserId, Md5Helper.MD5(strNewPassword, 32)))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                        this.winPassword.Hidden = true;
                    }
                    else
                    {
                        PasswordStatusBar.Hidden = false;
                        PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "修改密码失败！", IconCls = " ", Clear2 = true });
                    }
                }
                else
                {
                    PasswordStatusBar.Hidden = false;
                    PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                }
            }
        }

        /// <summary>
        /// 写入 到 XML 配置文件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SaveKeyValue(string key, string value)
        {
            XmlDocument xDoc = new XmlDocument();
            // With XmlResolver set to null, loading does not resolve external DTDs or entities.
            xDoc.XmlResolver = null;
            // Server.MapPath resolves this relative path against the current request's folder. The
            // whole file is loaded, the key under appSettings/add is set, and the file is saved
            // back in place.
            string path = @"..\App_Code\Config.xml";
            xDoc.Load(Server.MapPath(path));
            ConfigHelper.SetValue(xDoc, "appSettings/add", key, value);
            xDoc.Save(Server.MapPath(path));
        }
        #endregion

        #region SetLanguage
        /// <summary>
        /// 设置操作语言.
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SetLanguage(string language)
        {
            // Only stores the requested language in session and always returns true. It takes
            // effect only where later requests read Session["Culture"].
            Session["Culture"] = language;
            return true;
        }
        #endregion

        /// <summary>
        /// 写入页面访问日志
        /// </summary>
        /// <param name="MenuName"></param>
        /// <param name="MenuID"></param>
        [DirectMethod]
        public void WriteLog(string MenuName, string MenuID)
        {
            // Logs a page visit with "name(id)" as the first argument, the menu id as the second,
            // and the fixed numeric type 203.
            DotNetLog.WriteLog(MenuName + "(" + MenuID + ")", MenuID, 203, "页面访问:" + MenuName);
        }
    }
}
