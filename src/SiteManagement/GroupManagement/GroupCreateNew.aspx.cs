/*
 * Creates a child user group under the parent named in the query string. Page_Load shows the
 * parent's name from NAME. On save, the new group gets a generated ID, its parent from the ID
 * query value, the form fields and creation stamps. A successful insert is logged and closes the
 * dialog in the parent window.
 */
using System;
using System.Web;

using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class GroupCreateNew : PageBase
    {
        /// <summary>
        /// 功能菜单业务逻辑类
        /// </summary>
        bllGroupManage _bllGroupManage = new bllGroupManage();
        
        protected void Page_Load(object sender, EventArgs e)
        {           
            // This runs on every request, including the save postback, so NAME must be present
            // each time or ToString throws.
            this.txtParentName.Text = Request["NAME"].ToString();
         
           
        }

        /// <summary>
        /// 保存用户组
        /// </summary>
        protected void SaveGroup_Click(object sender, EventArgs e)
        {

            WELVALIA_USERGROUP groupInfo = new WELVALIA_USERGROUP();
            // A new GUID becomes the key, so every save inserts a distinct group.
            groupInfo.USERGROUP_ID = CommonHelper.GetGuid;
            groupInfo.PARENT_ID = Request["ID"].ToString();
            groupInfo.USERGROUP_CODE = this.UserGroupCode.Text;
            groupInfo.USERGROUP_NAME = this.UserGroupName.Text;
            groupInfo.USERGROUP_REMARK = this.UserGroupRemark.Text;
            groupInfo.CREATE_DATE = DateTime.Now;
            LoginUserInfo uinfo = new LoginUserInfo();
            groupInfo.CREATE_USERID = uinfo.UserID;

            // The checkbox is stored as 1 or 0.
            groupInfo.ENABLE = (this.cbEnable.Checked ? 1 : 0);
            if (_bllGroupManage.SaveGroup(groupInfo) > 0)
            {
                string appNo = "WELVALIA";
                string funName = "用户组管理";
                int operateType = (int)LogHelper.OperateType.AddNew;
                string operateCont = "新增数据:" + groupInfo.USERGROUP_ID;
                WriteLog(appNo, funName, operateType, operateCont);

                // Closes the dialog only after a successful insert; on failure it stays open.
                X.Js.AddScript("window.parent.window.App.topWindow.close();");



            }
        }
    } 
}
