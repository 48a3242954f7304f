/*
 * Renders the main frame after login and answers its Ext.Net direct calls. On the first, non-ajax
 * request it copies the current user into hidden fields and builds the top toolbar: InitMenu makes
 * one split button per top-level menu row, and GetMenu fills each dropdown by recursing over the
 * same table. It also loads the user tree, logo and last login. The client then calls direct
 * methods to draw a module's subtree in the left panel, reload menus or the user tree, log page
 * visits, switch language, mark notices and log out.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.Linq;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetEncrypt;
using PELTARO.Component.Logging;


namespace ALSAREL.Site.Frame
{
    public partial class Default : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 设置人员相关
            // These fields are filled on every request, ajax calls included, because this runs
            // before the IsAjaxRequest check. Client script and direct methods can therefore rely
            // on the user's id, account and name being set.
            this.hdnUserId.Text = DotNetUser.GetUser().UserID;
            this.hdnUserAccount.Text = DotNetUser.GetUser().UserAccount;
            this.hdnUserName.Text = DotNetUser.GetUser().UserName;
            this.dfdUserName.Text = hdnUserName.Text;
            #endregion

            // Direct methods and direct events arrive as ajax requests. The toolbar, user tree and
            // login details are built only on the first full page load, not on each callback.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // 设置标题栏用户
                this.btnUser.Text = "<span style='font-size:11pt;color:black'>" + this.hdnUserName.Text.ToString() + "</span>";

                //构建菜单树
                InitMenu();

                bllUserManage bllUser = new bllUserManage();
                //构建人员树
                bllUser.InitUserTreeByUser(this.tpUser.Root, DotNetUser.GetUser().UserID);
                // Double-clicking a person in the user tree stops the default tree behaviour and
                // hands the clicked record to the client-side UserDblClick function.
                this.tpUser.Listeners.ItemDblClick.Handler = "e.stopEvent();UserDblClick(record);";
                imgLogo.ImageUrl = ConfigHelper.GetAppSettings("MainLogo");
                // The login info is read by column position: column 0 is shown as the login time
                // and column 1 as the login IP. If the result is null or has no rows, both fields
                // stay empty.
                DataTable dt = bllUser.GetUserLoginInfo(hdnUserId.Text);
                if (dt != null)
                {
                    if (dt.Rows.Count>0)
                    {
                        dfdLoginIP.Text = dt.Rows[0][1].ToString();
                        dfdLoginTime.Text = dt.Rows[0][0].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 创建菜单
        /// </summary>
        /// <returns></returns>
        private void InitMenu()
        {
            bllMenu bllMenu = new bllMenu();

            Ext.Net.SplitButton BtnModuleMain;
            ALSAREL.Component.Configuration.Repository rep = new ALSAREL.Component.Configuration.Repository();
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // All enabled menus for the user are fetched once. Rows whose PARENT_ID is '100000'
            // become toolbar buttons, and GetMenu builds every deeper level from this same table.
            DataTable dt = bllMenu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dt != null)
            {
                // DataTable.Select works on the table's rows and ignores the DefaultView filter.
                // GetMenu changes that filter on each call, but this array is not affected.
                DataRow[] dataRow = dt.Select("PARENT_ID='100000'");
                foreach (DataRow row in dataRow)
                {
                    string strMenuID = row["MENU_ID"].ToString();
                    string strMenuName = row["MENU_NAME"].ToString();
                    string strNavigateurl = row["NAVIGATE_URL"].ToString();
                    string strNavigateType = row["NAVIGATE_TYPE"].ToString();
                    // Relative URLs have their first two characters replaced with "../" and the
                    // menu id appended. For example, "~/Sys/A.aspx" with MENU_ID 1001 becomes
                    // "../Sys/A.aspx?ID=1001", and "~/B.aspx?t=1" becomes "../B.aspx?t=1&ID=1001".
                    if (strNavigateurl != "" && strNavigateurl != null && !strNavigateurl.Contains("http://") && !strNavigateurl.Contains("https://"))
                    {
                        if (row["NAVIGATE_URL"].ToString().Length > 2)
                        {
                            strNavigateurl = "../" + row["NAVIGATE_URL"].ToString().Substring(2);
                        }
                        if (strNavigateurl.Contains("?"))
                        {
                            strNavigateurl = strNavigateurl + "&ID=" + strMenuID;
                        }
                        else
                        {
                            strNavigateurl = strNavigateurl + "?ID=" + strMenuID;
                        }
                    }
                    else
                    {
                        // Absolute http or https URLs get the current user id appended instead of
                        // the menu id. An empty URL stays empty here, so the button's handler
                        // passes '' to openUrl.
                        if (strNavigateurl.Contains("?"))
                        {
                            strNavigateurl = strNavigateurl + "&USERID=" + DotNetUser.GetUser().UserID;
                        }
                        else if (strNavigateurl != "")
                        {
                            strNavigateurl = strNavigateurl + "?USERID=" + DotNetUser.GetUser().UserID;
                        }
                    }

                    // The label is translated using only the language part of the thread culture,
                    // so "zh-CN" becomes "zh". The click handler passes the untranslated name, the
                    // rewritten URL and the navigate type to the client-side openUrl.
                    BtnModuleMain = new Ext.Net.SplitButton
                    {
                        Text = rep.TranslateWeb(culture.ToString().Split('-')[0].ToString(), "Menu", strMenuName),
                        IconUrl = "../Themes/Images/" + row["MENU_IMG"].ToString(),
                        IconCls = "iconStyle",
                        Scale = Ext.Net.ButtonScale.Small,
                        Cls = "sel",
                        AnimateShadow = true,
                        Handler = string.Format("openUrl('{0}','{1}','{2}',0,0);", strMenuName, strNavigateurl, strNavigateType),
                        Menu = { GetMenu(dt, strMenuID) }
                    };

                    this.groupToolbar.Items.Add(BtnModuleMain);
                    BtnModuleMain.Shadow = true;
                }
            }
        }
        /// <summary>
        /// 创建MENU
        /// </summary>
        /// <param name="_DataTable">数据集</param>
        /// <returns>返回part菜单</returns>
        private MenuBase GetMenu(DataTable _DataTable, string subMenuID)
        {
            ALSAREL.Component.Configuration.Repository rep = new ALSAREL.Component.Configuration.Repository();
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            Ext.Net.Menu menu = new Ext.Net.Menu();
            // The view is the table's shared DefaultView. Its RowFilter is reassigned both here
            // and inside the loop, and each recursive call reassigns it again.
            DataView dv = _DataTable.DefaultView;
            dv.RowFilter = "parent_id = '" + subMenuID + "'";
            // ToTable copies the filtered rows. The loop walks this copy, so later filter changes
            // on the shared view, including those made by recursive calls, do not alter the rows
            // being iterated.
            DataTable _NewDataTable = dv.ToTable();
            if (_NewDataTable != null && _NewDataTable.Rows.Count > 0)
            {
                foreach (DataRow row in _NewDataTable.Rows)
                {
                    string strPartMenuID = row["MENU_ID"].ToString();
                    string strPartMenuName = row["MENU_NAME"].ToString();
                    string strPartNavigateUrl = row["NAVIGATE_URL"].ToString();
                    string strNavigateType = row["NAVIGATE_TYPE"].ToString();
                    // The log text is a fixed prefix plus the untranslated menu name. It is passed
                    // to WriteLog when a leaf item is clicked.
                    string LOG_CONTENT = "页面访问:" + strPartMenuName;
                    // Same rewriting as in InitMenu, with one difference: the else branch has no
                    // empty check. An empty URL becomes "?USERID=" followed by the user id.
                    if (strPartNavigateUrl != "" && strPartNavigateUrl != null && !strPartNavigateUrl.Contains("http://") && !strPartNavigateUrl.Contains("https://"))
                    {
                        if (row["NAVIGATE_URL"].ToString().Length > 2)
                        {
                            strPartNavigateUrl = "../" + row["NAVIGATE_URL"].ToString().Substring(2);
                        }
                        if (strPartNavigateUrl.Contains("?"))
                        {
                            strPartNavigateUrl = strPartNavigateUrl + "&ID=" + strPartMenuID;
                        }
                        else
                        {
                            strPartNavigateUrl = strPartNavigateUrl + "?ID=" + strPartMenuID;
                        }
                    }
                    else
                    {
                        if (strPartNavigateUrl.Contains("?"))
                        {
                            strPartNavigateUrl = strPartNavigateUrl + "&USERID=" + DotNetUser.GetUser().UserID;
                        }
                        else
                        {
                            strPartNavigateUrl = strPartNavigateUrl + "?USERID=" + DotNetUser.GetUser().UserID;
                        }
                    }
                    // The filter is moved to this item's children only to test whether any exist.
                    // That test decides between a submenu item and a clickable leaf.
                    dv.RowFilter = "parent_id = '" + strPartMenuID + "'";
                    DataTable _NewDataTable1 = dv.ToTable();//可以根据这张表判断,如果有子项则为父级菜单,没有则为子菜单

                    if (_NewDataTable1 != null && _NewDataTable1.Rows.Count > 0)
                    {
                        // An item that has children gets a nested menu built recursively from the
                        // full table. It has no click handler, so it only opens its submenu.
                        Ext.Net.MenuItem menuitem = new Ext.Net.MenuItem()
                        {
                            Text = rep.TranslateWeb(culture.ToString().Split('-')[0].ToString(), "Menu", strPartMenuName),
                            ID = strPartMenuID,
                            IconUrl = "../Themes/Images/" + row["MENU_IMG"].ToString(),
                            Menu = { GetMenu(_DataTable, strPartMenuID) }
                        };
                        menu.Items.Add(menuitem);
                    }
                    else
                    {
                        // Format indexes 3, 4 and 5 feed openUrl with the translated name, the
                        // escaped URL and the navigate type. Indexes 0, 1, 2 and 6 feed the
                        // WriteLog direct method. The doubled braces yield the literal
                        // #{DirectMethods} token that Ext.Net resolves on the client.
                        Ext.Net.MenuItem menuitem = new Ext.Net.MenuItem()
                        {
                            Text = rep.TranslateWeb(culture.ToString().Split('-')[0].ToString(), "Menu", strPartMenuName),
                            ID = strPartMenuID,
                            IconUrl = "../Themes/Images/" + row["MENU_IMG"].ToString(),
                            Handler = string.Format("openUrl('{3}','{4}','{5}',0,0);#{{DirectMethods}}.WriteLog('{0}','{1}','{2}','{6}');",
                                                     strPartMenuName,
                                                     strPartMenuID,
                                                     DotNetUser.GetUser().UserID,
                                                     rep.TranslateWeb(culture.ToString().Split('-')[0].ToString(), "Menu", strPartMenuName),
                                                     SelfUrlEncode(strPartNavigateUrl),
                                                     strNavigateType,
                                                     LOG_CONTENT)
                        };

                        menu.Items.Add(menuitem);
                    }
                }
            }
            // If the parent has no children, an empty menu is returned. The caller still attaches
            // it.
            return menu;
        }
        /// <summary>
        /// 创建左边菜单
        /// </summary>
        /// <param name="menuID">主菜单ID</param>
        /// <param name="menuName">主菜单名</param>
        [DirectMethod]
        public void BuildLeftMenu(string menuID, string menuName)
        {
            // Rebuilds the left panel for one top-level module. Its root node carries the module's
            // id and name, and its children come from CreateMenuTree.
            this.pnlLeft.ContentControls.Clear();
            bllMenu bllMenu = new bllMenu();
            // 所有菜单
            DataTable dt = bllMenu.GetAllEnabledMenuByUser(DotNetUser.GetUser().UserID);
            if (dt != null)
            {
                Ext.Net.Node tnRoot = new Ext.Net.Node()
                {
                    NodeID = menuID,
                    Text = menuName,
                    Expanded = true
                };
                this.menuTree.Root.Clear();
                this.menuTree.Root.Add(tnRoot);
                // Only nodes with an href are intercepted and passed to onTreeItemClick. Nodes
                // without a URL keep the tree's default click behaviour.
                this.menuTree.Listeners.ItemClick.Handler = "if (record.data.href) { e.stopEvent(); onTreeItemClick(record);}";
                CreateMenuTree(dt, tnRoot, menuID, 0);
                this.pnlLeft.Title = menuName;
                // UpdateContent pushes the rebuilt panel and its new title to the client in the
                // direct method's response.
                this.pnlLeft.UpdateContent();
            }
        }
        /// <summary>
        /// 刷新菜单
        /// </summary>
        [DirectMethod]
        public void RefreshMenu()
        {
            // Rebuilds the toolbar buttons from the current menu rows, then re-renders the toolbar
            // and the left panel on the client.
            InitMenu();
            this.groupToolbar.UpdateContent();
            this.pnlLeft.UpdateContent();
        }
        /// <summary>
        /// 刷新人员树
        /// </summary>
        [DirectMethod]
        public string RefreshUserTree()
        {
            bllUserManage bllUMng = new bllUserManage();
            // The nodes are returned as JSON for the client to load itself, rather than
            // re-rendering tpUser on the server.
            NodeCollection node = bllUMng.InitUserTreeByUser(null, DotNetUser.GetUser().UserID);

            return node.ToJson();
        }
        /// <summary>
        /// 创建左边菜单节点
        /// </summary>
        /// <param name="dtNode">数据集</param>
        /// <param name="tnRoot">父节点</param>
        /// <param name="strRootValue">父节点ID</param>
        /// <param name="intDepth">深度</param>
        private void CreateMenuTree(DataTable dtNode, Ext.Net.Node tnRoot, string strRootValue, int intDepth)
        {
            // Each call makes its own DataView over the table. Filtering here does not change the
            // caller's view.
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            intDepth = intDepth + 1;
            if (dv.Count > 0)
            {
                foreach (DataRowView row in dv)
                {
                    Ext.Net.Node treenode = new Ext.Net.Node();
                    string strMenuID = row["MENU_ID"].ToString();
                    string strMenuName = row["MENU_NAME"].ToString();

                    treenode.Text = strMenuName;
                    treenode.IconFile = "../Themes/Images/" + row["MENU_IMG"].ToString();
                    treenode.IconCls = "iconcls";

                    treenode.NodeID = strMenuID;
                    // Href is set only for rows with a non-empty URL. The URL is taken as stored,
                    // without the rewriting applied to toolbar menus. The tree's ItemClick handler
                    // checks this value.
                    if (!row["NAVIGATE_URL"].ToString().Equals(""))
                    {
                        treenode.Href = row["NAVIGATE_URL"].ToString();
                    }
                    tnRoot.Children.Add(treenode);

                    dv.RowFilter = "PARENT_ID = '" + strMenuID + "'";

                    if (dv.Count == 0)
                    {
                        //叶子终节点
                        treenode.Leaf = true;
                    }
                    else
                    {
                        treenode.Expanded = true;
                        CreateMenuTree(dtNode, treenode, row["MENU_ID"].ToString(), intDepth);
                    }
                }
            }
        }


        /// <summary>
        /// 退出
        /// </summary>
        [DirectMethod]
        public void btnLogout_Click()
        {
            try
            {
                string id = DotNetUser.GetUser().UserID;
                // The cookie named after the user id is given a past expiry, so the browser
                // discards it when the response is added.
                HttpCookie cookie = HttpContext.Current.Response.Cookies[id];
                cookie.Value = null;
                cookie.Expires = DateTime.Now.AddDays(-1);
                //写入到客户端  
                HttpContext.Current.Response.Cookies.Add(cookie);
                // After the client cookie is expired, the forms ticket is removed, the session is
                // emptied and a logout is logged. Only then does the response redirect to
                // Login.aspx.
                FormsAuthentication.SignOut();
                Session.Clear();
                DotNetLog.WriteLog("WELVALIA", "Login.aspx", LogType.UserLogOut, "用户注销");
                Response.Redirect("Login.aspx", true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 储存修改后的密码
        /// </summary>
        protected void btnSavePassword_DirectClick(object sender, DirectEventArgs e)
        {
            ALSAREL.Core.Bussiness.bllUserManage bllUserMng = new ALSAREL.Core.Bussiness.bllUserManage();
            string strAccount = DotNetUser.GetUser().UserID;
            // Both values are read straight from the request and converted with ToString. The
            // request must carry OLD_PASSWORD and NEW_PASSWORD, or this method throws.
            string strOldPassword = this.Context.Request["OLD_PASSWORD"].ToString();
            string strNewPassword = this.Context.Request["NEW_PASSWORD"].ToString();

            // The "admin" account is case-insensitive and has no table row. Its password is the
            // 32-character MD5 stored in the AdminPassword app setting, and a new hash is written
            // to Config.xml through SaveKeyValue.
            if (strAccount.ToLower() == "admin")
            {
                if (ConfigHelper.GetAppSettings("AdminPassword") == Md5Helper.MD5(strOldPassword, 32))
                {
                    SaveKeyValue("AdminPassword", Md5Helper.MD5(strNewPassword, 32));
                    // On success for admin, the status bar is hidden and a message is shown, but
                    // the password window stays open. For ordinary users, the window is hidden
                    // instead.
                    this.PasswordStatusBar.Hidden = true;
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");

                }
                else
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new Ext.Net.StatusBarStatusConfig()
                    {
                        Text = "原密码不正确！",
                        IconCls = " ",
                        Clear2 = true
                    });
                }
            }
            else
            {
                // Ordinary users are looked up by id. The stored USER_PWD, trimmed, must equal the
                // 32-character MD5 of the old password before the new hash is written.
                DataTable dt = bllUserMng.GetUserByUID(strAccount);
                if (dt == null || dt.Rows.Count == 0)
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new Ext.Net.StatusBarStatusConfig()
                    {
                        Text = "用户名不存在！",
                        IconCls = " ",
                        Clear2 = true
                    });
                }
                else if (dt.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(strOldPassword, 32))
                {
                    if (bllUserMng.UpdateUserPassword(strAccount, Md5Helper.MD5(strNewPassword, 32)))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                        this.winPassword.Hidden = true;
                    }
                    else
                    {
                        this.PasswordStatusBar.Hidden = false;
                        this.PasswordStatusBar.SetStatus(new Ext.Net.StatusBarStatusConfig()
                        {
                            Text = "修改密码失败！",
                            IconCls = " ",
                            Clear2 = true
                        });
                    }
                }
                else
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new Ext.Net.StatusBarStatusConfig()
                    {
                        Text = "原密码不正确！",
                        IconCls = " ",
                        Clear2 = true
                    });
                }

            }


        }
        /// <summary>
        /// 储存修改后的密码到config
        /// </summary>
        public void SaveKeyValue(string key, string value)
        {
            XmlDocument doc = new XmlDocument();
            // With XmlResolver set to null, no external DTDs or entities are fetched while the
            // file loads.
            doc.XmlResolver = null;
            // The path is resolved relative to this page by Server.MapPath. The updated document
            // is saved back to the same file.
            string path = "..\\App_Code\\Config.xml";
            doc.Load(Server.MapPath(path));
            ConfigHelper.SetValue(doc, "appSettings/add", key, value);
            doc.Save(Server.MapPath(path));
        }
        [DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            // The user id comes from the server-side user, not from the client. The client only
            // supplies the notice id.
            string user_id = DotNetUser.GetUser().UserID;
            bllNotice bll = new bllNotice();
            bll.UpdateNoticeUser(noticeId, user_id);
        }

        /// <summary>
        /// 切换语言版本
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SetLanguage(string language)
        {
            // The language string is stored in session as given, without validation, and the
            // method always returns true.
            Session["Culture"] = language;
            return true;
        }

        /// <summary>
        /// Called from the handlers of leaf menu items. LOG_APP combines name and id, so a menu
        /// "Users" with id 1002 is logged as "Users(1002)" and LOG_PAGE as "1002".
        /// </summary>
        [DirectMethod]
        public void WriteLog(string MenuName, string MenuID, string UserID, string Content)
        {
            WELVALIA_LOG _WelvaliaLog = new WELVALIA_LOG();
            _WelvaliaLog.LOG_TYPE = (double)LogType.PageVisit;
            _WelvaliaLog.LOG_CONTENT = Content;

            _WelvaliaLog.LOG_APP = MenuName + "(" + MenuID + ")";

            _WelvaliaLog.LOG_PAGE = MenuID;
            _WelvaliaLog.LOG_USERID = UserID;
            bllLog.SaveLog(_WelvaliaLog);
        }


        /// <summary>
        /// Returns true for ASCII letters, digits and the listed punctuation. SelfUrlEncode copies
        /// these characters through unencoded.
        /// </summary>
        private bool IsNumOrLetter(char ch)
        {
            if (ch >= 'a' && ch <= 'z')
                return true;
            if (ch >= 'A' && ch <= 'Z')
                return true;
            if (ch >= '0' && ch <= '9')
                return true;
            char[] c = { '!', '@', '$', '&', '*', '(', ')', '=', ':', '/', ';', '?', '+' };
            foreach (char cc in c)
            {
                if (ch == cc)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// URLEncode编码不会把空格转换为%20，根据反网站规则运行会出错
        /// 因此使用自定义编码，把空格变为%20；其他编码还使用URLEncode编码方式
        /// </summary>
        /// <returns></returns>
        private string SelfUrlEncode(string strFrom)
        {
            // Builds the result one character at a time. A space becomes "%20" instead of the "+"
            // that HttpUtility.UrlEncode would produce. Listed characters stay as they are, and
            // everything else goes through UrlEncode. For example, "../a b.aspx?ID=7#x" becomes
            // "../a%20b.aspx?ID=7%23x", because UrlEncode leaves "." unchanged.
            char[] c = strFrom.ToCharArray();
            string strTo = "";
            foreach (char cc in c)
            {
                if (cc == ' ')
                {
                    strTo += "%20";
                }
                else
                {
                    if (IsNumOrLetter(cc))
                        strTo += cc.ToString();
                    else
                        strTo += System.Web.HttpUtility.UrlEncode(cc.ToString());
                }
            }
            return strTo;
        }
    }
}
