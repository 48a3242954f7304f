/*
 * Drives the spare-part edit form. On first load it fills the type combo and device tree, then
 * either loads an existing part named by ObjectID or proposes the next sequence number. The hidden
 * attachment ID is the switch: empty means Save adds and code validation has no record to compare
 * against; filled means Save updates that record. Linked devices travel as one comma-joined string
 * between the dropdown and the business layer.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartEdit : PageBase
    {
        bllSparePart _bllSparePart = new bllSparePart();
        string currentUserId = new LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                //types
                this.cbxAttachmentType.GetStore().DataSource = _bllSparePart.GetTypes();

                this.InitDeviceTree();

                if (Request["ObjectID"] != null)
                {
                    // Keeping the ID in a hidden field lets later DirectMethod calls, which skip
                    // this branch, know which record is being edited.
                    this.hdnAttachmentID.Text = Request["ObjectID"].ToString();
                    this.SetForm(this.hdnAttachmentID.Text);
                }
                else
                {
                    nfdSEQ.Value = _bllSparePart.GetNewSeqNo();
                }
            }
        }

        [DirectMethod]
        public void Save(string jsonData)
        {
            // The client sends the form values as JSON, which are deserialized straight into the
            // model.
            EAM_ATTACHMENT_INFO model = JSON.Deserialize<EAM_ATTACHMENT_INFO>(jsonData);

            // UnderlyingValue holds the chosen device IDs, not the names shown in the field.
            string deviceString = this.ddfDevice.UnderlyingValue;

            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;

            bool isSuccess = string.IsNullOrEmpty(hdnAttachmentID.Text) ? _bllSparePart.Add(model, deviceString) : _bllSparePart.Update(model, deviceString);

            if (isSuccess)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        protected void CheckField(object sender, RemoteValidationEventArgs e)
        {
            TextField txt = (TextField)sender;

            // The current record's ID goes along with the typed code, so the check can tell the
            // part's own code apart from another part's.
            if (_bllSparePart.CheckSparePartNo(hdnAttachmentID.Text, txt.Text))
            {
                e.Success = true;
            }
            else
            {
                e.Success = false;
                e.ErrorMessage = "编码已存在";
            }
        }

        private void SetForm(string attachmentID)
        {
            EAM_ATTACHMENT_INFO model = _bllSparePart.GetOneByID(attachmentID);
            if (model != null)
            {
                this.fpnlSparePart.SetValues(model);

                DataTable dt = _bllSparePart.GetAttachmentDevices(model.ATTACHMENT_ID);
                string deviceCode = "";
                string deviceName = "";
                // Devices are joined in row order; rows (D1, Pump) and (D2, Fan) give "D1,D2" as
                // the value and "Pump,Fan" as the displayed text.
                foreach (DataRow dr in dt.Rows)
                {
                    if (deviceCode.Length > 0)
                        deviceCode += ",";
                    deviceCode += dr["DEVICE_ID"].ToString();

                    if (deviceName.Length > 0)
                        deviceName += ",";
                    deviceName += dr["DEVICE_NAME"].ToString();
                }
                this.ddfDevice.SetValue(deviceCode, deviceName);
            }
        }

        private void InitDeviceTree()
        {
            _bllSparePart.InitClassifiedDeviceTree(tpnlDevice.Root, currentUserId);
        }
    }
}
