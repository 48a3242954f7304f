/*
 * Tabbed page for creating a user and attaching departments, a role, a user group and extra
 * properties to that user. Page_Load has no AJAX check, so it resets the info fields and rebuilds
 * all three trees on every request, including direct events. SaveBasic_Click inserts the user and
 * stores the new id in hdUserId. Every later tab handler finds its target user through
 * getSelectUser, which prefers hdUserId and falls back to the userID query string. As a result,
 * the basic tab must be saved first unless the page was opened with a userID.
 */
using PELTARO.Component.Logging;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace ALSAREL.Site.SiteManagement.UserManagement
{
    public partial class UserTabstripMenu : PageBase
    {
        /// <summary>
        /// One business object is shared by the user, role and group saves and by the user-number
        /// lookup.
        /// </summary>
        bllUserManage _bllUserManage = new bllUserManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            //用户基本信息
            CreateUser.Text = new LoginUserInfo().UserID;
            ModifyUser.Text = new LoginUserInfo().UserID;
            CreateTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The modify time starts at a fixed value. SaveBasic_Click parses it back with
            // Convert.ToDateTime.
            ModifyTime.Text = "2000-01-01 00:00:00";
            this.ModifyTime.Visible = true;
            this.LoadOrganizaTree(TreeDepart.Root);
            this.LoadRoleTree(TreeRole.Root);
            LoadGroupTree(TreeGroupMain.Root);
        }
        /// <summary>
        /// 保存用户基本信息
        /// </summary>
        protected void SaveBasic_Click(object sender, DirectEventArgs e)
        {
            // The posted number is checked against every existing user number by exact string
            // match. This runs before the empty-field check below.
            if (GetAllUserNum().Contains(UserNum.Text))
            {
                X.MessageBox.Alert("提示", "用户编号已存在").Show();
                return;
            }
            else
            {
                if (UserNum.Text == "" || UserAccount.Text == "")
                {
                    X.MessageBox.Alert("提示", "职工号或登录帐号不能为空！").Show();
                    return;
                }
                // The posted combo values are compared to these literals: a match stores 1,
                // anything else 0. For example, a UserSex equal to strSex gives USER_SEX 1. intSex
                // is reused only as a scratch variable for all three flags.
                string strSex = "男";    //性别
                int intSex = 0;
                string strUserEnable = "是";   //启用
                string strIsmanager = "是";     //是否是其它系统管理员

                WELVALIA_USERINFO model = new WELVALIA_USERINFO();
                model.USER_ID = CommonHelper.GetGuid;
                // Every new user starts with the same fixed initial password, stored as its hash
                // from Md5Helper.
                model.USER_PWD = Md5Helper.MD5("123456", 32);
                // Values come from the raw posted form, not the control objects. A field missing
                // from the post makes Request.Form return null, and ToString then throws.
                model.USER_NUM = Request.Form["UserNum"].ToString();
                // The login account is stored upper-cased.
                model.USER_ACCOUNT = Request.Form["UserAccount"].ToString().ToUpper();
                model.USER_NAME = Request.Form["UserName"].ToString();
                model.USER_SEX = Convert.ToDecimal(intSex = strSex == Request.Form["UserSex"].ToString() ? 1 : 0);
                model.MOBILE = Request.Form["UserMobile"].ToString();
                model.EMAIL = Request.Form["UserEmail"].ToString();
                model.ENABLE = Convert.ToDecimal(intSex = strUserEnable == Request.Form["UserEnable"].ToString() ? 1 : 0);
                model.ismanager = Convert.ToInt32((intSex = strIsmanager == Request.Form["IsManager"].ToString() ? 1 : 0));
                model.USER_LANGUAGE = null;
                model.THEME = null;
                model.CREATE_USERID = new LoginUserInfo().UserID;
                model.CREATE_DATE = Convert.ToDateTime(Request.Form["CreateTime"].ToString());
                model.MODIFY_USERID = new LoginUserInfo().UserID;
                model.MODIFY_DATE = Convert.ToDateTime(Request.Form["ModifyTime"].ToString());
                model.USER_REMARK = Request.Form["UserRemark"].ToString();
                model.usercard = Request.Form["USERCARD"].ToString();
                // -100 signals a failed insert.
                long intResult = _bllUserManage.AddUserBasic(model);
                if (intResult != -100)
                {
                    WriteLog("WELVALIA", "用户管理", 101, "新增数据:" + model.USER_ID);
                    // Storing the new id here makes the department, role, group and property tabs
                    // attach to this user.
                    hdUserId.Text = model.USER_ID;
                    X.MessageBox.Alert("提示", "保存成功！").Show();
                }
                else
                {
                    X.MessageBox.Alert("提示", "保存失败！").Show();
                    return;
                }
            }
        }
        #region 用户部门
        /// <summary>
        /// 树形树形加载
        /// </summary>
        /// <param name="nodes">传入根结点</param>
        /// <returns>返回树形</returns>
        private NodeCollection LoadOrganizaTree(NodeCollection nodes)
        {
            // The root node carries the same custom attributes as real department rows, so the
            // client reads identical fields on every node. Child rows are attached under id
            // "100000".
            bllOrganizaManage bllOrga = new bllOrganizaManage();
            if (nodes == null)
                nodes = new NodeCollection();
            Node nodeRoot = new Node();
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "部门";
            nodeRoot.Icon = Icon.Application;
            nodeRoot.Expanded = true;
            nodeRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", "", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", "部门", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", "", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("TYPE", "0", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Value));
            nodes.Add(nodeRoot);
            DataTable dt = bllOrga.GetOranizationPositonTree();
            CreateTree(dt, nodeRoot, "100000", 0);
            return nodes;
        }
        /// <summary>
        /// 递归树添加节点
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        private void CreateTree(DataTable dt, Node tnRoot, string strRootValue, int intDepth)
        {
            // Children are found by matching PARENT_ID against the current node's id in the full
            // position table.
            DataRow[] rawChild = dt.Select("PARENT_ID='" + strRootValue + "'");
            // intDepth is only incremented and passed down; nothing else reads it.
            intDepth = intDepth + 1;
            foreach (DataRow dr in rawChild)
            {
                Node tn = new Node();
                string strValue = dr["ORGANIZATION_ID"].ToString();
                string strText = dr["ORGANIZATION_NAME"].ToString();
                tn.Text = strText;
                tn.NodeID = strValue;
                tn.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", dr["ORGANIZATION_ID"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PARENT_ID", dr["PARENT_ID"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", dr["ORGANIZATION_CODE"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", dr["ORGANIZATION_NAME"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", dr["ORGANIZATION_REMARK"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SEQ", dr["SEQ"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("TYPE", dr["TYPE"].ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ENABLE", dr["ENABLE"].ToString(), ParameterMode.Value));
                tnRoot.Children.Add(tn);
                DataRow[] rawGrandc = dt.Select("PARENT_ID='" + dr["ORGANIZATION_ID"].ToString() + "'");
                // A node becomes a checkable leaf only when it has no children and its TYPE is
                // "1". A childless row of another type still becomes an expanded branch and
                // recurses, finding nothing. For example, an empty TYPE "0" department shows as a
                // folder without a checkbox.
                if (rawGrandc.Length == 0 && dr["TYPE"].ToString() == "1")
                {
                    tn.Leaf = true;
                    tn.Checked = false;
                }
                else
                {
                    tn.Expanded = true;
                    CreateTree(dt, tn, dr["ORGANIZATION_ID"].ToString(), intDepth);
                }
            }
        }
        /// <summary>
        /// 保存第一步部门操作
        /// </summary>
        protected void DepartmentSave_Click(object sender, DirectEventArgs e)
        {
            bllPost bllop = new bllPost();
            string strText = "";
            string strValue = "";
            // Each checked node becomes one position link with a new id and DEFAULT_FLAG 0. The
            // node id is used as the position id. If nothing is checked, an empty list is still
            // passed to AddUserPosition.
            var lstRcords = this.TreeDepart.CheckedNodes;
            List<WELVALIA_USER_POSITION> lstm = new List<WELVALIA_USER_POSITION>();
            foreach (var modelrecord in lstRcords)
            {
                if (modelrecord.Checked == true)
                {
                    WELVALIA_USER_POSITION p = new WELVALIA_USER_POSITION();
                    strValue = modelrecord.NodeID;
                    strText = modelrecord.Text;
                    p.P_ID = CommonHelper.GetGuid;
                    p.POSITION_ID = strValue;
                    p.USER_ID = getSelectUser();
                    p.DEFAULT_FLAG = 0;
                    lstm.Add(p);
                }
            }
            // AddUserPosition reports success as a bool, unlike the -100 codes used by the role
            // and group saves.
            if (bllop.AddUserPosition(lstm))
            {
                WriteLog("WELVALIA", "用户部门", 101, "新增数据:" + getSelectUser());
                X.MessageBox.Alert("提示", "添加成功！").Show();
            }
            else
                X.MessageBox.Alert("提示", "添加失败！").Show();
        }
        #endregion

        #region 角色管理
        protected void btnRoleManage_Click(object sender, DirectEventArgs e)
        {
            string strText = "";
            string strValue = "";
            var lstReocrds = this.TreeRole.CheckedNodes;
            // Only the first checked node is used because of the break. With none checked, an
            // empty role id is sent to Add_USER_ROLE.
            foreach (var modelrecord in lstReocrds)
            {
                if (modelrecord.Checked == true)
                {
                    strValue = modelrecord.NodeID;
                    strText = modelrecord.Text;
                    break;
                }
            }
            if (_bllUserManage.Add_USER_ROLE(getSelectUser(), strValue) != -100)
            {
                WriteLog("WELVALIA", "用户角色", 101, "新增数据:" + getSelectUser());
                X.MessageBox.Alert("提示", "添加成功！").Show();
            }
            else
            {
                X.MessageBox.Alert("提示", "添加失败！").Show();
            }
        }
        /// <summary>
        /// 加载角色树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void LoadRoleTree(NodeCollection nodeCollection)
        {
            bllRole _bllRole = new bllRole();
            _bllRole.InitRoleTree(nodeCollection, false);
        }
        #endregion
        #region 用户组
        /// <summary>
        /// 保存用户与用户组
        /// </summary>
        protected void btnGroupSave_Click(object sender, DirectEventArgs e)
        {
            string strText = "";
            string strValue = "";
            // As with roles, only the first checked group is taken, and an empty id is sent when
            // none is checked.
            var lstReocrds = this.TreeGroupMain.CheckedNodes;
            foreach (var modelrecord in lstReocrds)
            {
                if (modelrecord.Checked == true)
                {
                    strText = modelrecord.Text;
                    strValue = modelrecord.NodeID;
                    break;
                }
            }
            if (_bllUserManage.Add_WELVALIA_USER_GROUP(getSelectUser(), strValue) != -100)
            {
                WriteLog("WELVALIA", "用户与用户组", 101, "新增数据:" + getSelectUser());
                X.MessageBox.Alert("提示", "添加成功！").Show();
            }
            else
            {
                X.MessageBox.Alert("提 示", "添加失败！").Show();
            }
            // A zero-second Refresh header is added to the response after the group save, whatever
            // the result.
            Response.AddHeader("Refresh", "0");
        }
        /// <summary>
        /// 加载用户组树
        /// </summary>
        /// <param name="nodes">传入根结点</param>
        /// <returns>返回树形</returns>
        private NodeCollection LoadGroupTree(NodeCollection nodes)
        {
            // Builds the group tree from a list instead of a DataTable, with a root of id "100000"
            // and the same attribute keys as the child nodes.
            bllGroupManage bllUser = new bllGroupManage();
            if (nodes == null)
                nodes = new NodeCollection();
            Node nodeRoot = new Node();
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "系统用户组";
            nodeRoot.Icon = Icon.Application;
            nodeRoot.Expanded = true;
            nodeRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", "100000", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", "", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", "系统用户组", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", "", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Value));
            nodes.Add(nodeRoot);
            List<WELVALIA_USERGROUP> lstUserGroup = bllUser.GetList();
            CreateTree(lstUserGroup, nodeRoot, "100000", 0);
            return nodes;
        }
        /// <summary>
        /// 递归加载用户组树
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<WELVALIA_USERGROUP> li, Node tnRoot, string strRootValue, int intDepth)
        {
            // Unlike the department tree, any group without children becomes a checkable leaf,
            // whatever its other fields hold.
            List<WELVALIA_USERGROUP> lWelvaliaUSERGROUP = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);
            intDepth = intDepth + 1;
            foreach (WELVALIA_USERGROUP pm in lWelvaliaUSERGROUP)
            {
                Node tn = new Node();
                string strValue = pm.USERGROUP_ID.ToString();
                string strText = pm.USERGROUP_NAME.ToString();
                tn.Text = strText;
                tn.NodeID = strValue;
                tn.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", pm.USERGROUP_ID.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", pm.USERGROUP_CODE, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", pm.USERGROUP_NAME, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", pm.USERGROUP_REMARK, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ENABLE", pm.ENABLE.ToString(), ParameterMode.Value));
                tnRoot.Children.Add(tn);
                List<WELVALIA_USERGROUP> rawGrandc = li.FindAll(pm2 => pm2.PARENT_ID == pm.USERGROUP_ID);
                if (rawGrandc.Count == 0)
                {
                    tn.Leaf = true;
                    tn.Checked = false;
                }
                else
                {
                    tn.Expanded = true;
                    CreateTree(li, tn, pm.USERGROUP_ID, intDepth);
                }
            }
        }
        #endregion
        /// <summary>
        /// The saved id from the basic tab wins. Otherwise the userID query parameter is used, and
        /// if that parameter is missing, ToString throws.
        /// </summary>
        private string getSelectUser()
        {
            string strUserId = "";
            if (this.hdUserId.Text != "")
            {
                strUserId = this.hdUserId.Text;
            }
            else
            {
                strUserId = Request.QueryString["userID"].ToString();
            }
            return strUserId;
        }
        protected void CancelBasic_Click(object sender, DirectEventArgs e)
        {
        }

        #region TabPanel附加属性页
        /// <summary>
        /// This handler reads hdUserId directly instead of calling getSelectUser, so it passes an
        /// empty id unless the basic tab was saved on this page.
        /// </summary>
        [DirectMethod]
        protected void btnAppend_Event(object sender, DirectEventArgs e)
        {
            UserAppend.SaveAppendProperty(hdUserId.Text);
            WriteLog("WELVALIA", "用户附加属性", 102, "修改数据:" + hdUserId.Text);
        }
        #endregion

        /// <summary>
        /// 得到全部用户编号
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllUserNum()
        {
            // Only the first column of each returned row is collected, as text.
            List<string> allUserNum = new List<string>();
            DataTable dataUserNum = _bllUserManage.getAllUserNum();
            for (int i = 0; i < dataUserNum.Rows.Count; i++)
            {
                allUserNum.Add(dataUserNum.Rows[i][0].ToString());
            }
            return allUserNum;
        }
        /// <summary>
        /// 得到语言版本
        /// </summary>
        /// <returns></returns>
        private List<Language> getXmlLanguage()
        {
            XmlDocument xd = new XmlDocument();
            // With XmlResolver set to null, no external DTDs or entities are fetched while
            // loading.
            xd.XmlResolver = null;
            // The path is resolved two folders up from the current page. The file needs "country"
            // elements whose children each contain "id" and "name" elements; if one is missing,
            // SelectSingleNode returns null and InnerText throws.
            xd.Load(System.Web.HttpContext.Current.Server.MapPath("..\\..\\Language.xml"));
            List<Language> listLanguage = new List<Language>();
            XmlElement rootElement = xd.DocumentElement;
            XmlNodeList nodes = rootElement.GetElementsByTagName("country");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode xe in node)
                {
                    string id = xe.SelectSingleNode("id").InnerText;
                    string name = xe.SelectSingleNode("name").InnerText;
                    listLanguage.Add(new Language(id, name));
                }
            }
            return listLanguage;
        }
        /// <summary>
        /// 得到主题列表
        /// </summary>
        /// <returns></returns>
        private List<Theme> getXmlTheme()
        {
            XmlDocument xd = new XmlDocument();
            xd.XmlResolver = null;
            // Same layout as the language file: every child of a "ThemeList" element needs "id"
            // and "text" elements.
            xd.Load(System.Web.HttpContext.Current.Server.MapPath("..\\..\\Theme.xml"));
            List<Theme> listTheme = new List<Theme>();
            XmlElement rootElement = xd.DocumentElement;
            XmlNodeList nodes = rootElement.GetElementsByTagName("ThemeList");
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode xe in node)
                {
                    string id = xe.SelectSingleNode("id").InnerText;
                    string text = xe.SelectSingleNode("text").InnerText;
                    listTheme.Add(new Theme(id, text));
                }
            }
            return listTheme;
        }
    }
    /// <summary>
    /// Value holder built from one language entry, keeping its id and display name.
    /// </summary>
    public class Language
    {
        public Language(string Id, string Name)
        {
            id = Id;
            name = Name;
        }

        public string id { get; set; }
        public string name { get; set; }
    }
    /// <summary>
    /// Value holder built from one theme entry, keeping its id and display text.
    /// </summary>
    public class Theme
    {
        public Theme(string Id, string Text)
        {
            id = Id;
            text = Text;
        }

        public string text { get; set; }
        public string id { get; set; }
    }
}
