/*
 * Edits a device classification picked by the SORTID query-string value. The first, non-Ajax load
 * fetches that classification and fills the form panel with it. The save direct event takes the
 * whole record from hdnJson, sets the audit fields and updates it.
 */
using System;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;


namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class FendeVelDeviceEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string pId = Request.QueryString["SORTID"];
                // Only the initial request fills the form, so values typed by the user are not
                // reset when Ajax events run Page_Load again.
                InitDeviceInfo(pId);
                
            }

        }

        private void InitDeviceInfo(string strSORTID)
        {
            bllDevice objbllDevice = new bllDevice();
            EAM_DEVICE_SORT deviceInfo = new EAM_DEVICE_SORT();
            deviceInfo = objbllDevice.GetDeviceSortSORTID(strSORTID);
            fpnlBasicInfo.SetValues(deviceInfo );
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            string pId = Request.QueryString["SORTID"];
            // The record to update is whatever the form JSON holds; the creation and modification
            // fields are all set to this save's time and the current user before UpdateDeviceSort
            // runs.
            EAM_DEVICE_SORT model = JSON.Deserialize<EAM_DEVICE_SORT>(hdnJson.Text);
            model.CREATE_DATE = DateTime.Now;
            model.MODIFY_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.MODIFY_USER = new LoginUserInfo().UserID;
            bllDevice objbllDevice = new bllDevice();
            if (objbllDevice.UpdateDeviceSort(model) != -1)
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
