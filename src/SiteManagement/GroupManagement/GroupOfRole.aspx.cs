/*
 * Shows the role tree with one user group's roles checked and saves the checked set back.
 * Page_Load runs on every request. It takes the group ID from the query string, builds the tree
 * and records the roles already linked in getAllGROUPROLE. The save handler removes those links,
 * adds the checked roles and shows a result. It then redirects to the same URL so the page reloads
 * with the stored links.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class GroupOfRole : System.Web.UI.Page
    {
        bllUserGroup _bllUserGroup = new bllUserGroup();
        //定义一个List<String>列表，用于提取CheckBox选中的RoleID
        List<string> getAllGROUPROLE = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Because this also runs on postbacks, getAllGROUPROLE is filled before the click
            // handler reads it.
            GroupID.Text = Request.QueryString["ID"].ToString();
            EditLoadGroupRole(GroupID.Text);
        }

        /// <summary>
        /// 载入用户组权限信息
        /// </summary>
        private void EditLoadGroupRole(string UserID)
        {
            _bllUserGroup.InitRoleTree(GroupOfRoleTree.Root, false);

            DataTable usergrouprole = _bllUserGroup.getGroupOfRole(GroupID.Text);
            for (int n = 0; n < usergrouprole.Rows.Count; n++)
            {
                if (usergrouprole.Rows.Count != 0)
                {
                    // Each linked role's node is looked up by ID and checked, so every linked role
                    // must have a node in the tree.
                    GroupOfRoleTree.GetNodeById(usergrouprole.Rows[n]["ROLE_ID"].ToString()).SetChecked(true);
                    getAllGROUPROLE.Add(usergrouprole.Rows[n]["ROLE_ID"].ToString());
                }
            }
        }

        /// <summary>
        /// 保存用户所属角色信息
        /// </summary>
        protected void btnSaveGroupRole_Click(object sender, EventArgs e)
        {
            string strCheckedTreeNodeId_Role = "";
            string strCheckedTreeNodeText_Role = "";

            // The checked nodes submitted with the tree; when this is null, only the old links are
            // removed.
            List<SubmittedNode> list = GroupOfRoleTree.CheckedNodes;

            _bllUserGroup.Del_USERGROUP_ROLE(GroupID.Text, getAllGROUPROLE);

            List<string> list_role = new List<string>();

            if (list != null)
            {
                //先删除用户已关联角色，保证本次操作将数据正确重新关联
                _bllUserGroup.Del_USERGROUP_ROLE(GroupID.Text, getAllGROUPROLE);

                foreach (SubmittedNode node in list)
                {
                    // Only nodes still marked checked become role links.
                    if (node.Checked)
                    {
                        strCheckedTreeNodeId_Role = node.NodeID;
                        strCheckedTreeNodeText_Role = node.Text;
                        list_role.Add(strCheckedTreeNodeId_Role);
                    }
                }

                // -100 is the value treated as failure; any other result is logged and reported as
                // success.
                if (_bllUserGroup.Add_USERGROUP_ROLE(GroupID.Text, list_role) != -100)
                {
                    string appNo = "WELVALIA";
                    string funName = "用户组权限";
                    int operateType = (int)LogHelper.OperateType.AddNew;
                    string operateCont = "新增数据:" + GroupID.Text;
                    PageBase.WriteLog(appNo, funName, operateType, operateCont);

                    X.MessageBox.Alert("提示", "添加成功！").Show();
                    getAllGROUPROLE.Clear();
                }
                else
                {
                    getAllGROUPROLE.Clear();
                    X.MessageBox.Alert("提示", "添加失败！").Show();
                }
            }
            else
            {
                // With no checked nodes submitted, the old links are removed and the change is
                // logged.
                if (_bllUserGroup.Del_USERGROUP_ROLE(GroupID.Text, getAllGROUPROLE))
                {
                    string appNo = "WELVALIA";
                    string funName = "用户组权限";
                    int operateType = (int)LogHelper.OperateType.AddNew;
                    string operateCont = "修改数据:" + GroupID.Text;
                    PageBase.WriteLog(appNo, funName, operateType, operateCont);

                    X.MessageBox.Alert("提示", "修改成功！").Show();
                    getAllGROUPROLE.Clear();
                }
            }

            // Reloads the page at its own URL so the tree is rebuilt from the stored links.
            Response.Redirect(Request.Url.ToString());
        }
    }
}
