/*
 * Records a new fault against a device in a dialog. Choosing a device writes its id into
 * hdnDeviceID and reloads storeFaulty, whose read handlers fetch the faults for that id. Choosing
 * a fault then copies its stored description, reason and handling text into the editable areas.
 * Saving gathers the form into one EAM_FAULT_RECORD with a fresh GUID, the login user and the
 * current time, and hands it to bllFault.addEAM_FaultyRecord.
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
    public partial class FaultAddPage : System.Web.UI.Page
    {
        bllFault _bllFault = new bllFault();
        bllDevice _bllDevice = new bllDevice();  
        EAM_FAULT_RECORD FaultyRecord = new EAM_FAULT_RECORD();

        protected void Page_Load(object sender, EventArgs e)
        {
            // SORT_ID is read on every request, postbacks included, and a missing SORT_ID makes
            // ToString throw.
            hdnSortID.Text = Request.QueryString["SORT_ID"].ToString();
            // Event subscriptions do not carry over between requests, so the handler is reattached
            // on each load. Without it, a device choice would not refresh the fault list.
            this.wucChooseDevice.SelectChanged += new UserControls.Device.wucChooseDevice.SelectChangedHandle(wucChooseDevice_SelectChanged);
        }

        private void wucChooseDevice_SelectChanged(object sender, UserControls.Device.wucChooseDevice.SelectChangeEventArgs e)
        {
            hdnDeviceID.Text = e.DeviceId;
            // Reload makes storeFaulty_ReadData run, which queries with the id just stored.
            this.storeFaulty.Reload();
        }

        //保存记录
        protected void btnDangerSave_Click(object sender, EventArgs e)
        {
            FaultyRecord.P_ID = CommonHelper.GetGuid;
            FaultyRecord.SORT_ID = hdnSortID.Text;
            FaultyRecord.DEVICE_ID = this.wucChooseDevice.Value;
            FaultyRecord.DEVICE_NAME = this.wucChooseDevice.Text;
            FaultyRecord.FAULTY_ID = this.cbxFAULTY_ID.SelectedItem.Value;
            FaultyRecord.FAULTY_NAME=this.cbxFAULTY_ID.SelectedItem.Text;
            // All three dates go through Convert.ToDateTime, so each field must hold a parseable
            // date; empty text throws FormatException.
            FaultyRecord.START_DATE = Convert.ToDateTime(this.dateSTART_DATE.Text);
            FaultyRecord.END_DATE = Convert.ToDateTime(this.dateEND_DATE.Text);
            FaultyRecord.FAULTY_DSCR = this.txtFAULTY_DSCR.Text;
            FaultyRecord.FAULTY_REASON = this.txtFAULTY_REASON.Text;
            FaultyRecord.FAULTY_HANDLE = this.txtFAULTY_HANDLE.Text;
            FaultyRecord.HANDLE_USER = this.txtHANDLE_USER.Text;
            FaultyRecord.HANDLE_DATE = Convert.ToDateTime(this.dateHANDLE_DATE.Text);
            FaultyRecord.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            FaultyRecord.CREATE_DATE = DateTime.Now;
            //状态
            FaultyRecord.STATUS = decimal.Parse(this.cbxState.SelectedItem.Value);

            // Any count above zero counts as saved, and on success the script closes the parent's
            // top window.
            if (_bllFault.addEAM_FaultyRecord(FaultyRecord) > 0)
            {
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
                X.Msg.Alert("提示", "保存成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
            
        }

        #region 联动
        //故障名称
        protected void storeFaulty_Load(object sender, EventArgs e)
        {
            StoreFaultyBind();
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
            EAM_FAULT _EAM_FAULT=_bllFault.getEAM_FaultyByPID(PID);
            this.txtFAULTY_DSCR.Text = _EAM_FAULT.FAULTY_DSCR;
            this.txtFAULTY_REASON.Text = _EAM_FAULT.FAULTY_REASON;
            this.txtFAULTY_HANDLE.Text = _EAM_FAULT.FAULTY_HANDLE;
        }
        #endregion
    }
}
