/*
 * Backs a page for recording device install and test entries. The first non-Ajax load fills
 * today's dates and builds the classification and department trees. A ledger grid lists devices
 * filtered by two hidden fields, and a detail grid lists the install-test rows of the device id
 * held in hdnEquipId. The client calls Add, Save and Delete as direct methods: Add fills and opens
 * the entry window, and Save writes its fields through the shared bllWorking field and keeps the
 * record key in txtPid. Save and Delete reload the detail grid after success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Data;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceInstallTest : System.Web.UI.Page
    {
        /// <summary>
        /// Business object shared by the detail grid loader, Delete and Save; the tree and ledger
        /// helpers declare local objects also named bll, which shadow this field inside those
        /// methods.
        /// </summary>
        ALSAREL.Core.Bussiness.EAMS.bllWorking bll = new ALSAREL.Core.Bussiness.EAMS.bllWorking();
        /// <summary>
        /// Read when the page object is created on each request; only the classification tree uses
        /// it, while Save reads the login user again itself.
        /// </summary>
        private string currentUser = new PageBase.LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first GET; postbacks and Ext.Net Ajax requests skip it, so they do
            // not reset the dates or rebuild the trees.
            if (!this.Page.IsPostBack)
            {
                if (!X.IsAjaxRequest)
                {
                    this.dfStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.dfEndDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.InitDeviceClassification();
                    this.InitDepartment();
                }

            }
        }

        // 初始化部门树
        private void InitDepartment()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDepartmentTree(tpnlInstitution.Root);
        }

        // 初始化设备分类树
        private void InitDeviceClassification()
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, currentUser);
        }

        /// <summary>
        /// 绑定设备台帐
        /// </summary>
        protected void InitgpnlEquip(object sender, StoreReadDataEventArgs e)
        {
            bllDevice bll = new bllDevice();
            // Both filters are the raw text of hidden fields, so an empty field passes an empty
            // string to the ledger query.
            List<EAM_DEVICE_INFO> dt = bll.GetDeviceLedger(this.hdnDeviceClassification.Text,this.hdnDepartment.Text);

            Store storedata = this.gpnlEquip.GetStore();
            storedata.DataSource = dt;
            storedata.DataBind();
        }

        protected void InitgpnlEquipDetail(object sender, StoreReadDataEventArgs e)
        {
            string id = this.hdnEquipId.Value.ToString();
            DataSet dt = bll.InitInstallTest(id);

            Store storedata = this.gpnlEquipDetail.GetStore();
            storedata.DataSource = dt;
            storedata.DataBind();
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (records.Length != 0)
            {
            }
        }

        [DirectMethod]
        public void Delete(string pId)
        {
            try
            {
                bool testi = bll.DeleteInstallTest(pId);
                if (testi)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>删除成功！</font>");
                    this.gpnlEquipDetail.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 查询添加窗口的值
        /// </summary>
        public void GetDeviceInfo()
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice bll_Device = new ALSAREL.Core.Bussiness.EAMS.bllDevice();
            EAM_DEVICE_INFO model = new EAM_DEVICE_INFO();
            model = bll_Device.GetDeviceInfoByPID(this.hdnEquipId.Text);
            // No device was found for the hidden id, so the user is asked to pick one and the
            // entry window stays closed.
            if (model == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请选择设备！</font>");
            }
            else
            {
                this.txtDeviceNo.Text = model.DEVICE_NO;
                this.txtDeviceName.Text = model.DEVICE_NAME;
                this.dfStartDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfEndDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.WinAdd.Show();
            }
        }

        [DirectMethod]
        public void Add()
        {
            // Reset runs first because GetDeviceInfo then fills the device number and name; in the
            // reverse order the reset would wipe them.
            this.fpnlEquipStartStopDetail.Reset();
            GetDeviceInfo();
            // An empty key tells Save to generate a new GUID instead of reusing the key of the
            // last saved record.
            this.txtPid.Text = "";
            this.gpnlEquipDetail.GetStore().Reload();
        }

        [DirectMethod]
        public void Save()
        {
            ALSAREL.Core.Model.EAM_DEVICE_INSTALL_TEST context = new ALSAREL.Core.Model.EAM_DEVICE_INSTALL_TEST();
            // The date fields and the type combo must hold parseable values, since these parses
            // run before the try below and are outside its failure alert.
            context.END_DATE = DateTime.Parse(this.dfEndDate.Text);
            context.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            context.DEVICE_ID = this.txtDeviceNo.Text;
            context.TYPE = decimal.Parse(this.cbxType.SelectedItem.Value);
            context.DEVICE_NAME = this.txtDeviceName.Text;
            // Empty key means a new record: after Add, txtPid is empty, so a new GUID is taken; a
            // second Save from the same window sends the key written back below.
            context.P_ID = (this.txtPid.Text == "" ?ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid: this.txtPid.Text);
            context.START_DATE = DateTime.Parse(this.dfStartDate.Text);
            context.REASON = this.txtReason.Text;
            context.REMARK = this.txtRemark.Text;
            // Writing the key back ties later saves from the same form to one P_ID.
            this.txtPid.Text = context.P_ID;
            try
            {
                bool testi = bll.SaveDeviceInstallTest(context);
                if (testi)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlEquipDetail.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            catch (Exception ex)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

    }
}
