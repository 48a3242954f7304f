/*
 * A popup form that adds a child organization. Page_Load shows the parent name from the NAME
 * request value. SaveOrganiza_Click builds a new record with a fresh GUID, the parent ID from the
 * ID request value, the current time and the logged-in user, saves it, logs the insert and closes
 * the parent window's topWindow.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System;

namespace ALSAREL.Site.SiteManagement.OrganizaManagement
{
    public partial class CreateOrganiza : PageBase
    {
        #region 业务层实例
        private bllOrganizaManage _bllOrganizaManage = new bllOrganizaManage();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, including the save postback, so NAME must always be present;
            // a missing key throws when ToString is called on null.
            txtParentName.Text = Request["NAME"].ToString();

        }
        #region 创建Group
        protected void SaveOrganiza_Click(object sender, EventArgs e)
        {
            WELVALIA_ORGANIZATION GroupPara = new WELVALIA_ORGANIZATION();
            GroupPara.ORGANIZATION_ID = CommonHelper.GetGuid;
            // The parent ID is read from the request, not from a form field, so the save request
            // must still carry ID.
            GroupPara.PARENT_ID = Request["ID"].ToString();
            GroupPara.ORGANIZATION_CODE = txtCode.Text;
            GroupPara.ORGANIZATION_NAME = txtName.Text;
            GroupPara.ORGANIZATION_REMARK = txtRemark.Text;
            GroupPara.CREATE_DATE = System.DateTime.Now;
            GroupPara.CREATE_USERID = new LoginUserInfo().UserID;
            GroupPara.isscdept = cbscdept.Checked == true ? 1 : 0;
            // Unchecked boxes store 0 and checked boxes store 1, which is what EditOrganiza tests
            // for when it sets the boxes.
            GroupPara.ENABLE = Convert.ToInt16(cbEnable.Checked == true ? 1 : 0);
            if (_bllOrganizaManage.SaveOriganization(GroupPara) > 0)
            {
                string strModuleCode = "WELVALIA";
                string strPageCode = "部门管理";
                int intOperationType = 101;
                string strContent = "新增数据:" + GroupPara.ORGANIZATION_ID;
                WriteLog(strModuleCode, strPageCode, intOperationType, strContent);
                // The popup is closed only after a successful save; if the save fails it stays
                // open and no message is shown.
                Ext.Net.X.Js.AddScript("window.parent.window.App.topWindow.close();");


            }
        }
        #endregion    
    }
}
