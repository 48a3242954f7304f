/*
 * Edits an existing device care task whose id arrives as the CAREID query string. The first
 * request loads the task into the form panel, sets the care type combo box text, and then binds
 * the list of care types to that combo box. Save deserializes the form JSON from hdnJson and
 * replaces the care type with the combo box text. It then sets ENABLE to "1" and calls
 * UpdateDeviceCareTask.
 */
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
    public partial class DeviceCareTaskEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string strCAREID = Request.QueryString["CAREID"];

                // InitDeviceInfo runs before InitDeviceAddForm, so the stored care type text is
                // set before the combo box's list of items is bound.
                this.InitDeviceInfo(strCAREID);

                this.InitDeviceAddForm();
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

        private void InitDeviceInfo(string strCAREID)
        {
            bllDevice blldevice = new bllDevice();
            EAMS_DEVICE_CARE_TASK edctt = new EAMS_DEVICE_CARE_TASK();
            // The lookup result replaces the new object, so SetValues and the next line work on
            // the stored task. A null result makes the DEVICE_CARE_TYPE read throw
            // NullReferenceException.
            edctt = blldevice.GetDeviceCARE_TASK(strCAREID);
            this.fpnlBasicInfo.SetValues(edctt);
            this.cbxDeviceCareType.Text = edctt.DEVICE_CARE_TYPE;
        }//初始化设备基本信息
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // No id is set from a hidden field or the query string here. The task sent to
            // UpdateDeviceCareTask carries whatever GUID_ID the JSON contains.
            EAMS_DEVICE_CARE_TASK model = JSON.Deserialize<EAMS_DEVICE_CARE_TASK>(this.hdnJson.Text);
            // The combo box's Text property is saved as DEVICE_CARE_TYPE and replaces the value
            // from the JSON.
            model.DEVICE_CARE_TYPE = this.cbxDeviceCareType.Text;
            // Every edit saves the task as enabled, whatever ENABLE value the JSON held.
            model.ENABLE = "1";
            bllDevice blldevice = new bllDevice();
            // Only a return value of -1 is reported as failure.
            if (blldevice.UpdateDeviceCareTask(model) != -1)
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
    public partial class DeviceCareTaskEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.TextField txtGUID_ID;
        protected global::Ext.Net.TextField txtDeviceName;
        protected global::Ext.Net.TextField txtDeviceNo;
        protected global::Ext.Net.TextField cbxClassification;
        protected global::Ext.Net.ComboBox cbxDeviceCareType;
        protected global::Ext.Net.DateField DateField4;
        protected global::Ext.Net.DateField DateField5;
        protected global::Ext.Net.TextField txtWARN_DATE;
        protected global::Ext.Net.Button btnSave;
    }
}
