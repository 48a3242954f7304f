/*
 * Loads one user, chosen by the USER_ID query parameter, into an Ext.Net edit window, and saves
 * each tab back on its own. The tabs are basic fields, organization positions, roles, user groups
 * and appended properties. On the first, non-Ajax request Page_Load fills every tab: the three
 * check trees are built from the full hierarchies, then the user's current links are checked. Each
 * Save handler runs as a later request on a fresh page object, so it re-reads the user from the
 * query string and the database rather than from fields filled at load. Every successful save
 * writes a log entry through WriteLog.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using ALSAREL.Core.Bussiness.WELVALIA;
using System.Xml;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;
using ALSAREL.Core.Bussiness;
namespace ALSAREL.Site.SiteManagement.UserManagement
{
	public partial class UserEditWinForm : PageBase
    {
        /// <summary>
        /// Instance fields live for one request only, because ASP.NET builds a new page object per
        /// request, so these lists always start empty in each handler; the handlers clear them
        /// after a save but never read them back.
        /// </summary>
        List<string> getAllOrganizaOfUser = new List<string>();     
         List<string> getAllRolesOfUser = new List<string>();
         List<string> getAllGroupsOfUser = new List<string>();
        /// <summary>
        /// Set from the query string in Page_Load, which runs before any click handler, so the
        /// handlers can rely on it being filled.
        /// </summary>
        string UserID = "";
        bllUserManage _bllUserManage = new bllUserManage();
        bllPost _bllPost = new bllPost();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, Ajax ones included, so the click handlers see the same user;
            // without the USER_ID parameter the indexer gives null and ToString throws.
            UserID = Request.QueryString["USER_ID"].ToString();
            // The hidden field carries the user ID to the client; the role and appended-property
            // handlers read it back from here instead of from UserID.
            hdUserId.Text = UserID;
            // Controls are filled only on the first full load; on Ajax requests the client keeps
            // the window's values and tree check states, and refilling here would reset what the
            // user just edited.
            if(!X.IsAjaxRequest)
            {
                //加载window数据
                EditLoadWin(hdUserId.Text);
                //加载跟用户相关的组织机构
                EditLoadUserOrganiza(hdUserId.Text);
                //加载跟用户相关的角色
                EditLoadUserRole(hdUserId.Text);
                //加载跟用户相关的用户组
                EditLoadUserGroup(hdUserId.Text);
                //加载附加属性
                LoadAppendByUserID(hdUserId.Text);
            }
        }

        /// <summary>
        /// Fills the basic-info tab from the first row returned for the user, so it needs at least
        /// one row; an unknown ID fails at Rows[0].
        /// </summary>
        private void EditLoadWin(string UserID)
        {
            System.Data.DataTable dt = _bllUserManage.GetUserByUID(UserID);
            USER_NAME.Text = dt.Rows[0]["USER_NAME"].ToString();
            USER_NUM.Text = dt.Rows[0]["USER_NUM"].ToString();
            USER_REMARK.Text = dt.Rows[0]["USER_REMARK"].ToString();
            // A stored "1" shows as 男 and any other value as 女; EditUserInfo_Click later reverses
            // this by comparing the submitted text with 男.
            USER_SEX.Text = dt.Rows[0]["USER_SEX"].ToString() == "1" ? "男" : "女";
            
            //加载输入框,给系统自动业务赋值
            CREATE_DATE.Text = dt.Rows[0]["CREATE_DATE"].ToString();
            CREATE_USERID.Text = dt.Rows[0]["CREATE_USERID"].ToString();
            // The modify fields show the current time and current login user, not the stored
            // values, so the form previews what a save will record.
            MODIFY_DATE.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            MODIFY_USERID.Text = new LoginUserInfo().UserID;
            USER_ACCOUNT.Text = dt.Rows[0]["USER_ACCOUNT"].ToString();
            USER_REMARK.Text = dt.Rows[0]["USER_REMARK"].ToString();
            MOBILE.Text = dt.Rows[0]["MOBILE"].ToString();
            // The same mapping applies to the ENABLE and ismanager flags: "1" becomes 是 and
            // anything else becomes 否.
            ENABLE.Text = dt.Rows[0]["ENABLE"].ToString() == "1" ? "是" : "否";
            EMAIL.Text = dt.Rows[0]["EMAIL"].ToString();
            USERCARD.Text = dt.Rows[0]["USERCARD"].ToString();
            IsManager.Text = dt.Rows[0]["ismanager"].ToString() == "1" ? "是" : "否";
        }

        /// <summary>
        /// Checks the server-side Text of two required fields, then builds a full WELVALIA_USERINFO
        /// from the raw posted form values and saves it through Update_USERINFRO.
        /// </summary>
        protected void EditUserInfo_Click(object sender, EventArgs e)
        {
            if (USER_NUM.Text == "" || USER_ACCOUNT.Text == "")
            {
                X.Msg.Alert("提示", "职工号或登录帐号为空").Show();
            }
            else
            {
                #region 获得输入页面值
                string sex = "男";
                int sex_int = 0;
                string eble = "是";
                string ismanager = "是";

                ALSAREL.Core.Model.WELVALIA_USERINFO model = new ALSAREL.Core.Model.WELVALIA_USERINFO();

                // Values come from Request.Form keyed by control ID, so each field's posted name
                // must match its ID; a missing key makes ToString throw.
                model.USER_NUM = Request.Form["USER_NUM"].ToString();
                // The account is stored upper-cased; for example "admin" is saved as "ADMIN".
                model.USER_ACCOUNT = Request.Form["USER_ACCOUNT"].ToString().ToUpper();
                model.USER_NAME = Request.Form["USER_NAME"].ToString();
                // The combo text is turned back into a flag: posted 男 gives 1 and anything else
                // gives 0. sex_int is only a scratch variable, reused by the next two lines for
                // ENABLE and ismanager, which compare against 是.
                model.USER_SEX = Convert.ToDecimal(sex_int = sex == Request.Form["USER_SEX"].ToString() ? 1 : 0);
                model.MOBILE = Request.Form["MOBILE"].ToString();
                model.EMAIL = Request.Form["EMAIL"].ToString();
                model.usercard = Request.Form["USERCARD"].ToString();
                model.ENABLE = Convert.ToDecimal(sex_int = eble == Request.Form["ENABLE"].ToString() ? 1 : 0);
                model.ismanager = Convert.ToInt32(sex_int = ismanager == Request.Form["IsManager"].ToString() ? 1 : 0);
                // Language and theme are always written as null on this save path.
                model.USER_LANGUAGE = null;
                model.THEME =null;
                // The creator fields are re-read from the database, not taken from the form, so a
                // save keeps the original creator and creation time whatever the read-only text
                // boxes post.
                System.Data.DataTable current = _bllUserManage.GetUserByUID(UserID);
                model.CREATE_USERID = current.Rows[0]["CREATE_USERID"].ToString();
                // The stored date is round-tripped through a string, so the parse follows the
                // server's current culture.
                model.CREATE_DATE = Convert.ToDateTime(current.Rows[0]["CREATE_DATE"].ToString());
                model.MODIFY_USERID = new LoginUserInfo().UserID;
                model.MODIFY_DATE = DateTime.Now;
                model.USER_REMARK = Request.Form["USER_REMARK"].ToString();
                #endregion
                #region 更新数据
                if (_bllUserManage.Update_USERINFRO(UserID, model))
                {
                    string sLOGAPP = "WELVALIA", sLOGMENU = "用户管理";
                    int sLOGMODE = 102;//1增加2修改3删除4导出
                    string sLOGDESC = "修改数据:" + UserID;
                    WriteLog(sLOGAPP, sLOGMENU, sLOGMODE, sLOGDESC);
                    // Both branches reload the window from the database, so after a failure the
                    // form shows the stored values again, not the rejected input.
                    EditLoadWin(UserID);
                    X.Msg.Alert("信息提示", "修改成功！").Show();
                }
                else
                {
                    EditLoadWin(UserID);
                    X.Msg.Alert("信息提示", "修改失败！").Show();
                }
                #endregion
            }
        }
        /// <summary>
        /// 加载组织机构
        /// </summary>
        /// <param name="UserID">用户ID</param>
        private void EditLoadUserOrganiza(string UserID)
        {
            // The tree must be fully built before the loop below, because GetNodeById can only
            // find nodes that already exist in the root.
            LoadOrganizaTree(EditOrganizaTree.Root);
            System.Data.DataTable dt = _bllPost.GetUserPosition(UserID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows.Count != 0)
                {
                    // Every POSITION_ID linked to the user must appear as a node ID in the
                    // organization tree built above.
                    EditOrganizaTree.GetNodeById(dt.Rows[i]["POSITION_ID"].ToString()).SetChecked(true);
                    getAllOrganizaOfUser.Add(dt.Rows[i]["POSITION_ID"].ToString());
                }
            }
        }
        /// <summary>
        ///组织机构树
        /// </summary>
        /// <returns></returns>
        private NodeCollection LoadOrganizaTree(NodeCollection nodes)
        {
            // A new business object is created on each call; the tree is rebuilt from the database
            // every time.
            ALSAREL.Core.Bussiness.bllOrganizaManage bll = new ALSAREL.Core.Bussiness.bllOrganizaManage();
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }

            Node root = new Node();
            // The root's ID "100000" is also the PARENT_ID value that CreateTree filters on, so
            // only rows whose PARENT_ID equals it become top-level nodes.
            root.NodeID = "100000";
            root.Text = "部门";
            root.Icon = Icon.House;
            root.Expanded = true;
            root.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", "部门", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Raw));           
            root.CustomAttributes.Add(new ConfigItem("TYPE", "0", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Raw));

            nodes.Add(root);

           // One query returns all organizations and positions; CreateTree then filters this
           // in-memory table once per node instead of querying again.
           System.Data.DataTable dt = bll.GetOranizationPositonTree();
           CreateTree(dt, root, "100000", 0);

            return nodes;
        }
        /// <summary>
        /// 创建组织机构树子节点
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(System.Data.DataTable dt, Node tnRoot, string strRootValue, int intDepth)
        {

            System.Data.DataRow[] drc = dt.Select("PARENT_ID='" + strRootValue + "'");
            intDepth++;
            foreach (System.Data.DataRow row in drc)
            {
                Node tnChild = new Node();
                string strID = row["ORGANIZATION_ID"].ToString();
                string strText = row["ORGANIZATION_NAME"].ToString();
                tnChild.Text = strText;
                tnChild.NodeID = strID;

                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", row["ORGANIZATION_ID"].ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("PARENT_ID", row["PARENT_ID"].ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", row["ORGANIZATION_CODE"].ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", row["ORGANIZATION_NAME"].ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", row["ORGANIZATION_REMARK"].ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("SEQ", row["SEQ"].ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("TYPE", row["TYPE"].ToString(), ParameterMode.Raw));             
                tnChild.CustomAttributes.Add(new ConfigItem("ENABLE", row["ENABLE"].ToString(), ParameterMode.Raw));

                tnRoot.Children.Add(tnChild);

                // A second filter counts the child's own children to decide whether it is a leaf.
                System.Data.DataRow[] dr = dt.Select("PARENT_ID='" + row["ORGANIZATION_ID"].ToString() + "'");
                if (dr.Length == 0)
                {
                    // A childless row becomes a checkable leaf only when TYPE is "1"; setting
                    // Checked to false adds a checkbox. Example: a department row with no children
                    // and TYPE "0" stays an expanded folder without a checkbox, and its recursive
                    // call finds no rows.
                    if (row["TYPE"].ToString() == "1")
                    {
                        tnChild.Leaf = true;
                        tnChild.Checked = false;
                    }
                    else
                    {
                        tnChild.Expanded = true;
                        CreateTree(dt, tnChild, row["ORGANIZATION_ID"].ToString(), intDepth);
                    }
                }
                else
                {
                    tnChild.Expanded = true;
                    CreateTree(dt, tnChild, row["ORGANIZATION_ID"].ToString(), intDepth);
                }
            }
        }
        /// <summary>
        /// 保存组织机构修改信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveEditOrganiza_Click(object sender, EventArgs e)
        {
            // CheckedNodes is null when nothing is checked, which this handler treats as removing
            // every position.
            List<SubmittedNode> nodes = EditOrganizaTree.CheckedNodes;
            List<ALSAREL.Core.Model.WELVALIA_USER_POSITION> li = new List<ALSAREL.Core.Model.WELVALIA_USER_POSITION>();
            // When the delete fails, nothing else happens and no message is shown.
            if (_bllPost.delUserPosition(UserID))
            {
                if (nodes == null)
                {
                    getAllOrganizaOfUser.Clear();
                    X.MessageBox.Alert("信息提示", "修改成功！").Show();
                }
                else
                {
                    foreach (SubmittedNode n in nodes)
                    {
                        ALSAREL.Core.Model.WELVALIA_USER_POSITION pm = new ALSAREL.Core.Model.WELVALIA_USER_POSITION();
                        // Each new link gets a fresh GUID key, and every link is saved with
                        // DEFAULT_FLAG 0, so no position is marked as the default.
                        pm.P_ID = CommonHelper.GetGuid;
                        pm.POSITION_ID = n.NodeID;
                        pm.USER_ID = UserID;
                        pm.DEFAULT_FLAG = 0;
                        li.Add(pm);
                    }
                    if (_bllPost.AddUserPosition(li))
                    {
                        getAllOrganizaOfUser.Clear();
                        string sLOGAPP = "WELVALIA", sLOGMENU = "用户岗位";
                        int sLOGMODE = 102;//1增加2修改3删除4导出
                        string sLOGDESC = "修改数据:" + UserID;
                        WriteLog(sLOGAPP, sLOGMENU, sLOGMODE, sLOGDESC);
                        X.MessageBox.Alert("信息提示", "修改成功！").Show();
                    }
                    else
                    {
                        getAllOrganizaOfUser.Clear();
                        X.MessageBox.Alert("信息提示", "修改失败！").Show();
                    }
                }
            }
            else
            {
                getAllOrganizaOfUser.Clear();
            }
        }
        /// <summary>
        /// 加载角色树
        /// </summary>
        /// <param name="UserID"></param>
        private void EditLoadUserRole(string UserID)
        {
            // Same order as the organization tab: build the role tree, then check the nodes for
            // the user's roles, which must exist as node IDs.
            LoadRoleTree(EditRoleTree.Root);
            System.Data.DataTable dt = _bllUserManage.getUserRoleByUserID(UserID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows.Count != 0)
                {
                    EditRoleTree.GetNodeById(dt.Rows[i]["ROLE_ID"].ToString()).SetChecked(true);

                }
            }
        }
        /// <summary>
        /// 加载角色树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void LoadRoleTree(NodeCollection nodeCollection)
        {
            ALSAREL.Core.Bussiness.bllRole roleManage = new ALSAREL.Core.Bussiness.bllRole();
            // InitRoleTree fills EditRoleTree.Root directly, whatever collection is passed to this
            // method.
            roleManage.InitRoleTree(EditRoleTree.Root, false);
        }
        /// <summary>
        /// 保存角色修改信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveEditRole_Click(object sender, EventArgs e)
        {
            ALSAREL.Core.Bussiness.bllUserRole _bllUserRole = new ALSAREL.Core.Bussiness.bllUserRole();
            List<SubmittedNode> nodes = EditRoleTree.CheckedNodes;
            List<string> getCheckedInRole = new List<string>();
            if (nodes == null)
            {
                if (_bllUserRole.deleteRoleChange(hdUserId.Text))
                {
                    getAllRolesOfUser.Clear();
                    X.MessageBox.Alert("信息提示", "修改成功！").Show();
                }
                else
                {
                    getAllRolesOfUser.Clear();
                    X.MessageBox.Alert("信息提示", "修改失败！").Show();
                }
            }
            else
            {
                if (_bllUserRole.deleteRoleChange(hdUserId.Text))
                {
                    foreach (SubmittedNode n in nodes)
                    {
                        getCheckedInRole.Add(n.NodeID);
                    }
                    if (_bllUserRole.updateUserRole(hdUserId.Text, getCheckedInRole))
                    {
                        getAllRolesOfUser.Clear();
                        string sLOGAPP = "WELVALIA", sLOGMENU = "用户角色";
                        int sLOGMODE = 102;//1增加2修改3删除4导出
                        string sLOGDESC = "修改数据:" + UserID;
                        WriteLog(sLOGAPP, sLOGMENU, sLOGMODE, sLOGDESC);
                        X.MessageBox.Alert("信息提示", "修改成功！").Show();
                    }
                    else
                    {
                        getAllRolesOfUser.Clear();
                        X.MessageBox.Alert("信息提示", "修改失败！").Show();
                    }
                }
                else
                {
                    getAllRolesOfUser.Clear();
                    // Only this failure path reloads the role tree in the response.
                    EditLoadUserRole(hdUserId.Text);
                    X.MessageBox.Alert("信息提示", "修改失败！").Show();
                }
            }
        }
        /// <summary>
        /// 加载用户组树
        /// </summary>
        /// <param name="UserID"></param>
        private void EditLoadUserGroup(string UserID)
        {
            LoadGroupTree(EditGroupTree.Root);
            System.Data.DataTable dt = _bllUserManage.getUserGroupByUserID(UserID);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows.Count != 0)
                {
                    EditGroupTree.GetNodeById(dt.Rows[i]["USERGROUP_ID"].ToString()).SetChecked(true);

                }
            }
        }
        /// <summary>
        /// 用户组树
        /// </summary>
        /// <returns></returns>
        private NodeCollection LoadGroupTree(NodeCollection nodes)
        {
            ALSAREL.Core.Bussiness.bllGroupManage bll = new ALSAREL.Core.Bussiness.bllGroupManage();
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }

            Node root = new Node();
            root.NodeID = "100000";
            root.Text = "系统用户组";
            root.Icon = Icon.House;
            root.Expanded = true;
            root.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", "100000", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", "系统用户组", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Raw));
            root.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Raw));

            nodes.Add(root);

            // Unlike the organization tree, groups come as a model list, and the matching
            // CreateTree overload is picked by this list type.
            List<ALSAREL.Core.Model.WELVALIA_USERGROUP> li = bll.GetList();
            CreateTree(li, root, "100000", 0);

            return nodes;
        }
        /// <summary>
        /// 创建用户组树子节点
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<ALSAREL.Core.Model.WELVALIA_USERGROUP> li, Node tnRoot, string strRootValue, int intDepth)
        {
            List<ALSAREL.Core.Model.WELVALIA_USERGROUP> Li_PARENT = li.FindAll
                   (
                        delegate(ALSAREL.Core.Model.WELVALIA_USERGROUP pm1) { return pm1.PARENT_ID == strRootValue; }
                   );
            intDepth++;
            foreach (ALSAREL.Core.Model.WELVALIA_USERGROUP pm in Li_PARENT)
            {
                Node tnChild = new Node();
                string strID = pm.USERGROUP_ID.ToString();
                string strText = pm.USERGROUP_NAME.ToString();
                tnChild.Text = strText;
                tnChild.NodeID = strID;

                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", pm.USERGROUP_ID.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", pm.USERGROUP_CODE, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", pm.USERGROUP_NAME, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", pm.USERGROUP_REMARK, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("ENABLE", pm.ENABLE.ToString(), ParameterMode.Raw));

                tnRoot.Children.Add(tnChild);

                List<ALSAREL.Core.Model.WELVALIA_USERGROUP> Li_PARENT2 = li.FindAll
                   (
                        delegate(ALSAREL.Core.Model.WELVALIA_USERGROUP pm2) { return pm2.PARENT_ID == pm.USERGROUP_ID; }
                   );
                // Here every childless group becomes a checkable leaf, with no TYPE test; groups
                // that have children are expanded folders without checkboxes.
                if (Li_PARENT2.Count == 0)
                {
                    tnChild.Leaf = true;
                    tnChild.Checked = false;
                }
                else
                {
                    tnChild.Expanded = true;
                    CreateTree(li, tnChild, pm.USERGROUP_ID, intDepth);
                }
            }
        }
        /// <summary>
        /// 保存用户组修改信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveEditGroup_Click(object sender, EventArgs e)
        {
            List<string> getCheckedInUserGroup = new List<string>();
            List<string> getAllUserGroupsOfUser = new List<string>();
            List<SubmittedNode> nodes = EditGroupTree.CheckedNodes;
            // This is the only place one of the list fields is filled before use; it holds the
            // groups linked to the user before this save.
            foreach (System.Data.DataRow row in _bllUserManage.getUserGroupByUserID(UserID).Rows) getAllGroupsOfUser.Add(row["USERGROUP_ID"].ToString());
            if (nodes == null)
            {
                // With nothing checked, null is passed as the checked list instead of an empty
                // one.
                getCheckedInUserGroup = null;
                // Both branches pass the same list object as the field, not a copy, so the Clear
                // calls below also empty it.
                getAllUserGroupsOfUser = getAllGroupsOfUser;
            }
            else
            {
                foreach (SubmittedNode n in nodes)
                {
                    getCheckedInUserGroup.Add(n.NodeID);
                }
                getAllUserGroupsOfUser = getAllGroupsOfUser;
            }
            ALSAREL.Core.Bussiness.bllUserGroup bu = new ALSAREL.Core.Bussiness.bllUserGroup();
            if (bu.updateUserGroup(UserID, getCheckedInUserGroup, getAllUserGroupsOfUser))
            {
                getAllGroupsOfUser.Clear();
                string sLOGAPP = "WELVALIA", sLOGMENU = "用户与用户组";
                int sLOGMODE = 102;//1增加2修改3删除4导出
                string sLOGDESC = "修改数据:" + UserID;
                WriteLog(sLOGAPP, sLOGMENU, sLOGMODE, sLOGDESC);
                X.MessageBox.Alert("信息提示", "修改成功！").Show();
            }
            else
            {
                getAllGroupsOfUser.Clear();
                X.MessageBox.Alert("信息提示", "修改失败！").Show();
            }
        }
        /// <summary>
        /// 加载附加属性
        /// </summary>
        public void LoadAppendByUserID(string UserID)
        {
            UserAppend.GetAppendProperty(UserID);
        }
        /// <summary>
        /// 保存修改的附加属性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveAppend_Click(object sender, EventArgs e)
        {
            UserAppend.SaveAppendProperty(hdUserId.Text);
            string sLOGAPP = "WELVALIA", sLOGMENU = "用户附加属性";
            int sLOGMODE = 102;//1增加2修改3删除4导出
            string sLOGDESC = "修改数据:" + hdUserId.Text;
            WriteLog(sLOGAPP, sLOGMENU, sLOGMODE, sLOGDESC);
        }
        /// <summary>
        /// 获取语言
        /// </summary>
        /// <returns></returns>
        private List<Language> getXmlLanguage()
        {
            XmlDocument x = new XmlDocument();
            x.Load(HttpContext.Current.Server.MapPath("..\\..\\Language.xml"));
            List<Language> list = new List<Language>();
            XmlElement rootE = x.DocumentElement;
            XmlNodeList nList = rootE.GetElementsByTagName("country");
            foreach (XmlNode n in nList)
            {

                // Enumerating an XmlNode walks its direct child nodes, comment nodes included, and
                // each one is expected to hold the id and name elements.
                foreach (XmlNode subn in n)
                {
                    string id = subn.SelectSingleNode("id").InnerText;
                    string name = subn.SelectSingleNode("name").InnerText;
                    list.Add(new Language(id, name));
                }
            }
            return list;
        }
        /// <summary>
        /// 获取皮肤
        /// </summary>
        /// <returns></returns>
        private List<Theme> getXmlTheme()
        {
            XmlDocument x = new XmlDocument();
            x.Load(HttpContext.Current.Server.MapPath("..\\..\\Theme.xml"));
            List<Theme> list = new List<Theme>();
            XmlElement rootE = x.DocumentElement;
            XmlNodeList nList = rootE.GetElementsByTagName("ThemeList");
            foreach (XmlNode n in nList)
            {

                foreach (XmlNode subn in n)
                {
                    string id = subn.SelectSingleNode("id").InnerText;
                    string name = subn.SelectSingleNode("text").InnerText;
                    list.Add(new Theme(id, name));
                }
            }
            return list;
        }
    }
}
