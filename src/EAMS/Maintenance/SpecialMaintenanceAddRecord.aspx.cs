/*
 * Adds a maintenance record for an existing unit. LoadUNIT fills the unit combo with all units on
 * both store Load and ReadData. btnRecordSave_Click builds an EAM_UNIT_RECORD from the form and
 * inserts it. Two DirectChange handlers show or hide the handle and result fields.
 */
using System;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SpecialMaintenanceAddRecord : System.Web.UI.Page
    {

        private ALSAREL.Core.Bussiness.EAMS.bllUnit _bllUnit = new ALSAREL.Core.Bussiness.EAMS.bllUnit();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void StoreLoadUNIT_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadUNIT();
        }
        protected void StoreLoadUNIT_Load(object sender, EventArgs e)
        {
            LoadUNIT();
        }
        public void LoadUNIT()
        {
            StoreLoadUNIT.DataSource = _bllUnit.getAllEAM_UNIT();
            StoreLoadUNIT.DataBind();
        }
        protected void btnRecordSave_Click(object sender, EventArgs e)
        {
            EAM_UNIT_RECORD recordObj = new EAM_UNIT_RECORD();
            recordObj.P_ID = CommonHelper.GetGuid;
            recordObj.UNIT_ID = cbxUNIT_NAME.SelectedItem.Value;
            // The class and handled values go through Convert.ToInt32, which throws on a
            // non-integer value. Hidden text areas are still read and saved with whatever text
            // they hold.
            recordObj.RECORD_CLASS = Convert.ToInt32(cbxRecordClass.SelectedItem.Value);
            recordObj.RECORD_ISHANDLE = Convert.ToInt32(cbxIsHandle.SelectedItem.Value);
            recordObj.RECORD_CONTENT = txtRecordContent.Text;
          
            recordObj.RECORD_HANDLE = txtRecordHandle.Text;
            recordObj.RECORD_RESULT = txtRecordResult.Text;
            recordObj.REMARK = txtRemark.Text;
            recordObj.CREATE_DATE = DateTime.Now;
            recordObj.CREATE_USER = new PageBase.LoginUserInfo().UserID;


            if (_bllUnit.addEAM_UNIT_RECORD(recordObj) > 0)
            {
                X.Msg.Alert("提示", "新记录添加成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "添加失败！").Show();
              
            }
        }
        protected void cbxRecordClass_DirectChange(object sender, DirectEventArgs e)
        {
            // A class value of "0" hides both the handle and result fields; any other value shows
            // only the handle field and leaves the result field to the handled combo.
            if (cbxRecordClass.SelectedItem.Value == "0")
            {
                txtRecordHandle.Hidden=true;
                txtRecordResult.Hidden = true;
            }
            else
            {
                txtRecordHandle.Hidden = false;
            }
        }


        protected void cbxIsHandle_DirectChange(object sender, DirectEventArgs e)
        {
            // A handled value of "0" hides the result field and any other value shows it; this
            // handler does not look at the record class.
            if (cbxIsHandle.SelectedItem.Value == "0")
            {
                txtRecordResult.Hidden = true;
            }
            else
            {
                txtRecordResult.Hidden = false;
            }
        }
    }
}
