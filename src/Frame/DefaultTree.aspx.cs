using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using PeltaroWf.Engine;
using PeltaroWf.Engine.Business;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Helper;
using PeltaroWf.Helper.Entity;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace ALSAREL.Site.Frame
{
    public partial class DefaultTree : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {

            this.hdnUserId.Text = new LoginUserInfo().UserID;
            this.hdnUserAccount.Text = new LoginUserInfo().UserAccount;
            this.hdnUserName.Text = new LoginUserInfo().UserName;

            if (!X.IsAjaxRequest)
            {
                this.RefleshUserTasks();
                this.InitTreeMenu();
                this.InitUserTree();
                this.MainResourceMgr.RegisterIcon(Icon.Award);
            }


        }
        [DirectMethod]
        public void RefleshUserTasks()
        {
            int recordNumber = 0;
            List<TaskViewEntity> list_taskviewentity = GetUserAndTaskMethod.GetTaskMethod.GetvwWfActivityInstanceTasksByPage(TasksType.Pending, 0, 0, out recordNumber);
            this.ttiUserOnline.Text = new LoginUserInfo().UserName;
            this.ttiUserOnlineTask.Text = "(今日还有<span style='font-weight:bold;color:red;'>" + list_taskviewentity.Where(x => x.TACreatedDateTime.ToString("yyyyMMdd") == DateTime.Now.ToString("yyyyMMdd")).Count().ToString() + "/" + list_taskviewentity.Count.ToString() + "</span>个待办事项)";
        }
        private void InitTreeMenu()
        {
            bllMenu bll = new bllMenu();
            DataTable dtTreeData;
            dtTreeData = bll.GetAllEnabledMenuByUser(this.User.Identity.Name);
            TreePanel NavigationPanel = new TreePanel();
            NavigationPanel.AutoScroll = true;
            NavigationPanel.Header = false;

            Node tnRoot = new Node();
            tnRoot.NodeID = "root";
            NavigationPanel.Root.Add(tnRoot);
            NavigationPanel.RootVisible = false;
            CreateMenuTree(dtTreeData, tnRoot, "100000", 0);

            NavigationPanel.Listeners.ItemClick.Handler = "if (record.data.href) { e.stopEvent(); onTreeItemClick(record);}";


            this.pnlLeft.Items.Add(NavigationPanel);
        }
        private void CreateMenuTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            intDepth++;
            if (dv.Count > 0)
            {
                foreach (DataRowView drv in dv)
                {
                    Node node = new Node();

                    string strNodeValue = drv["MENU_ID"].ToString();
                    string strNodeText = drv["MENU_NAME"].ToString();
                    node.Text = strNodeText;
                    node.NodeID = strNodeValue;

                    node.IconFile = "../Themes/Images/" + drv["MENU_IMG"].ToString();
                    node.IconCls = "iconcls";
                    if (!drv["NAVIGATE_URL"].ToString().Equals(""))
                    {
                        node.Href = drv["NAVIGATE_URL"].ToString();
                    }
                    tnRoot.Children.Add(node);

                    dv.RowFilter = "PARENT_ID = '" + strNodeValue + "'";
                    if (dv.Count == 0)
                    {
                        node.Leaf = true;
                    }
                    else
                    {
                        node.Expanded = true;
                        CreateMenuTree(dtNode, node, drv["MENU_ID"].ToString(), intDepth);
                    }
                }
            }
        }
        public void SaveKeyValue(string key, string value)
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            string xPathstr = "..\\App_Code\\Config.xml";

            xDoc.Load(Server.MapPath(xPathstr));

            ConfigHelper.SetValue(xDoc, "appSettings/add", key, value);

            xDoc.Save(Server.MapPath(xPathstr));


        }

        protected void btnSavePassword_DirectClick(object sender, DirectEventArgs e)
        {
            bllUserManage bll = new bllUserManage();
            string strUser = new LoginUserInfo().UserID;
            string strOldPassword = this.Context.Request["OLD_PASSWORD"].ToString();
            string strNewPassword = this.Context.Request["NEW_PASSWORD"].ToString();
            if (strUser.ToLower() == "admin")
            {
                if (ConfigHelper.GetAppSettings("AdminPassword") == Md5Helper.MD5(strOldPassword, 32))
                {
                    SaveKeyValue("AdminPassword", Md5Helper.MD5(strNewPassword, 32));
                    this.PasswordStatusBar.Hidden = true;
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                }
                else
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                }
            }
            else
            {
                //查找用户
                DataTable dtUser = bll.GetUserByUID(strUser);
                if (dtUser == null || dtUser.Rows.Count <= 0)
                {
                    this.PasswordStatusBar.Hidden = false;
                    this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "用户名不存在！", IconCls = " ", Clear2 = true });
                }
                else
                {
                    if (dtUser.Rows[0]["USER_PWD"].ToString().Trim() == Md5Helper.MD5(strOldPassword, 32))
                    {
                        if (bll.UpdateUserPassword(strUser, Md5Helper.MD5(strNewPassword, 32)))
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='red'>密码修改成功！</font>");
                            this.winPassword.Hidden = true;
                        }
                        else
                        {
                            this.PasswordStatusBar.Hidden = false;
                            this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "修改密码失败！", IconCls = " ", Clear2 = true });
                        }

                    }
                    else
                    {
                        this.PasswordStatusBar.Hidden = false;
                        this.PasswordStatusBar.SetStatus(new StatusBarStatusConfig() { Text = "原密码不正确！", IconCls = " ", Clear2 = true });
                    }

                }
            }

        }

        #region 登出处理
        [DirectMethod]
        public void btnLogout_Click()
        {
            try
            {
                //删除Cookie记录
                string userName = new LoginUserInfo().UserID;
                HttpCookie myCookie = System.Web.HttpContext.Current.Response.Cookies[userName];
                myCookie.Value = null;
                myCookie.Expires = DateTime.Now.AddDays(-1);
                System.Web.HttpContext.Current.Response.Cookies.Add(myCookie);

                //注销Forms验证票据
                System.Web.Security.FormsAuthentication.SignOut();

                //删除Session记录
                Session.Clear();
                //写日志
                WriteLog("WELVALIA", "Login.aspx", 202, "用户注销");

                Response.Redirect("Login.aspx");
            }
            catch { }
        }
        #endregion

        #region 刷新菜单
        [DirectMethod]
        public void RefreshMenu()
        {
            this.pnlLeft.Items.Clear();
            this.InitTreeMenu();
            this.pnlLeft.Render();
        }
        #endregion

        #region 刷新用户树
        [DirectMethod]
        public void RefreshUserTree()
        {
            this.InitUserTree();
        }
        #endregion

        #region 加载用户树
        private void InitUserTree()
        {
            this.tpUser.Items.Clear();

            bllUserManage bll = new bllUserManage();
            DataTable dtTreeData = bll.GetAllUser(new LoginUserInfo().UserID);
            if (dtTreeData != null)
            {
                Node tnRoot = new Node();
                tnRoot.NodeID = "100000";
                tnRoot.Text = "总公司";
                tnRoot.Expanded = true;
                this.tpUser.Root.Add(tnRoot);
                //在线用户双击事件
                this.tpUser.Listeners.ItemDblClick.Handler = "e.stopEvent();UserDblClick(record);";
                CreateUserTree(dtTreeData, tnRoot, "100000", 0);
                this.panelUser.UpdateContent();
            }
        }
        private void CreateUserTree(DataTable dtNode, Node tnRoot, string strRootValue, int intDepth)
        {
            DataView dv = new DataView(dtNode);
            dv.RowFilter = "PARENT_ID= '" + strRootValue + "'";
            dv.Sort = "STATE DESC";
            intDepth++;
            if (dv.Count > 0)
            {
                foreach (DataRowView drv in dv)
                {
                    Node node = new Node();

                    string strNodeValue = drv["USER_ID"].ToString();
                    string strNodeText = drv["USER_NAME"].ToString();
                    node.Text = strNodeText;
                    node.NodeID = strNodeValue;

                    tnRoot.Children.Add(node);

                    dv.RowFilter = "PARENT_ID = '" + strNodeValue + "'";
                    node.CustomAttributes.Add(new ConfigItem("STATE", drv["STATE"].ToString(), ParameterMode.Value));
                    node.CustomAttributes.Add(new ConfigItem("TYP", drv["TYP"].ToString(), ParameterMode.Value));
                    if (drv["TYP"].ToString() == "USER")
                    {
                        if (drv["STATE"].ToString() == "1")
                        {
                            node.Icon = Icon.User;
                            node.Qtitle = "在线";
                            node.Qtip = "聊天";
                        }
                        else if (drv["STATE"].ToString() == "0")
                        {
                            node.Icon = Icon.UserAstronaut;
                            node.Qtitle = "离线";
                            node.Qtip = "可留言";
                        }
                    }
                    else
                    {
                        node.Icon = Icon.Building;
                    }
                    if (dv.Count == 0)
                    {
                        node.Leaf = true;
                    }
                    else
                    {
                        node.Expanded = true;
                        CreateUserTree(dtNode, node, drv["USER_ID"].ToString(), intDepth);
                    }
                }
            }
        }
        #endregion
    }
}
