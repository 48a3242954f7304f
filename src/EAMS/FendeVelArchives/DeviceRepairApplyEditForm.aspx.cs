/*
 * Edits an existing repair application identified by the GUIDID query-string value. On the first,
 * non-Ajax load it reads the application, pushes its fields into the form panel and the
 * repair-type combo text, then binds the repair-type list. The save direct event merges the form
 * JSON with the two combo selections and the id in hdnPID, then updates the row.
 */
using System;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;
using System.Collections.Generic;


namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairApplyEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string pId = Request.QueryString["GUIDID"];
                // The application is loaded before the repair-type store is bound, so the combo's
                // text is set from the stored REPAIR_TYPE first.
                InitDeviceInfo(pId);
                InitDeviceAddForm();
                
            }

        }
        private void InitDeviceAddForm()
        {
            bllDevice objbllDevice = new bllDevice();

            List<EAMS_DEVICE_REPAIR_TYE> RepairType = objbllDevice.GetDeviceRepairTypeList(); 
            foreach (EAMS_DEVICE_REPAIR_TYE dr in RepairType)
                dr.REPAIR_NAME = dr.REPAIR_NAME;
            this.cbxClassification.GetStore().DataSource = RepairType;
            this.cbxClassification.GetStore().DataBind();
        }
        private void InitDeviceInfo(string strGUIDID)
        {
            bllDevice objbllDevice = new bllDevice();
            EAMS_DEVICE_REPAIR_APPLY deviceInfo = new EAMS_DEVICE_REPAIR_APPLY();
            deviceInfo = objbllDevice.GetDeviceRepairApplyGuidID(strGUIDID);
            fpnlBasicInfo.SetValues(deviceInfo);
            cbxClassification.Text = deviceInfo.REPAIR_TYPE;
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // Field values come from hdnJson, but repair type and level are overwritten by the
            // combos' selected item text, and the row id by hdnPID.
            EAMS_DEVICE_REPAIR_APPLY model = JSON.Deserialize<EAMS_DEVICE_REPAIR_APPLY>(hdnJson.Text);
            model.REPAIR_TYPE = cbxClassification.SelectedItem.Text;
            model.REPAIR_LEVEL = cbxRepairLevel.SelectedItem.Text;
            model.GUID_ID = hdnPID.Text;
            // CREATE_DATE and CREATE_USER are kept from the original entry; MODIFY_DATE and
            // MODIFY_USER are the time and user of this edit.
            model.MODIFY_DATE = DateTime.Now;
            model.MODIFY_USER = new LoginUserInfo().UserID;
            bllDevice objbllDevice = new bllDevice();
            // The stored row is re-read by id; when none is found, the creation date and user keep
            // whatever the deserialized JSON carried.
            EAMS_DEVICE_REPAIR_APPLY original = objbllDevice.GetDeviceRepairApplyGuidID(model.GUID_ID);
            if (original != null)
            {
                model.CREATE_DATE = original.CREATE_DATE;
                model.CREATE_USER = original.CREATE_USER;
            }
          // A return of -1 from UpdateDeviceRepairApply is the failure signal.
          if (objbllDevice.UpdateDeviceRepairApply(model) != -1)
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
