/*
 * Builds the main frame page for the signed-in user: on a full load it fills hidden fields with
 * the user's id, account and name, adds one toolbar button per top-level menu row, builds the left
 * menu tree for the first of them, and fills the user tree. Menu rows come from bllMenu as one
 * flat DataTable linked by MENU_ID and PARENT_ID. InitMenu picks the top-level rows, BuildLeftMenu
 * rebuilds the tree for one menu, and CreateMenuTree walks the PARENT_ID links below it. Direct
 * methods serve client script for refreshing, logout, visit logging, notice status and language,
 * and a direct event changes the password.
 */
namespace ALSAREL.Site.Frame
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using PELTARO.Component.Logging;
    using ALSAREL.Component.Tools;
    using ALSAREL.Component.Tools.DotNetConfig;
    using ALSAREL.Component.Tools.DotNetEncrypt;
    using ALSAREL.Component.Tools.DotNetUI;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using Ext.Net;

    /// <summary>
    /// 系统默认主页
    /// </summary>
    public partial class DefaultMain : PageBase
    {
        #region Page_Load
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These run before the Ajax check, so the hidden fields are assigned on full loads and
            // Ajax requests alike; GetUser is called once per field.
            this.hdnUserId.Text = DotNetUser.GetUser().UserID;
            this.hdnUserAccount.Text = DotNetUser.GetUser().UserAccount;
            this.hdnUserName.Text = DotNetUser.GetUser().UserName;
            // Ajax requests skip this block, so the toolbar, menu tree and user tree are built
            // only on a full load; later changes go through the direct methods below.
            if (!X.IsAjaxRequest)
            {
                //用户名
                this.btnUser.Text = "<span style='font-size:9pt;'>" + this.hdnUserName.Text + "</span>";
                this.InitMenu();
                bllUserManage bllUsers = new bllUserManage();
                // Fills tpUser's root in place; RefreshUserTree calls the same method with a null
                // root and sends the returned nodes to the client as JSON.
                bllUsers.InitUserTreeByUser(this.tpUser.Root, DotNetUser.GetUser().UserID);
                // The double-click is handled in client script: e.stopEvent stops the tree's
                // default handling before UserDblClick receives the record.
                tpUser.Listeners.ItemDblClick.Handler = "e.stopEvent();UserDblClick(record);";
            }
        }
        #endregion

        #region 初始化菜单

        /// <summary>
        /// Only rows whose PARENT_ID is the literal '100000' become toolbar buttons, in table
        /// order. If the table is null nothing is added, and if no row matches, the toolbar gets no
        /// buttons and the left tree is not built. The full enabled-menu table is fetched here and
        /// again inside BuildLeftMenu.
        /// </summary>
        private void InitMenu()
        {
            bllMenu menu = new bllMenu();
            DataTable dtMenu = menu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dtMenu != null)
            {
                // Counter used only to pick the first top-level row: with rows A, B and C, only A
                // builds the left tree, so the page opens showing A's submenu.
                int i = 1;
                DataRow[] drRow = dtMenu.Select("PARENT_ID='100000'");
                foreach (DataRow drRow_item in drRow)
                {
                    string strId = drRow_item["MENU_ID"].ToString();
                    string strName = drRow_item["MENU_NAME"].ToString();
                    // A click calls the client function btnMenuClickNew with this row's id and
                    // name; the icon is MENU_IMG under ../Themes/Images/.
                    Ext.Net.Button TMenu = new Ext.Net.Button
                    {
                        Text = "<span style='font-size:9pt;color:blue'>" + strName + "</span>",
                        IconUrl = "../Themes/Images/" + drRow_item["MENU_IMG"].ToString(),
                        IconAlign = IconAlign.Top,
                        RowSpan = 3,
                        Cls = "sel",
                        ToolTips = 
                        {
                            new ToolTip
                            { 
                                Html = strName, 
                                Width=120,
                                Height=40,
                                Anchor="right",//上、右、下、左 
                                StyleSpec="background:#e6e7e8;margin-left:-10px;"
                            }
                        },
                        Scale = ButtonScale.Medium,
                        StyleSpec = "border-radius:8px 8px 8px 8px",
                        Width = 80,
                        AnimateShadow = true,
                        Handler = "btnMenuClickNew('" + strId + "','" + strName + "');"
                    };

                    this.leftToolbar.Items.Add(TMenu);
                    TMenu.Shadow = true;
                    if (i == 1)
                    {
                        this.BuildLeftMenu(strId, strName);
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// 根据菜单Id动态生成菜单
        /// </summary>
        /// <param name="menuID"></param>
        /// <param name="menuName"></param>
        [DirectMethod]
        public void BuildLeftMenu(string menuID, string menuName)
        {
            // Runs from InitMenu for the first menu and, as a direct method, from client script.
            // The tree gets menuID as its single expanded root with all descendants below it, and
            // UpdateContent at the end sends the rebuilt panel to the browser.
            this.pnlLeft.ContentControls.Clear();
            bllMenu menu = new bllMenu();
            DataTable dtMenu = menu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dtMenu != null)
            {
                //Root节点
                Node root = new Node { NodeID = menuID, Text = menuName, Expanded = true };
                // The root is cleared before adding, so each call replaces the previous tree
                // instead of adding a second root.
                this.menuTree.Root.Clear();
                this.menuTree.Root.Add(root);
                //添加点击事件
                menuTree.Listeners.ItemClick.Handler = "if (record.data.href) { e.stopEvent(); onTreeItemClick(record);}";
                //生成子菜单
                this.CreateMenuTree(dtMenu, root, menuID, 0);

                // Title and content update come after the tree is rebuilt, so the client receives
                // the new menu under the new title.
                pnlLeft.Title = menuName;
                this.pnlLeft.UpdateContent();
            }
        }

        /// <summary>
        /// 刷新权限菜单
        /// </summary>
        [DirectMethod]
        public void RefreshMenu()
        {
            //载入左边菜单栏目
            this.InitMenu();
            // InitMenu rebuilds the left tree for the first top-level menu before this update
            // sends pnlLeft to the client.
            this.pnlLeft.UpdateContent();
        }

        /// <summary>
        /// 刷新权限人员树
        /// </summary>
        [DirectMethod]
        public string RefreshUserTree()
        {
            bllUserManage bllUsers = new bllUserManage();
            // Called with a null root; the returned NodeCollection is serialized to JSON for
            // client script to load.
            Ext.Net.NodeCollection ncUser = bllUsers.InitUserTreeByUser(null, DotNetUser.GetUser().UserID);
            return ncUser.ToJson();
        }
        #endregion

        #region 生成菜单树
        /// <summary>
        /// 生成菜单树
        /// </summary>
        /// <param name="dtNode">菜单</param>
        /// <param name="tnRoot">父节点</param>
        /// <param name="strRootValue">菜单ID</param>
        /// <param name="intDepth">深度</param>
        private void CreateMenuTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            // Depth-first build: each row whose PARENT_ID equals strRootValue becomes a child
            // node, then the call repeats with that row's MENU_ID as the parent. Example: rows 2
            // (parent 1) and 3 (parent 2), called with '1', add node 2, find 3 under it, recurse
            // and add 3 as a leaf.
            DataView dvDataView = new DataView(dtNode);
            dvDataView.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            intDepth++;
            if (dvDataView.Count > 0)
            {
                foreach (DataRowView drvDataRowView in dvDataView)
                {
                    Node tnNode = new Node();
                    string strValue = drvDataRowView["MENU_ID"].ToString();
                    string strText = drvDataRowView["MENU_NAME"].ToString();
                    tnNode.Text = strText;
                    tnNode.IconFile = "../Themes/Images/" + drvDataRowView["MENU_IMG"].ToString();
                    tnNode.IconCls = "iconcls";
                    tnNode.NodeID = strValue;
                    tnNode.Cls = "treeNodeCls";
                    // Only rows with a NAVIGATE_URL get an Href; the client ItemClick check set in
                    // BuildLeftMenu acts only on nodes that have one.
                    if (!drvDataRowView["NAVIGATE_URL"].ToString().Equals(""))
                    {
                        tnNode.Href = drvDataRowView["NAVIGATE_URL"].ToString();
                    }
                    tnRoot.Children.Add(tnNode);
                    // The same view is refiltered on this node's MENU_ID to count its children:
                    // zero makes it a leaf, otherwise it is expanded and filled by the recursive
                    // call.
                    dvDataView.RowFilter = "PARENT_ID = '" + strValue + "'";
                    if (dvDataView.Count == 0)
                    {
                        tnNode.Leaf = true;
                    }
                    else
                    {
                        tnNode.Expanded = true;
                        this.CreateMenuTree(dtNode, tnNode, drvDataRowView["MENU_ID"].ToString(), intDepth);
                    }
                }
            }
        }
        #endregion

        #region Direct Event

        /// <summary>
        /// 登出系统
        /// </summary>
        [DirectMethod]
        public void btnLogout_Click()
        {
            // Expires the cookie named after the user id, signs out of forms authentication,
            // clears the session, writes a logout entry and redirects to Login.aspx. Any exception
            // in these steps is caught and nothing more is done.
            try
            {
                //清除cookie
                string userCookieKey = DotNetUser.GetUser().UserID;
                HttpCookie cookie = System.Web.HttpContext.Current.Response.Cookies[userCookieKey];
                cookie.Value = null;
                // An empty value with an expiry one day in the past makes the browser drop the
                // cookie.
                cookie.Expires = DateTime.Now.AddDays(-1);
                System.Web.HttpContext.Current.Response.Cookies.Add(cookie);

                FormsAuthentication.SignOut();
                Session.Clear();
                DotNetLog.WriteLog("WELVALIA", "Login.aspx", LogType.UserLogOut, "用户注销");
                Response.Redirect("Login.aspx");
            }
            catch
            {
            }
        }

        /// <summary>
        /// 树节点点击事件:记录访问日志(追溯用)
        /// </summary>
        /// <param name="menu_id">菜单编号</param>
        /// <param name="menu_name">菜单名称</param>
        [DirectMethod]
        public void TreeItemClick(string menu_id, string menu_name)
        {
            // Writes a page-visit entry: the menu id goes in the argument named sql, 203 is passed
            // as the action id, and the menu name goes into the description.
            string flag="WELVALIA";
            string sql= menu_id;
            int actionID = 203;
            string actionDescription = "页面访问:" + menu_name;
            DotNetLog.WriteLog(flag, sql, actionID, actionDescription);
        }

        /// <summary>
        /// 密码修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSavePassword_DirectClick(object sender, DirectEventArgs e)
        {
            // The user id 'admin' is checked against the AdminPassword app setting, and its new
            // hash is written to Config.xml through SaveKeyValue; any other user is checked
            // against USER_PWD and updated through UpdateUserPassword. Both paths compare
            // Md5Helper.MD5(old, 32) with the stored value and show failures in PasswordStatusBar.
            bllUserManage user = new bllUserManage();
            //用户
            string userName = DotNetUser.GetUser().UserID;
            // The values are read from the posted fields OLD_PASSWORD and NEW_PASSWORD; ToString
            // is called directly, so a missing field throws.
            string OldPassword = Context.Request["OLD_PASSWORD"].ToString();
            string NewPassword = Context.Request["NEW_PASSWORD"].ToString();

            #region 修改系统管理员密码
            // ToLower sends 'Admin' or 'ADMIN' to this branch as well.
            if (userName.ToLower() == "admin")
            {
                if (ConfigHelper.GetAppSettings("AdminPassword") == Md5Helper.MD5(OldPassword, 32))
                {
                    // The stored setting is compared hash to hash, so it must already hold the
                    // Md5Helper output for the current password.
                    this.SaveKeyValue("AdminPassword", Md5Helper.MD5(NewPassword, 32));
                    this.PasswordStatusBar.Hidden = true;
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                }
                else
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                }
            }
            #endregion
            else
            {
                DataTable dt = user.GetUserByUID(userName);
                if (dt == null || dt.Rows.Count == 0)
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "用户名不存在！", IconCls = " ", Clear2 = true });
                }
                else
                {
                    // The stored hash is trimmed first, so trailing spaces in USER_PWD do not
                    // cause a mismatch.
                    if (dt.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(OldPassword, 32))
                    {
                        if (user.UpdateUserPassword(userName, Md5Helper.MD5(NewPassword, 32)))
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                            // The window closes only on this path; an admin success hides the
                            // status bar and leaves the window open.
                            this.winPassword.Hidden = true;
                        }
                        else
                        {
                            this.PasswordStatusBar.Hidden = false;
                            this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "修改密码失败！", IconCls = " ", Clear2 = true });
                        }
                    }
                    else
                    {
                        this.PasswordStatusBar.Hidden = false;
                        this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                    }
                }
            }
        }

        /// <summary>
        /// 修改配置文件
        /// </summary>
        public void SaveKeyValue(string key, string value)
        {
            // Loads Config.xml from ..\App_Code relative to the page, sets the appSettings/add
            // entry for key through ConfigHelper.SetValue and saves the file back to the same
            // path.
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            string strXmlPath = "..\\App_Code\\Config.xml";
            //执行文件名、读取XML路径
            xmlDoc.Load(Server.MapPath(strXmlPath));
            ConfigHelper.SetValue(xmlDoc, "appSettings/add", key, value);
            xmlDoc.Save(Server.MapPath(strXmlPath));
        }

        /// <summary>
        /// 修改消息状态
        /// </summary>
        [DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            // Marks the notice for the current user through bllNotice.UpdateNoticeUser.
            string userId = ALSAREL.Component.Tools.DotNetUser.GetUser().UserID;
            bllNotice notice = new bllNotice();
            notice.UpdateNoticeUser(noticeId, userId);
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SetLanguage(string language)
        {
            // Only stores the chosen culture in session and always returns true.
            Session["Culture"] = language;
            return true;
        }
        #endregion
    }
}
