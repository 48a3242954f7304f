/*
 * Edits one device care category identified by the CAREID query string. On the first, non-Ajax
 * request the stored category is fetched and its properties are pushed into the form panel. When
 * Save is clicked, the form's values arrive as JSON in the hidden hdnJson field. They are
 * deserialized into a category object, stamped with the current user and time as modifier, given
 * creation details, and passed to UpdateDeviceCareClassify. The query string is read again during
 * the save, so CAREID must still be in the page URL when the DirectEvent fires.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceCareClassifyEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the initial page request fills the form. DirectEvent requests skip this block,
            // so values the user has edited are not overwritten.
            if (!X.IsAjaxRequest)
            {
                string strNO = Request.QueryString["CAREID"];
                this.InitDeviceInfo(strNO);
            }
        }
        private void InitDeviceInfo(string strCAREID)
        {
            bllDevice blldevice = new bllDevice();
            EAMS_DEVICE_CARE_TYPE edct = new EAMS_DEVICE_CARE_TYPE(); ;
            // The newly constructed object is replaced by the lookup result, so SetValues receives
            // whatever GetDeviceCareClassifyByCAREID returns for the id.
            edct = blldevice.GetDeviceCareClassifyByCAREID(strCAREID);
            this.fpnlBasicInfo.SetValues(edct);
        }
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson must already hold the form's values as JSON when the event fires. Properties
            // missing from the JSON keep their default values in edct.
            EAMS_DEVICE_CARE_TYPE edct = JSON.Deserialize<EAMS_DEVICE_CARE_TYPE>(this.hdnJson.Text);
            edct.MODIFY_USER = new LoginUserInfo().UserID;
            edct.MODIFY_DATE = System.DateTime.Now;
            // Creator and creation date are kept from the stored category; they are set to the
            // current user and time only when no stored category is found.
            EAMS_DEVICE_CARE_TYPE stored = new bllDevice().GetDeviceCareClassifyByCAREID(Request.QueryString["CAREID"]);
            if (stored != null)
            {
                edct.CREATE_USER = stored.CREATE_USER;
                edct.CREATE_DATE = stored.CREATE_DATE;
            }
            else
            {
                edct.CREATE_USER = new LoginUserInfo().UserID;
                edct.CREATE_DATE = System.DateTime.Now;
            }
            bllDevice blldevice = new bllDevice();
            // Only a return value of -1 counts as failure; any other number, including 0, shows
            // the success message.
            if (blldevice.UpdateDeviceCareClassify(edct) != -1)
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            else
            {
               ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
    public partial class DeviceCareClassifyEditForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Button btnSave;
    }
}
