/*
 * Registers a new device record. On the first, non-Ajax load it fills the device classification
 * and care type combo boxes from the business layer. The save direct event reads the form's field
 * values as JSON from hdnJson and adds the text of the two combos. It rejects the entry if its
 * sequence number or device number already exists, then stamps id, status and audit fields and
 * inserts it. On success the new id is written to hdnPID for the client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax direct events such as the save click also run Page_Load, so the stores are
            // bound only on the initial request.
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
            List<EAM_DEVICE_SORT> deviceInfoDT = objbllDevice.GetDeviceSortList();
            foreach (EAM_DEVICE_SORT dr in deviceInfoDT)
                dr.SORT_NAME = dr.SORT_DSCR + "(" + dr.SORT_NAME + ")";
            this.cbxClassification.GetStore().DataSource = deviceInfoDT;
            this.cbxClassification.GetStore().DataBind();
           

            List<EAMS_DEVICE_CARE_TYPE> careType = objbllDevice.GetDeviceCareTypeList();
            foreach (EAMS_DEVICE_CARE_TYPE dr in careType)
                dr.CARE_NAME = dr.CARE_NAME;
            this.cbxDeviceCareType.GetStore().DataSource = careType;
            this.cbxDeviceCareType.GetStore().DataBind();
           
         
            

        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            EAM_DEVICE_INFO model = JSON.Deserialize<EAM_DEVICE_INFO>(hdnJson.Text);
            // Both fields take the combos' displayed text, not their selected values, so the
            // classification is saved in the combined description(name) form built at load.
            model.SORT_NAME = cbxClassification.Text;
            model.DEVICE_CARE_TYPE = cbxDeviceCareType.Text;
            DataTable deviceInfoDT = objbllDevice.GetAddForm();
            if (deviceInfoDT.Rows.Count > 0)
            {
                foreach (DataRow dr in deviceInfoDT.Rows)
                {
                    // Both checks run inside the same row loop, so the first row that matches
                    // either field decides the message: if row 1 repeats DEVICE_NO and row 2
                    // repeats SEQ_NO, the device-number error is shown.
                    if (dr["seq_no"].Equals(model.SEQ_NO))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败,序号重复！</font>");
                        return;
                    }
                    if (dr["DEVICE_NO"].Equals(model.DEVICE_NO))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败，设备编码重复！</font>");
                        return;
                    }
                }
            }
            // Convert.ToString('1') turns the character into the one-character string "1", the
            // status given to every device added here.
            model.STATUS_NAME = Convert.ToString('1');
            model.P_ID = Component.Tools.DotNetCode.CommonHelper.GetGuid;
            model.CREATE_DATE = DateTime.Now;
            model.MODIFY_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.MODIFY_USER = new LoginUserInfo().UserID;
            // AddDeviceInfo signals failure with -1; any other return counts as saved.
            if (objbllDevice.AddDeviceInfo(model) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                hdnPID.Text = model.P_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
