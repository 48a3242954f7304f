/*
 * Records a repair application for an existing device. The first, non-Ajax load binds the device
 * combo to devices and the repair-type combo to repair types, both from the business layer. The
 * save direct event builds the application from the selected combo items and the remark field, and
 * requires a device name, repair type and repair level. It then fills a default remark, a new GUID
 * and the audit fields, inserts the application and reports the outcome in a message box.
 */
using System;
using System.Collections.Generic;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairApplyAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDeviceAddForm();
            }

        }

        /// <summary>
        /// 初始化表单数据
        /// </summary>
        private void InitDeviceAddForm()
        {
            bllDevice objbllDevice = new bllDevice();
            List<EAM_DEVICE_INFO> deviceName = objbllDevice.GetDeviceRepairApplyList();
            this.DeviceName.GetStore().DataSource = deviceName;
            this.DeviceName.GetStore().DataBind();

            List<EAMS_DEVICE_REPAIR_TYE> RepairType = objbllDevice.GetDeviceRepairTypeList();
            this.cbxClassification.GetStore().DataSource = RepairType;
            this.cbxClassification.GetStore().DataBind();
        }
 
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            EAMS_DEVICE_REPAIR_APPLY model = new EAMS_DEVICE_REPAIR_APPLY();
            // The device number is the selected item's value and the device name its display text,
            // so both come from one selection in the device combo.
            model.DEVICE_NO = DeviceName.SelectedItem.Value;
            model.DEVICE_NAME=DeviceName.SelectedItem.Text;
            model.REPAIR_TYPE=cbxClassification.SelectedItem.Text;
            model.REPAIR_LEVEL = cbxRepairLevel.SelectedItem.Text; 
            model.REMARK = cbxREMARK.Text; 
            // Required fields are checked in a fixed order (device name, repair type, repair
            // level), and only the first empty one is reported before the method returns without
            // saving.
            if (model.DEVICE_NAME.Equals(""))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>请输入设备名称！</font>");
                return;
            }

            if (model.REPAIR_TYPE.Equals(""))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>请输入维修类型！</font>");
                return;
            }
            if (model.REPAIR_LEVEL.Equals(""))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>请输入维修等级！</font>");
                return;
            }
            // An empty remark is not an error; it is replaced by a fixed one-character text before
            // saving.
            if (model.REMARK.Equals(""))
            {
                model.REMARK = Convert.ToString('无');
            }
            model.GUID_ID = Component.Tools.DotNetCode.CommonHelper.GetGuid;
            model.CREATE_DATE = DateTime.Now;
            model.MODIFY_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.MODIFY_USER = new LoginUserInfo().UserID;


            // -1 from AddDeviceRepairApply means failure; any other value is treated as a saved
            // row.
            if (objbllDevice.AddDeviceRepairApply(model) != -1)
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
