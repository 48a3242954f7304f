/*
 * Adds a repair type. The save direct event reads the new type from hdnJson and rejects it if its
 * REPAIR_ID already exists among the stored types. Otherwise it stamps creation and modification
 * time and user and inserts it; the page load itself binds nothing.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairTypeAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                
            }

        }

        /// <summary>
        /// 初始化表单数据
        /// </summary>
        private void InitDeviceAddForm()
        {
            bllDevice objbllDevice = new bllDevice();
            DataTable deviceInfoDT = objbllDevice.GetDeviceAddForm();
            foreach (DataRow dr in deviceInfoDT.Rows)
            {
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            EAMS_DEVICE_REPAIR_TYE model = JSON.Deserialize<EAMS_DEVICE_REPAIR_TYE>(hdnJson.Text);
            // Every stored row is compared with the submitted REPAIR_ID, and the first match stops
            // the save with an error message, so the closing script below never runs.
            DataTable deviceInfoDT = objbllDevice.GetDeiceRepairAddForm();
            if (deviceInfoDT.Rows.Count > 0)
            {
                foreach (DataRow dr in deviceInfoDT.Rows)
                {
                    if (dr["REPAIR_ID"].Equals(model.REPAIR_ID))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败,序号重复！</font>");
                        return;
                    }
                }
            }
            // Both audit pairs get the same moment and the same user, since the row is new.
            model.CREATE_DATE = DateTime.Now;
            model.MODIFY_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.MODIFY_USER = new LoginUserInfo().UserID;


            // On success the new id goes into hdnPID, and the window is closed.
            if (objbllDevice.AddDeviceRepairType(model) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                hdnPID.Text = model.REPAIR_ID;
                // The script runs in the client after the response and closes the window the
                // parent page exposes as App.topWindow.
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
