/*
 * Lists pending repair applications in a grid and lets the client complete one. The grid store's
 * read event loads all applications. The CompleteDeviceRepairPerson direct method copies one
 * application's columns into a new repair record and inserts it. Only after that insert succeeds
 * does it delete the application and reload the grid, so a completed application moves from the
 * pending list to the records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Tools = ALSAREL.Component.Tools.DotNetCode.CommonHelper;


namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceRepairPerson : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

            }

        }

        protected void LoadDeviceRepairPerson(object sender, StoreReadDataEventArgs e)
        {
            bllDevice objbllDevice = new bllDevice();
            List<EAMS_DEVICE_REPAIR_APPLY> DeviceRepairPerson = objbllDevice.GetDeviceRepairApply();
            Store store = this.tpnlDeviceRepairPerson.GetStore();
            store.DataSource =DeviceRepairPerson;
            store.DataBind();
        }
        [DirectMethod]
        public void CompleteDeviceRepairPerson(string GUIDID)
        {
            bllDevice objbllDevice = new bllDevice();
            DataTable DeviceRepairPerson = objbllDevice.GetDeviceRepairApply(GUIDID);
            EAMS_DEVICE_REPAIR_RECORD model = new EAMS_DEVICE_REPAIR_RECORD();
            model.GUID_ID = Tools.GetGuid;
            // At least one row must exist for GUIDID, and columns are read by position, not name;
            // columns 8 and 9 are not copied, and the modify fields take the current user and time
            // instead.
            DataRow dr = DeviceRepairPerson.Rows[0];
            model.DEVICE_NO =dr[1].ToString();
            model.DEVICE_NAME = dr[2].ToString();
            model.REPAIR_TYPE = dr[3].ToString();
            model.REPAIR_LEVEL = dr[4].ToString();
            model.REMARK= dr[5].ToString();
            model.CREATE_USER = dr[6].ToString();
            // The creation date goes through its string form, so it is parsed back with the
            // current culture's date format.
            model.CREATE_DATE = Convert.ToDateTime(dr[7].ToString());
            model.MODIFY_USER = new LoginUserInfo().UserID;
            model.MODIFY_DATE = DateTime.Now;
            model.ENABLE = dr[10].ToString();
            

            if (objbllDevice.CompleteDeviceRepairPerson(model) != -1)
            {
                objbllDevice.DeleteDeviceRepairApplys((GUIDID));
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.tpnlDeviceRepairPerson.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
           
        }
    
    }
}
