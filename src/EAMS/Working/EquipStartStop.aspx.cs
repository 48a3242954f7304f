/*
 * Records start and stop events for devices chosen through a device classification tree and a
 * department tree, both built on the first full load. The hidden fields hdnDeviceClassification
 * and hdnDepartment filter the equipment grid, while hdnEquipId selects the device whose running
 * records fill the detail grid and whose data GetDeviceInfo loads. Add resets the form, fills it
 * from that device and opens the window. Save builds a running record from the form, gives it a
 * new GUID or reuses the ID in txtPid, and then reloads both grids. The reason drop-down is filled
 * from dictionary entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Net.Mail;
using Ext.Net;
using System.Web.UI;
using System.Xml.Linq;
using System.Web.Services;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetJson;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class EquipStartStop : PageBase
    {
        bllWorking bll = new bllWorking();
        /// <summary>
        /// The user ID is read when the page instance is created and is passed when the
        /// classification tree is built.
        /// </summary>
        string currentUser = new LoginUserInfo().UserID;
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                if (X.IsAjaxRequest == false)
                {
                    this.dfActualDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.dfPlanDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    // Both trees are built only on the first load that is neither a postback nor
                    // Ajax.
                    InitDeviceClassification();
                    InitDepartment();
                }
            }
        }       
        #endregion
        #region 左侧菜单Tree
        private void InitDepartment()
        {
            // This local bllDeviceClassification hides the page's bll field inside the method.
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDepartmentTree(this.tpnlInstitution.Root);
        }
        private void InitDeviceClassification()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitClassifiedDeviceTree(this.tpnlDeviceClassification.Root, currentUser);
        }
        #endregion
        #region 左侧菜单选择之后查询数据
        protected void InitgpnlEquip(object sender, StoreReadDataEventArgs e)
        {
            // Both hidden values are passed as they stand, so a tree that has no selection sends
            // whatever its hidden field holds.
            DataSet ds = bll.InitEquip(this.hdnDeviceClassification.Text, this.hdnDepartment.Text);
            Store store = this.gpnlEquip.GetStore();
            store.DataSource = ds;
            store.DataBind();
        }
        #endregion
        #region 左侧菜单选择Node获取数据之后加载到设备详细开停单的表格中
        protected void InitgpnlEquipDetail(object sender, StoreReadDataEventArgs e)
        {
            string id = this.hdnEquipId.Value.ToString();
            DataSet ds = bll.InitEquipDetail(id);
            Store store = this.gpnlEquipDetail.GetStore();
            store.DataSource = ds;
            store.DataBind();
        }
        #endregion

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            Dictionary<string, string>[] result = JSON.Deserialize<Dictionary<string, string>[]>(values);

            if (result.Length > 0)
            {
              
            }
        }

        #region 删除详细
        [Ext.Net.DirectMethod]
        public void Delete(string pId)
        {
            try
            {

                // The running record is deleted through DeleteDeviceRunning by pId and the current
                // hdnEquipId, and on success both grids reload.
                bool res = bll.DeleteDeviceRunning(pId, hdnEquipId.Text);
                if (res == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>删除成功！</font>");
                    this.gpnlEquip.GetStore().Reload();
                    this.gpnlEquipDetail.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
            catch (Exception)
            {
            }

        }
        #endregion
        #region  获取设备基本资料,并显示
        public void GetDeviceInfo()
        {
            bllDevice allBll = new bllDevice();
            EAM_DEVICE_INFO deviceInfoVM = new EAM_DEVICE_INFO();
            // The device is looked up by hdnEquipId; a null result shows an alert and the add
            // window stays closed.
            deviceInfoVM = allBll.GetDeviceInfoByPID(this.hdnEquipId.Text);
            if (deviceInfoVM == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请选择设备！</font>");

            }
            else
            {
                this.txtDeviceNo.Text = deviceInfoVM.DEVICE_NO;
                this.txtDeviceName.Text = deviceInfoVM.DEVICE_NAME;
                // A null, empty or "0" running status preselects type "1", and any other status
                // preselects "0"; for example, running status "1" gives type "0".
                if (deviceInfoVM.RUNNING_STATUS == "0" || deviceInfoVM.RUNNING_STATUS == "" || deviceInfoVM.RUNNING_STATUS == null)
                {
                    this.sbxType.Text = "1";
                }
                else
                {
                    this.sbxType.Text = "0";
                }

                this.dfPlanDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfActualDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // The window opens only after a device is found and the form is filled.
                this.WinAdd.Show();
            }

            #endregion
        }


            #region 开停机原因下拉框
            protected void initDeviceStartStopReason(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary dictionaryBll = new bllDictionary();
            // The options are the dictionary rows looked up by these two names.
            DataTable dt = dictionaryBll.GetDictionary("EAM_DEVICE_RUNNING_RECORD", "STARTSTOP_REASON");
            Store store = this.sbxReason.GetStore();
            store.DataSource = dt;
            store.DataBind();

        }
        #endregion
        #region 添加	
        [Ext.Net.DirectMethod]
        public void Add()
        {
            
            // The form is reset first so the values GetDeviceInfo writes next are not cleared, and
            // txtPid is emptied afterwards so the next Save creates a new GUID.
            this.fpnlEquipStartStopDetail.Reset(false);
            this.GetDeviceInfo();
            this.txtPid.Text = "";
            this.gpnlEquipDetail.GetStore().Reload();

        }

        #endregion
        #region 保存
        [Ext.Net.DirectMethod]
        public void Save()
        {
            EAM_DEVICE_RUNNING_RECORD vm = new EAM_DEVICE_RUNNING_RECORD();
            vm.ACTUAL_DATE = DateTime.Parse(this.dfActualDate.Text);//实际日期
            vm.CREATE_USER = new LoginUserInfo().UserID;//操作人
            // DEVICE_ID is taken from the device number shown in the form, not from hdnEquipId.
            vm.DEVICE_ID = this.txtDeviceNo.Text;//设备编号
            vm.TYPE = decimal.Parse(this.sbxType.SelectedItem.Value);//类型
            vm.DEVICE_NAME = this.txtDeviceName.Text;//设备名称
            // An empty txtPid gives the record a new GUID, and otherwise the ID of the record
            // being edited is kept.
            vm.P_ID = this.txtPid.Text == "" ? CommonHelper.GetGuid : this.txtPid.Text;//单据ID
            vm.PLAN_DATE = DateTime.Parse(this.dfPlanDate.Text);//计划日期
            // REASON stores the text shown in the reason drop-down.
            vm.REASON = this.sbxReason.Text;//原因
            vm.REMARK = this.txtRemark.Text;//备注
            // Writing P_ID back into txtPid makes a repeated Save send the same P_ID.
            this.txtPid.Text = vm.P_ID;
            try
            {

                bool res = bll.SaveDeviceRunning(vm);
                if (res == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlEquip.GetStore().Reload();
                    this.gpnlEquipDetail.GetStore().Reload();
                    // The window is hidden only on success; an exception or a false result leaves
                    // it open and shows a red alert.
                    this.WinAdd.Hidden = true;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            catch (Exception)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion
    }
}
