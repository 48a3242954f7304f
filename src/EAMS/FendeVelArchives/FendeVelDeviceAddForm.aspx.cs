/*
 * Adds a device classification. The save direct event reads the classification from hdnJson and
 * refuses it when a stored row has the same SORT_ID. Otherwise it sets creation and modification
 * time and user, inserts it, and reports the result in a message box.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class FendeVelDeviceAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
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
            EAM_DEVICE_SORT model = JSON.Deserialize<EAM_DEVICE_SORT>(hdnJson.Text);
            DataTable deviceInfoDT = objbllDevice.GetDeviceSort();
            // With no stored rows the loop does nothing and the save goes ahead; otherwise the
            // first row whose SORT_ID equals the submitted one aborts before any audit field is
            // set.
            foreach (DataRow dr in deviceInfoDT.Rows)
            {
                if (dr["SORT_ID"].Equals(model.SORT_ID))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败,分类编号重复！</font>");
                    return;
                }
            }
            model.CREATE_DATE = DateTime.Now;
            model.MODIFY_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.MODIFY_USER = new LoginUserInfo().UserID;

            
                // -1 from AddDeviceSort marks failure; any other value counts as saved.
                if (objbllDevice.AddDeviceSort(model) != -1)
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
