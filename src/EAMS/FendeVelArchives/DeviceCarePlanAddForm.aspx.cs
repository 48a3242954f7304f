/*
 * Creates a new device care plan. On the first request the classification combo box is filled from
 * the care type table. On Save, the form JSON in hdnJson is deserialized into a plan and given a
 * fresh GUID_ID. Its care type, device number and device name are then overwritten from the
 * controls before AddDeviceCarePlan stores it.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCarePlanAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Runs only on the initial request, so the care type list is bound once when the
                // page opens and not again on Save.
                InitDeviceAddForm();
            }
        }
        private void InitDeviceAddForm()
        {
            bllDevice blldevice = new bllDevice();
            System.Data.DataTable dtProLine = blldevice.GetDeviceCARE_TYPE();
            this.cbxClassification.GetStore().DataSource = dtProLine;
            this.cbxClassification.GetStore().DataBind();
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            //hdnJson 添加隐藏域hdnJson  为了传输json格式数据而建
            bllDevice bllModel = new bllDevice();
            EAMS_DEVICE_CARE_PLAN model = JSON.Deserialize<EAMS_DEVICE_CARE_PLAN>(this.hdnJson.Text);
            // A new GUID is assigned on every save, so any GUID_ID in the posted JSON is discarded
            // and each click sends a plan with a new key.
            model.GUID_ID = CommonHelper.GetGuid;
            // The displayed text of the selected classification is saved as CARE_TYPE, and it
            // replaces any value the JSON carried.
            model.CARE_TYPE = this.cbxClassification.SelectedItem.Text;
            // Device number and name are taken straight from their text fields and override the
            // JSON values in the same way.
            model.DEVICE_NO = this.txtDeviceNo.Text;
            model.DEVICE_NAME = this.txtDeviceName.Text.ToString();
            // Only a return value of -1 from AddDeviceCarePlan shows the failure message.
            if (bllModel.AddDeviceCarePlan(model) != -1)
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
    public partial class DeviceCarePlanAddForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.TextField txtDeviceName;
        protected global::Ext.Net.TextField txtDeviceNo;
        protected global::Ext.Net.ComboBox cbxClassification;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.DateField DateField5;
        protected global::Ext.Net.Button btnSave;
    }
}
