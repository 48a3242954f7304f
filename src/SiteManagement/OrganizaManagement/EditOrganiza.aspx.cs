/*
 * A popup editor for one organization. Page_Load reads the ID query value on every request; on the
 * first, non-Ajax load EditOrganizaWinLoad fills the fields from the stored record.
 * BtnEditOrganiza_Click, a direct event, writes the fields back under that ID, logs the change and
 * closes the parent window's topWindow.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System;
using System.Web;

namespace ALSAREL.Site.SiteManagement.OrganizaManagement
{
    public partial class EditOrganiza : PageBase
    {
        #region 业务层实例
        bllOrganizaManage _bllOrganizaManage = new bllOrganizaManage();//业务层实例
        WELVALIA_ORGANIZATION Organization = new WELVALIA_ORGANIZATION();//WELVALIA_Organization类
        #endregion

        #region OrganizationId
        /// <summary>
        /// OrganizationId
        /// </summary>
        private string OrganizationId = "";
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, including the save direct event, because the field does not
            // persist between requests and BtnEditOrganiza_Click depends on it; a missing ID
            // parameter throws here.
            OrganizationId = Request.QueryString["ID"].ToString();
            if (!Ext.Net.X.IsAjaxRequest)
            {
                EditOrganizaWinLoad(OrganizationId);
            }
        }
        #region 获取GroupBasic信息并综合展现
        /// <summary>
        /// 获取Group基础信息并综合展现
        /// </summary>
        /// <param name="OrganizationId">OrganizationId</param>
        public void EditOrganizaWinLoad(string OrganizationId)
        {
            WELVALIA_ORGANIZATION Organization = new WELVALIA_ORGANIZATION();
            Organization = _bllOrganizaManage.GetOriganizationbyID(OrganizationId);
            txtCode.Text = Organization.ORGANIZATION_CODE;
            txtName.Text = Organization.ORGANIZATION_NAME;
            txtRemark.Text = Organization.ORGANIZATION_REMARK;
            // The flags are stored as 1 or 0; any value other than 1 leaves the box unchecked.
            cbscdept.Checked = Organization.isscdept == 1;
            cbEnable.Checked = Organization.ENABLE == 1;
        }
        #endregion
        /// <summary>
        /// 修改组织信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnEditOrganiza_Click(object sender, Ext.Net.DirectEventArgs e)
        {
            WELVALIA_ORGANIZATION GroupBasic = new WELVALIA_ORGANIZATION();
            // Only the ID, name, code, remark and the two flags are set; PARENT_ID, CREATE_DATE
            // and CREATE_USERID keep their defaults in the model passed to the business layer.
            GroupBasic.ORGANIZATION_ID = OrganizationId;
            GroupBasic.ORGANIZATION_NAME = txtName.Text;
            GroupBasic.ORGANIZATION_CODE = txtCode.Text;
            GroupBasic.ORGANIZATION_REMARK = txtRemark.Text;
            GroupBasic.isscdept = cbscdept.Checked == true ? 1 : 0;
            GroupBasic.ENABLE = Convert.ToInt16(cbEnable.Checked == true ? 1 : 0);
            // Only a positive result logs the change (type 102) and closes the popup; otherwise
            // nothing changes on screen.
            if (_bllOrganizaManage.EditOriganizationByID(GroupBasic) > 0)
            {
                string strModuleCode = "WELVALIA";
                string strPageCode = "部门管理";
                int intOperationType = 102;
                string strContent = "修改数据:" + GroupBasic.ORGANIZATION_ID;
                WriteLog(strModuleCode, strPageCode, intOperationType, strContent);
                Ext.Net.X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }
        }
    }
}
