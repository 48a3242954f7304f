/*
 * Edits an existing fault record in a dialog. On the first GET it takes P_ID and DeviceID from the
 * query string, binds that device's fault list into storeFaulty and fills the form from the stored
 * record. Picking another fault copies its text into the text areas, as on the add page. Saving
 * builds a record keyed by the hidden P_ID from the form and passes it to
 * bllFault.updateEAM_FaultyRecord.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetExcel;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultEditPage : System.Web.UI.Page
    {
         bllDevice _bllDevice = new bllDevice();
         bllFault _bllFault = new bllFault();
       
        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, so postbacks keep what the user
            // changed. Both query keys must be present or ToString throws.
            if (!IsPostBack)
            {
                
                hdnPId.Text= Request.QueryString["P_ID"].ToString();
                hdnDeviceID.Text = Request.QueryString["DeviceID"].ToString();
                loadFaultyRecordeByID(hdnPId.Text);
            }
        }

        //故障名称
        protected void storeFaulty_ReadData(object sender, StoreReadDataEventArgs e)
        {
            StoreFaultyBind();
        }

        private void StoreFaultyBind()
        {
            storeFaulty.DataSource = _bllFault.getEAM_Faulty(hdnDeviceID.Text);
            storeFaulty.DataBind();
        }

        //联动
        protected void cbxFAULTY_ID_DirectChange(object sender, DirectEventArgs e)
        {
            string PID = this.cbxFAULTY_ID.SelectedItem.Value;
            EAM_FAULT _EAM_FAULT = _bllFault.getEAM_FaultyByPID(PID);
            this.txtFAULTY_DSCR.Text = _EAM_FAULT.FAULTY_DSCR;
            this.txtFAULTY_REASON.Text = _EAM_FAULT.FAULTY_REASON;
            this.txtFAULTY_HANDLE.Text = _EAM_FAULT.FAULTY_HANDLE;
        }

        private void loadFaultyRecordeByID(string p_id)
        {
            // Binding the store first gives the combo the list from which its stored FAULTY_ID is
            // picked.
            StoreFaultyBind();

            EAM_FAULT_RECORD FaultyRecord = _bllFault.getEAM_FaultyRecordByPID(p_id);
            
            this.txtDeviceId.Text = FaultyRecord.DEVICE_ID ;
            this.txtDeviceName.Text = FaultyRecord.DEVICE_NAME ;
            this.cbxFAULTY_ID.Value = FaultyRecord.FAULTY_ID;
            this.dateSTART_DATE.SetValue(FaultyRecord.START_DATE);
            this.dateEND_DATE.SetValue(FaultyRecord.END_DATE);
            this.txtFAULTY_DSCR.Text = FaultyRecord.FAULTY_DSCR;
            this.txtFAULTY_REASON.Text = FaultyRecord.FAULTY_REASON;
            this.txtFAULTY_HANDLE.Text = FaultyRecord.FAULTY_HANDLE;
            this.txtHANDLE_USER.Text = FaultyRecord.HANDLE_USER;
            this.dateHANDLE_DATE.SetValue(FaultyRecord.HANDLE_DATE);
            // STATUS is a decimal, so it is turned into a string to match the combo's values; save
            // parses it back with decimal.Parse.
            this.cbxState.Value = FaultyRecord.STATUS.ToString();
        }
        protected void btnFaultyRecordeEditSave_Click(object sender, EventArgs e)
        {
            // Only the key and the fields set below are filled. Device id and name and the
            // creation fields stay at their defaults in this object.
            EAM_FAULT_RECORD FaultyRecord = new EAM_FAULT_RECORD();
            FaultyRecord.P_ID=hdnPId.Text;
            FaultyRecord.FAULTY_ID = this.cbxFAULTY_ID.SelectedItem.Value;
            FaultyRecord.FAULTY_NAME = this.cbxFAULTY_ID.SelectedItem.Text;
            FaultyRecord.START_DATE = Convert.ToDateTime(this.dateSTART_DATE.Text);
            // An empty end or handling date leaves that property at its default instead of
            // throwing, unlike the add page, which parses all three. The start date is still
            // required.
            if (!string.IsNullOrEmpty(this.dateEND_DATE.Text))
            {
                FaultyRecord.END_DATE = Convert.ToDateTime(this.dateEND_DATE.Text);
            }
            FaultyRecord.FAULTY_DSCR = this.txtFAULTY_DSCR.Text;
            FaultyRecord.FAULTY_REASON = this.txtFAULTY_REASON.Text;
            FaultyRecord.FAULTY_HANDLE = this.txtFAULTY_HANDLE.Text;
            FaultyRecord.HANDLE_USER = this.txtHANDLE_USER.Text;
            if (!string.IsNullOrEmpty(this.dateHANDLE_DATE.Text))
            {
                FaultyRecord.HANDLE_DATE = Convert.ToDateTime(this.dateHANDLE_DATE.Text);
            }
            FaultyRecord.STATUS = decimal.Parse(this.cbxState.SelectedItem.Value);

            // A positive count closes the parent's top window, while zero or less only shows the
            // failure alert.
            if (_bllFault.updateEAM_FaultyRecord(FaultyRecord) > 0)
            {
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
                X.Msg.Alert("提示", "保存成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
           
        }
    }
}
