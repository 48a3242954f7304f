/*
 * Edits an existing user group named by the ID query value. Page_Load stores the ID in a field on
 * every request and fills the form only on full loads. The save handler reads the submitted values
 * from the posted form and writes them under that ID. On success it logs the change and closes the
 * parent dialog.
 */
using System;
using System.Web;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;


namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class GroupEditWinForm : PageBase
    {
        /// <summary>
        /// Set from the query string in Page_Load before any event handler runs, so EditGroup_Click
        /// can use it.
        /// </summary>
        string userGroup_id = "";
        /// <summary>
        /// 功能菜单业务逻辑类
        /// </summary>
        bllGroupManage _bllGroupManage = new bllGroupManage();

        protected void Page_Load(object sender, EventArgs e)
        {

            this.userGroup_id = Request.QueryString["ID"].ToString();
            
            // Skipping the refill on Ajax requests keeps the stored values from replacing what the
            // user submitted.
            if (!X.IsAjaxRequest)
            {
                EditGroupWinload(userGroup_id);
            }

        }
        public void EditGroupWinload(string userGroup_id)
        {
            WELVALIA_USERGROUP EditUserGroup = new WELVALIA_USERGROUP();
            EditUserGroup = _bllGroupManage.GetGroupbyID(userGroup_id);
            this.UserGroupCode.Text = EditUserGroup.USERGROUP_CODE;
            this.UserGroupName.Text = EditUserGroup.USERGROUP_NAME;
            this.UserGroupRemark.Text = EditUserGroup.USERGROUP_REMARK; 
            // ENABLE equal to 1 checks the box; any other value leaves it clear.
            this.cbEnable.Checked = (EditUserGroup.ENABLE == 1);
          
        }
        /// <summary>
        /// 保存用户组信息
        /// </summary>
        protected void EditGroup_Click(object sender, EventArgs e)
        {
            WELVALIA_USERGROUP EditUserGroup = new WELVALIA_USERGROUP();

            EditUserGroup.USERGROUP_ID = this.userGroup_id;
            // Values are read from Request.Form by control name rather than from the controls; a
            // missing key gives null, and ToString then throws.
            EditUserGroup.USERGROUP_CODE = Request.Form["UserGroupCode"].ToString();
            EditUserGroup.USERGROUP_NAME = Request.Form["UserGroupName"].ToString();
            EditUserGroup.USERGROUP_REMARK = Request.Form["UserGroupRemark"].ToString();
            EditUserGroup.ENABLE = (this.cbEnable.Checked ? 1 : 0);
            if (_bllGroupManage.EditUserGroupByID(EditUserGroup) > 0)
            {
                string appNo = "WELVALIA";
                string funName = "用户组管理";
                int operateType = (int)LogHelper.OperateType.Modify;
                string operateCont = "修改数据:" + userGroup_id;
                WriteLog(appNo, funName, operateType, operateCont);

                X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }
        }
    }
}
