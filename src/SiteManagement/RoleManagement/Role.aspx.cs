/*
 * Role maintenance page backed by bllRole. On a full page load the role tree is filled once.
 * Picking a row loads that role into the detail form and the two hidden fields. The save handler
 * reads those hidden fields to choose between creating a new role and updating the selected one,
 * so a row must be selected before saving an edit. DelNode and RefreshRole are direct methods the
 * client calls for deletion and for reloading the tree nodes.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
namespace ALSAREL.Site.SiteManagement.RoleManagement
{
    public partial class Role : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ext.Net direct events arrive as AJAX requests, so the tree is built only on the
            // first full load and not rebuilt on every click.
            if (!X.IsAjaxRequest)
            {
                InitRoleTree();
            }
        }
        /// <summary>
        /// 加载角色树
        /// </summary>
        private void InitRoleTree()
        {
            bllRole bllRole = new bllRole();
            bllRole.InitRoleTree(this.treeNodeConfigList.Root);
        }
        /// <summary>
        /// 选中索引列获取值
        /// </summary>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
            // The root node has id "100000". Selecting it clears the role id and makes the root
            // the parent, so the next save creates a new top-level role.
            if (e.ExtraParams["ROLE_ID"] != "100000")
            {
                this.fplDetail.Hidden = false;
                string strRoleId = e.ExtraParams["ROLE_ID"];
                this.hidRoleId.Text = strRoleId;
                bllRole bllRole = new bllRole();
                WELVALIA_ROLE Role = bllRole.GetRoleByRoleId(strRoleId);
                // The anonymous object's property names must match the form field ids for
                // SetValues to fill them.
                this.fplDetail.SetValues(new { txtRoleName = Role.ROLE_NAME, txtRoleRemark = Role.ROLE_REMARK, cbxEnabled = Role.ENABLE });
                this.hidParentId.Text = Role.PARENT_ID;
            }
            else
            {
                this.hidParentId.Text = "100000";
                this.hidRoleId.Text = "";
            }
        }
        /// <summary>
        /// 删除节点
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public bool DelNode(string RoleID)
        {
            bllRole bllRole = new bllRole();
            // DeleteRole returns -1 on failure; any other value counts as success.
            return bllRole.DeleteRole(RoleID).Equals(-1) ? false : true;
        }
        /// <summary>
        /// 保存角色信息
        /// </summary>
        /// <returns></returns>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            WELVALIA_ROLE Role = new WELVALIA_ROLE();
            // An empty hidRoleId means a new role with a fresh GUID. The same text goes to
            // SaveRole, which lets the business layer tell an insert from an update.
            Role.ROLE_ID = this.hidRoleId.Text.Equals("") ? CommonHelper.GetGuid : this.hidRoleId.Text;
            // With no parent recorded, the role is placed under the root id.
            Role.PARENT_ID = this.hidParentId.Text.Equals("") ? "100000" : this.hidParentId.Text;
            Role.ROLE_NAME = this.txtRoleName.Text;
            Role.ROLE_REMARK = this.txtRoleRemark.Text;
            Role.ENABLE = this.cbxEnabled.Checked ? 1 : 0;
            if (this.hidRoleId.Text.Equals(""))
            {
                Role.CREATE_USERID = new LoginUserInfo().UserName;
            }
            else
            {
                Role.MODIFY_USERID = new LoginUserInfo().UserName;
            }
            bllRole bllRole = new bllRole();
            // -1 signals a failed save. The log code is 101 for an insert and 102 for an update.
            if (bllRole.SaveRole(Role, this.hidRoleId.Text) != -1)
            {
                if (this.hidRoleId.Text == "")
                    WriteLog("WELVALIA", "角色管理", 101, "新增数据:" + Role.ROLE_ID);
                else
                    WriteLog("WELVALIA", "角色管理", 102, "修改数据:" + Role.ROLE_ID);
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                return;
            }
        }
        /// <summary>
        /// 刷新角色手动添加查分节点
        /// </summary>
        [DirectMethod]
        public string RefreshRole()
        {
            bllRole bllRole = new bllRole();
            // InitRoleTree fills the panel root and also returns the node collection, which is
            // sent back as JSON.
            Ext.Net.NodeCollection lstRole = bllRole.InitRoleTree(this.treeNodeConfigList.Root);
            return lstRole.ToJson();
        }
    }
}
