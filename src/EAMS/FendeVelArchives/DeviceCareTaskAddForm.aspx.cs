/*
 * Creates a device care task from individual form controls rather than from the hidden JSON. The
 * first request fills the care type combo box from GetDeviceCareTypeList. Save builds an
 * EAMS_DEVICE_CARE_TASK with a new GUID, the entered device details, cycle, dates and warning
 * text, and marks it enabled. It then passes the task to AddDeviceCareTask and writes the device
 * number into hdnPID when the insert succeeds.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareTaskAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (!X.IsAjaxRequest)
                {
                    InitDeviceAddForm();
                }
            }
        }

        private void InitDeviceAddForm()
        {
            bllDevice blldevice = new bllDevice();
            List<EAMS_DEVICE_CARE_TYPE> dtProLine = blldevice.GetDeviceCareTypeList();
            foreach (EAMS_DEVICE_CARE_TYPE eds in dtProLine)
                eds.CARE_NAME = eds.CARE_NAME;
            this.cbxDeviceCareType.GetStore().DataSource = dtProLine;
            this.cbxDeviceCareType.GetStore().DataBind();
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllDevice blldevice = new bllDevice();
            EAMS_DEVICE_CARE_TASK model = new EAMS_DEVICE_CARE_TASK();
            // A new GUID is generated for each save, so clicking Save twice sends two tasks with
            // different keys.
            model.GUID_ID = CommonHelper.GetGuid;
            model.DEVICE_NO = this.txtDeviceNo.Text;
            model.DEVICE_NAME = this.txtDeviceName.Text;
            // cbxClassification is declared as a TextField, so its raw text is stored as
            // DEVICE_TYPE.
            model.DEVICE_TYPE = this.cbxClassification.Text;
            // The display text of the chosen care type is stored, not the item's value.
            model.DEVICE_CARE_TYPE = this.cbxDeviceCareType.SelectedItem.Text;
            // The cycle is kept as entered text, and no numeric check is made here.
            model.DEVICE_CARE_CYCLE = this.txtINSPECTION_CARE_CYCLE.Text;
            // Both dates are parsed with Convert.ToDateTime, so empty or unparsable text throws
            // FormatException before the insert is attempted.
            model.LAST_DATE = Convert.ToDateTime(this.DateField4.Text);
            model.NEXT_DATE = Convert.ToDateTime(this.DateField5.Text);
            model.WARN_DATE = this.txtWARN_DATE.Text;
            // Every new task is saved as enabled with the value "1".
            model.ENABLE = "1";
            if (blldevice.AddDeviceCareTask(model) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // On success, the device number is written to hdnPID, and the DirectEvent response
                // carries the updated hidden field back to the page.
                this.hdnPID.Text = model.DEVICE_NO;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
    public partial class DeviceCareTaskAddForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.TextField txtDeviceName;
        protected global::Ext.Net.TextField txtDeviceNo;
        protected global::Ext.Net.TextField cbxClassification;
        protected global::Ext.Net.ComboBox cbxDeviceCareType;
        protected global::Ext.Net.TextField txtINSPECTION_CARE_CYCLE;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.DateField DateField5;
        protected global::Ext.Net.TextField txtWARN_DATE;
        protected global::Ext.Net.Button btnSave;
    }
}
