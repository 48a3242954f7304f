/*
 * Edits an existing device care plan whose GUID arrives as the CAREID query string. The first
 * request stores that id in the hidden hdnGUID field, loads the plan into the form, and then fills
 * the classification combo box with the care types. Save deserializes the form JSON and restores
 * the id from hdnGUID. It takes the care type from the combo box and calls UpdateDeviceCarePlan.
 */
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
    public partial class DeviceCarePlanEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string strNO = Request.QueryString["CAREID"];

                // Keeping the id in a hidden field lets btnSave_Click read it during the
                // DirectEvent without reading the query string again.
                hdnGUID.Text = strNO;

                // InitDeviceInfo sets cbxClassification.Text before InitDeviceAddForm binds the
                // combo box store, so the stored type is written first and the list of choices is
                // loaded second.
                this.InitDeviceInfo(strNO);

                this.InitDeviceAddForm();
            }
        }
        private void InitDeviceAddForm()
        {
            bllDevice blldevice = new bllDevice();
            System.Data.DataTable dtProLine = blldevice.GetDeviceCARE_TYPE();
            this.cbxClassification.GetStore().DataSource = dtProLine;
            this.cbxClassification.GetStore().DataBind();
        }
        private void InitDeviceInfo(string strCAREID)
        {
            bllDevice blldevice = new bllDevice();
            EAMS_DEVICE_CARE_PLAN edctp = new EAMS_DEVICE_CARE_PLAN();
            // The lookup result replaces the new object. If it is null, the CARE_TYPE read two
            // lines below throws NullReferenceException.
            edctp = blldevice.GetDeviceCarePlanByCAREID(strCAREID);
            this.fpnlBasicInfo.SetValues(edctp);
            // CARE_TYPE is copied to the combo box text separately from SetValues, so the stored
            // classification appears in the combo box.
            this.cbxClassification.Text = edctp.CARE_TYPE;

        }
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllDevice blldevice = new bllDevice();

            EAMS_DEVICE_CARE_PLAN model = JSON.Deserialize<EAMS_DEVICE_CARE_PLAN>(this.hdnJson.Text);
            // The id comes from hdnGUID rather than from the JSON, so the update targets the plan
            // the page was opened for.
            model.GUID_ID = this.hdnGUID.Text;
            // The combo box's displayed text replaces any CARE_TYPE in the JSON, and a return of
            // -1 below is the only result reported as failure.
            model.CARE_TYPE = this.cbxClassification.SelectedItem.Text;
            if (blldevice.UpdateDeviceCarePlan(model) != -1)
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }

        }
    }
    public partial class DeviceCarePlanEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.Hidden hdnGUID;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.TextField txtDeviceName;
        protected global::Ext.Net.TextField txtDeviceNo;
        protected global::Ext.Net.ComboBox cbxClassification;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.DateField DateField5;
        protected global::Ext.Net.Button btnSave;
    }
}
