using System;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;


namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairTypeEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The repair type named by the REPAIRID query value is loaded on a full page load
                // only.
                string pId = Request.QueryString["REPAIRID"];
                InitDeviceInfo(pId);

            }

        }

        private void InitDeviceInfo(string strREPAIRID)
        {
            bllDevice objbllDevice = new bllDevice();
            EAMS_DEVICE_REPAIR_TYE deviceInfo = new EAMS_DEVICE_REPAIR_TYE();
            deviceInfo = objbllDevice.GetDeviceRepairTpeRepairID(strREPAIRID);
            fpnlBasicInfo.SetValues(deviceInfo);
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // The whole model, including the REPAIR_ID that picks the row to update, comes from
            // hdnJson. The modify fields are set to this edit's time and user; the create fields
            // stay empty, so the update keeps the stored ones.
            EAMS_DEVICE_REPAIR_TYE model = JSON.Deserialize<EAMS_DEVICE_REPAIR_TYE>(hdnJson.Text);
            model.MODIFY_DATE = DateTime.Now;
            model.MODIFY_USER = new LoginUserInfo().UserID;
            bllDevice objbllDevice = new bllDevice();
            if (objbllDevice.UpdateDeviceRepairType(model) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
