/*
 * Code-behind for the main frame page. On a first load it fills in the user fields, the top menu
 * toolbar, the quick-menu buttons, the user tree, the notice badge, the version and the last login
 * details. Ext.Net direct methods and events later rebuild parts of the page on demand. Toolbar
 * buttons from InitMenu pass a menu id and name to client script. BuildLeftMenu takes such an id
 * and name and fills the left tree through recursive CreateMenuTree. Quick menus flow from
 * InitQuickMenuSelector filling ItemSelector1 to SaveQuickMenu storing its SelectedItems.
 */
using PELTARO.Component.Logging;
using ALSAREL.Component.Configuration;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetConfig;
using DotNetEncrypt = ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using Ext.Net;
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Xml;
using System.Web.Security;

namespace ALSAREL.Site.Frame
{
    public partial class DefaultNew : PageBase
    {
        /// <summary>
        /// The hidden fields are refreshed on every request, ajax calls included, so client script
        /// always sees the current user. dfdUserName copies hdnUserName, so it must come after that
        /// assignment.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            hdnUserId.Text = DotNetUser.GetUser().UserID;
            hdnUserAccount.Text = DotNetUser.GetUser().UserAccount;
            hdnUserName.Text = DotNetUser.GetUser().UserName;
            dfdUserName.Text = hdnUserName.Text;
            // Everything below is built only on a full page load. During direct method or event
            // calls these controls keep their client-side state and change only through the
            // handlers.
            if (!X.IsAjaxRequest)
            {
                btnUser.Text = "<span style='font-size:11pt;color:white'>" + hdnUserName.Text + "</span>";

                //生成菜单树
                InitMenu();
                InitQuickMenu();
                //生成用户树
                bllUserManage bup = new bllUserManage();
                // Passing the tree's Root fills it in place. RefreshUserTree calls the same method
                // with null and uses the returned collection instead.
                bup.InitUserTreeByUser(tpUser.Root, DotNetUser.GetUser().UserID);
                // e.stopEvent() cancels the default double-click behaviour before the record is
                // handed to UserDblClick.
                tpUser.Listeners.ItemDblClick.Handler = "e.stopEvent();UserDblClick(record);";
                imgLogo.ImageUrl = ConfigHelper.GetAppSettings("MainLogo");
                //生成短信显示
                bllNotice bnn = new bllNotice();
                // The badge shows whatever count GetNoticeNum returns for this user, with 0 as the
                // second argument.
                bdeMessage.Text = bnn.GetNoticeNum(hdnUserId.Text, 0).ToString();

                //显示版本号
                lblVersion.Text = "Version:" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
                //显示登录IP、时间
                DataTable dtLoginIP = bup.GetUserLoginInfo(hdnUserId.Text);
                // Only the first row is read: column 0 is the login time and column 1 the IP, so
                // the query's column order matters. A null or empty table leaves both fields
                // blank.
                if (dtLoginIP != null && dtLoginIP.Rows.Count > 0)
                {
                    dfdLoginIP.Text = dtLoginIP.Rows[0][1].ToString();//结果IP地址
                    dfdLoginTime.Text = dtLoginIP.Rows[0][0].ToString();//登录时间
                }
            }
        }

