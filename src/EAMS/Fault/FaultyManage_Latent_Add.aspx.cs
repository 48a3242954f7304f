/*
 * Records a fault occurrence for a chosen device under the sort given by SORT_ID in the query
 * string. The fault code combo is filled from the full fault list whenever its store loads or
 * reads. Save builds an EAM_FAULT_RECORD with a new GUID, converts the date fields from text and
 * parses the status, then inserts it through bllFault. Unlike the other add pages, it leaves the
 * window open after saving.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultLatentAddPage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();
        private bllDevice _bllDevice= new bllDevice();
        private EAM_FAULT_RECORD FaultyRecord = new EAM_FAULT_RECORD();

        protected void Page_Load(object sender, EventArgs e)
        {
                    // Copied into a hidden field on every load so the save postback still carries
                    // the sort id; a missing SORT_ID parameter makes ToString throw.
                    hdnSortID.Text = Request.QueryString["SORT_ID"].ToString();
        }
               
        protected void btnDangerSave_Click(object sender, EventArgs e)
        {
            FaultyRecord.P_ID = CommonHelper.GetGuid;
            FaultyRecord.SORT_ID = hdnSortID.Text;
            // The device id and display name both come from the device chooser control.
            FaultyRecord.DEVICE_ID = wucChooseDevice.Value;
            FaultyRecord.DEVICE_NAME = wucChooseDevice.Text;
            // The combo must have a value, since ToString is called on it directly.
            FaultyRecord.FAULTY_ID = cbxFAULTY_ID.Value.ToString();
            // Date text is converted with Convert.ToDateTime, so text it cannot parse throws
            // FormatException before anything is saved.
            FaultyRecord.START_DATE = Convert.ToDateTime(dateSTART_DATE.Text);
            FaultyRecord.END_DATE = Convert.ToDateTime(dateEND_DATE.Text);
            FaultyRecord.FAULTY_DSCR = txtFAULTY_DSCR.Text;
            FaultyRecord.FAULTY_REASON = txtFAULTY_REASON.Text;
            FaultyRecord.FAULTY_HANDLE = txtFAULTY_HANDLE.Text;
            FaultyRecord.HANDLE_USER = txtHANDLE_USER.Text;
            FaultyRecord.HANDLE_DATE = Convert.ToDateTime(dateHANDLE_DATE.Text);
            FaultyRecord.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            FaultyRecord.CREATE_DATE = DateTime.Now;
            // The selected status value must parse as a decimal.
            FaultyRecord.STATUS = Decimal.Parse(cbxState.SelectedItem.Value);
            // Only a result above 0 counts as success.
            if (_bllFault.addEAM_FaultyRecord(FaultyRecord) > 0)
            {
                X.Msg.Alert("提示", "保存成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
        }
      

        /// <summary>
        /// The Load and ReadData handlers bind the same full fault list, so first display and later
        /// reloads show the same data.
        /// </summary>
        protected void storeFaulty_Load(object sender, EventArgs e)
        {
            StoreFaultyBind();
        }
        protected void storeFaulty_ReadData(object sender, StoreReadDataEventArgs e)
        {
            StoreFaultyBind();
        }

        private void StoreFaultyBind()
        {
          
            storeFaulty.DataSource = _bllFault.getEAM_Faulty();
            storeFaulty.DataBind();
        }
        
    }
}