        /// <summary>
        /// 初始化快捷菜单
        /// </summary>
        private void InitQuickMenu()
        {
            bllMenu bnu = new bllMenu();
            // Items are cleared first, so repeated calls do not duplicate buttons.
            pnlQuickMenu.Items.Clear();
            DataTable dt = bnu.GetQuickMenuByUser(DotNetUser.GetUser().UserID);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow item in dt.Rows)
                {
                    Button btn = new Button();
                    btn.Text = item["MENU_NAME"].ToString();
                    btn.ToolTip = item["MENU_TITLE"].ToString();
                    // Each button calls onQuickMenuClick with the menu id, URL and name as quoted
                    // string arguments built into the script text.
                    string js = "onQuickMenuClick('" + item["MENU_ID"] + "','" + item["MENU_URL"].ToString() + "','" + item["MENU_NAME"].ToString() + "');";
                    btn.Listeners.Click.Handler = js;
                    pnlQuickMenu.Items.Add(btn);
                }
            }
        }

        /// <summary>
        /// 初始化快捷菜单选择器
        /// </summary>
        [Ext.Net.DirectMethod]
        public void InitQuickMenuSelector()
        {
            // Both lists are emptied before refilling, so the selector reflects only the current
            // query.
            this.ItemSelector1.Items.Clear();
            this.ItemSelector1.SelectedItems.Clear();
            //绑定快捷菜单选择器数据
            bllMenu bm = new bllMenu();
            DataTable dt = bm.GetAllMenuByUser(DotNetUser.GetUser().UserID);
            // Column N splits the user's menus: rows with N=0 go to the available list and all
            // others to the selected list. Each menu therefore appears on exactly one side.
            DataRow[] rows = dt.Select("N=0");
            if (rows.Length > 0)
            {
                foreach (DataRow item in rows)
                {
                    this.ItemSelector1.Items.Add(new Ext.Net.ListItem(item["MENU_NAME"].ToString(), item["MENU_ID"].ToString()));
                }
            }
            DataRow[] rows2 = dt.Select("N<>0");
            if (rows2.Length > 0)
            {
                foreach (DataRow item in rows2)
                {
                    this.ItemSelector1.SelectedItems.Add(new Ext.Net.ListItem(item["MENU_NAME"].ToString(), item["MENU_ID"].ToString()));
                }
            }
            // Render pushes the rebuilt selector to the client within this direct call, before the
            // window is shown.
            this.ItemSelector1.Render();
            //显示自定义菜单窗口
            this.WinQuickMenu.Show();
        }


        /// <summary>
        /// 保存快捷菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SaveQuickMenu(object sender, DirectEventArgs e)
        {
            // SelectedItems holds the list posted back with the direct event. The bool result from
            // SaveQuickMenu picks the green success or red failure notification.
            bllMenu bnu = new bllMenu();
            //删除原有快捷菜单，保存新的快捷菜单
            if (bnu.SaveQuickMenu(DotNetUser.GetUser().UserID, this.ItemSelector1.SelectedItems))
            {
                X.Msg.Notify("成功", "<font color='green'>用户快捷菜单保存成功!</font>").Show();
            }
            else
            {
                X.Msg.Notify("失败", "<font color='red'>用户快捷菜单保存失败!</font>").Show();
            }
        }

        /// <summary>
        /// 初始化菜单
        /// </summary>
        private void InitMenu()
        {
            bllMenu bnu = new bllMenu();
            //重新设置缓存里面,汉字转语言包.
            Repository rp = new Repository();
            // The thread culture supplies the language code. For example, a culture named zh-CN
            // gives zh after Split('-')[0], which TranslateWeb uses with the Menu group.
            System.Globalization.CultureInfo myCIintl = System.Threading.Thread.CurrentThread.CurrentCulture;
            DataTable dt = bnu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dt != null)
            {
                int i = 1;
                // Only rows with this fixed PARENT_ID become toolbar buttons. Deeper levels are
                // built by CreateMenuTree.
                DataRow[] drl = dt.Select("PARENT_ID='100000'");
                foreach (DataRow dr in drl)
                {
                    string mid = dr["MENU_ID"].ToString();
                    string strMenuName = dr["MENU_NAME"].ToString();
                    string strMenuURL = dr["NAVIGATE_URL"].ToString();
                    string navi_Type = dr["NAVIGATE_TYPE"].ToString();
                    string strWater = "页面访问:" + strMenuName;
                    // Relative URLs are rewritten and tagged with the menu id. Absolute http or
                    // https URLs, and empty ones, go to the else branch, which adds the user id
                    // instead.
                    if (strMenuURL != null && strMenuURL != "" && !strMenuURL.Contains("http://") && !strMenuURL.Contains("https://"))
                    {
                        if (dr["NAVIGATE_URL"].ToString().Length > 2)
                        {
                            strMenuURL = "../" + dr["NAVIGATE_URL"].ToString().Substring(2);
                        }
                        // The id is joined with & when a query string already exists, otherwise
                        // with ?. For example, ../a.aspx?x=1 with id 7 gives ../a.aspx?x=1&ID=7.
                        if (strMenuURL.Contains("?"))
                        {
                            strMenuURL = strMenuURL + "&ID=" + mid;
                        }
                        else
                        {
                            strMenuURL = strMenuURL + "?ID=" + mid;
                        }
                    }
                    else
                    {
                        // Absolute URLs get USERID by the same ? or & rule, and an empty URL stays
                        // empty.
                        if (strMenuURL.Contains("?"))
                        {
                            strMenuURL = strMenuURL + "&USERID=" + DotNetUser.GetUser().UserID;
                        }
                        else if (strMenuURL != "")
                        {
                            strMenuURL = strMenuURL + "?USERID=" + DotNetUser.GetUser().UserID;
                        }
                    }
                    //给Center区添加按钮
                    Button btn = new Button();
                    // The button text shows the translated name, while the callout below keeps the
                    // untranslated MENU_NAME.
                    btn.Text = "<span style='font-size:10pt;font-family:微软雅黑;color:white;'>" + rp.TranslateWeb(myCIintl.ToString().Split('-')[0].ToString(), "Menu", strMenuName) + "</span>";
                    btn.IconUrl = "../Themes/Images/" + dr["MENU_IMG"].ToString();
                    btn.UI = Ext.Net.UI.Primary;
                    btn.TextAlign = ButtonTextAlign.Center;
                    btn.IconCls = "sel1";
                    btn.Cls = "sel";
                    btn.Callouts.Add(new Callout
                    {
                        Html = strMenuName,
                        Alignment = AnchorPoint.TopLeft,
                        Width = 120,
                        Height = 40,
                        ShowDelay = 0,
                        Trigger = CalloutTrigger.Hover,
                        AutoHide = true,
                        HideDelay = 0,
                    });
                    btn.Scale = ButtonScale.Large;
                    // The click script passes the untranslated name to btnMenuClickNew. It passes
                    // the translated name, the final URL and NAVIGATE_TYPE to openUrl, followed by
                    // two zeros.
                    btn.Handler = "btnMenuClickNew('" + mid + "','" + strMenuName + "');openUrl('" + rp.TranslateWeb(myCIintl.ToString().Split('-')[0].ToString(), "Menu", strMenuName) + "','" + strMenuURL + "','" + navi_Type + "',0,0);";
                    this.leftToolbar.Items.Add(btn);
                    btn.Shadow = true;
                }
            }
        }

        /// <summary>
        /// 建立左侧菜单树
        /// </summary>
        /// <param name="menuID"></param>
        [Ext.Net.DirectMethod]
        public void BuildLeftMenu(string menuID, string menuName)
        {
            // Rebuilds menuTree with a single expanded root for the chosen menu and lets
            // CreateMenuTree attach all descendants. UpdateContent then resends pnlLeft during the
            // direct call.
            this.pnlLeft.ContentControls.Clear();
            bllMenu bnu = new bllMenu();
            DataTable dt = bnu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dt != null)
            {
                Ext.Net.Node tn = new Ext.Net.Node();
                tn.NodeID = menuID;
                tn.Text = menuName;
                tn.Expanded = true;
                this.menuTree.Root.Clear();
                this.menuTree.Root.Add(tn);
                // Only nodes with an href stop the default click and call onTreeItemClick. The
                // user id is embedded in the script as a string literal.
                this.menuTree.Listeners.ItemClick.Handler = "if (record.data.href) { e.stopEvent(); onTreeItemClick(record,'" + DotNetUser.GetUser().UserID + "');}";
                //生成左侧菜单
                CreateMenuTree(dt, tn, menuID, 0);
                this.pnlLeft.Title = menuName;
                this.pnlLeft.UpdateContent();
            }
        }

        /// <summary>
        /// Rebuilds the toolbar buttons through InitMenu, then resends the left panel.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void RefreshMenu()
        {
            InitMenu();
            this.pnlLeft.UpdateContent();
        }

        /// <summary>
        /// Builds the user tree with no existing root by passing null, and returns the resulting
        /// node collection as JSON for the client to load.
        /// </summary>
        [Ext.Net.DirectMethod]
        public string RefreshUserTree()
        {
            bllUserManage bum = new bllUserManage();
            Ext.Net.NodeCollection rootNode = bum.InitUserTreeByUser(null, DotNetUser.GetUser().UserID);
            return rootNode.ToJson();
        }
        /// <summary>
        /// Adds every row whose PARENT_ID equals strRootValue as a child of tnRoot, with translated
        /// text, an icon, a NAVIGATE_TYPE custom attribute and an optional href. It recurses for
        /// children that have children of their own.
        /// </summary>
        private void CreateMenuTree(DataTable dtNode, Ext.Net.Node tnRoot, string strRootValue, int intDepth)
        {
            //将菜单项转换为语言包格式,准备做国际化.
            Repository rp = new Repository();
            System.Globalization.CultureInfo myCIintl = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Each call creates its own DataView, so a recursive call never changes the filter of
            // the level that called it.
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            intDepth++;
            //遍历每个菜单节点
            if (dv.Count > 0)
            {
                foreach (DataRowView dr in dv)
                {
                    Ext.Net.Node tnSub = new Ext.Net.Node();
                    string strMenuID = dr["MENU_ID"].ToString();
                    string strMenuName = dr["MENU_NAME"].ToString();
                    tnSub.Text = rp.TranslateWeb(myCIintl.ToString().Split('-')[0].ToString(), "Menu", strMenuName);
                    tnSub.IconFile = "../Themes/Images/" + dr["MENU_IMG"].ToString();
                    tnSub.IconCls = "iconcls";
                    tnSub.NodeID = strMenuID;
                    tnSub.CustomAttributes.Add(new Ext.Net.ConfigItem("NAVIGATE_TYPE", dr["NAVIGATE_TYPE"].ToString(), Ext.Net.ParameterMode.Value));
                    tnSub.Cls = "MenuTreeNodeCls";
                    // An empty NAVIGATE_URL leaves Href unset. The ItemClick handler set in
                    // BuildLeftMenu relies on this to ignore such nodes.
                    if (!dr["NAVIGATE_URL"].ToString().Equals(""))
                    {
                        tnSub.Href = dr["NAVIGATE_URL"].ToString();
                    }
                    tnRoot.Children.Add(tnSub);
                    // The same view is refiltered to test whether this child has children of its
                    // own.
                    dv.RowFilter = "PARENT_ID = '" + strMenuID + "'";
                    // A child with no rows naming it as parent becomes a leaf; otherwise recursion
                    // fills it. Depth is bounded only by the data.
                    if (dv.Count == 0)
                    {
                        tnSub.Leaf = true;
                    }
                    else
                    {
                        CreateMenuTree(dtNode, tnSub, dr["MENU_ID"].ToString(), intDepth);
                    }
                }
            }
        }

        //注销
        [Ext.Net.DirectMethod]
        public void btnLogout_Click()
        {
            // Clears the response cookie named after the user id and dates its expiry a day back.
            // Then it signs out of forms authentication, clears the session, logs the logout and
            // redirects to Login.aspx.
            try
            {
                string userId = DotNetUser.GetUser().UserID;
                HttpCookie cookie = System.Web.HttpContext.Current.Response.Cookies[userId];
                cookie.Value = null;
                cookie.Expires = DateTime.Now.AddDays(-1);
                System.Web.HttpContext.Current.Response.Cookies.Add(cookie);
                FormsAuthentication.SignOut();
                Session.Clear();
                //写日志
                DotNetLog.WriteLog("WELVALIA", "Login.aspx", LogType.UserLogOut, "用户注销");

                // Redirect with true ends the response by throwing ThreadAbortException, which
                // reaches the empty catch below.
                Response.Redirect("Login.aspx", true);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Old and new passwords come from the posted OLD_PASSWORD and NEW_PASSWORD fields. Each is
        /// hashed with Md5Helper.MD5(..., 32) before it is compared or stored.
        /// </summary>
        protected void btnSavePassword_DirectClick(object sender, DirectEventArgs e)
        {
            bllUserManage bum = new bllUserManage();
            string userId = DotNetUser.GetUser().UserID;
            string strOldPW = this.Context.Request["OLD_PASSWORD"].ToString();
            string strNewPW = this.Context.Request["NEW_PASSWORD"].ToString();
            // The admin account, matched case-insensitively, is checked against the AdminPassword
            // app setting, and its new hash is written through SaveKeyValue. All other users are
            // checked and updated through bllUserManage.
            if (userId.ToLower() == "admin")
            {
                if (ConfigHelper.GetAppSettings("AdminPassword") == DotNetEncrypt.Md5Helper.MD5(strOldPW, 32))
                {
                    ////修改web.config配置文件
                    SaveKeyValue("AdminPassword", DotNetEncrypt.Md5Helper.MD5(strNewPW, 32));
                    PasswordStatusBar.Hidden = true;
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                }
                else
                {
                    PasswordStatusBar.Hidden = false;
                    PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                }
            }
            else
            {
                //先验证账号与密码是否正确
                DataTable dtLogin = bum.GetUserByUID(userId);
                if (dtLogin == null || dtLogin.Rows.Count == 0)
                {
                    PasswordStatusBar.Hidden = false;
                    PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "用户名不存在！", IconCls = " ", Clear2 = true });
                }
                else
                {
                    // The stored USER_PWD is trimmed first, so trailing spaces in the column do
                    // not break the match.
                    if (dtLogin.Rows[0]["USER_PWD"].ToString().Trim() == DotNetEncrypt.Md5Helper.MD5(strOldPW, 32))
                    {
                        //修改用户密码
                        if (bum.UpdateUserPassword(userId, DotNetEncrypt.Md5Helper.MD5(strNewPW, 32)))
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                            // Only this branch hides winPassword; the admin success branch hides
                            // just the status bar.
                            this.winPassword.Hidden = true;
                        }
                        else
                        {
                            PasswordStatusBar.Hidden = false;
                            PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "修改密码失败！", IconCls = " ", Clear2 = true });
                        }
                    }
                    else
                    {
                        PasswordStatusBar.Hidden = false;
                        PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                    }
                }
            }
        }

        /// <summary>
        /// 修改web.config默认配置文件
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SaveKeyValue(string key, string value)
        {
            // Loads Config.xml from App_Code relative to the page and has ConfigHelper.SetValue
            // set the key under appSettings/add, then saves the file back. A null XmlResolver
            // stops external resources from being resolved during Load.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            string path = "..\\App_Code\\Config.xml";
            doc.Load(Server.MapPath(path));
            ConfigHelper.SetValue(doc, "appSettings/add", key, value);
            doc.Save(Server.MapPath(path));
        }

        /// <summary>
        /// 更新流程状态
        /// </summary>
        [Ext.Net.DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            // Passes the notice id and current user id to UpdateNoticeUser. No result goes back to
            // the client.
            string strUserId = DotNetUser.GetUser().UserID;
            bllNotice bnn = new bllNotice();
            bnn.UpdateNoticeUser(noticeId, strUserId);
        }

        /// <summary>
        /// 设置语言
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [Ext.Net.DirectMethod]
        public bool SetLanguage(string language)
        {
            // Stores the given value under the Session key Culture without checking it, and always
            // returns true.
            Session["Culture"] = language;
            return true;
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="MenuName"></param>
        /// <param name="MenuID"></param>
        [Ext.Net.DirectMethod]
        public void WriteLog(string MenuName, string MenuID)
        {
            // The log source is the menu name with its id in parentheses, so Home and 12 give
            // Home(12). 203 is passed as the log type as it stands.
            DotNetLog.WriteLog(MenuName + "(" + MenuID + ")", MenuID, 203, "页面访问:" + MenuName);
        }
    }
}
