/*
 * Backs a maintenance page where a user picks a device and manages that device's seals and, for
 * each seal, its discharge records. The selected device ID in hdnDeviceID and seal ID in hdSealID
 * drive both grid stores. InitStore loads seals for the device and InitStoreDisCharge loads
 * discharges for the device and seal, and each one switches the action buttons through IniBtn. Add
 * and edit handlers fill an edit window from the business layer, and save handlers rebuild an
 * entity from the form, persist it and then reload the affected grids. GetDeviceInfo runs before
 * either window is shown so its device fields match the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class SealUp : PageBase
    {
        #region 业务层实例
        /// <summary>
        /// These business-layer instances are shared by all handlers of one page instance: the
        /// first serves seal loads, saves and deletes, and the second serves discharge records.
        /// </summary>
        bllSealUp _bllSealUp = new bllSealUp();
        bllDischarge _bllDisCharge = new bllDischarge();
        #endregion

        /// <summary>
        /// This is evaluated when the page object is built, so the logged-in user's ID is read once
        /// per request; only the device classification tree uses it.
        /// </summary>
        private string currentUser = (new LoginUserInfo()).UserID;
        

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                //初始化设备分类
                InitDeviceClassification();
                //初始化部门
                InitDepartment();
                // Passing true disables every seal and discharge button until a device is selected
                // and a store read enables them.
                IniBtn(true);
            }
        }
        #region 初始化设备分类
        /// <summary>
        /// 初始化设备管理列表
        /// </summary>
        private void InitDeviceClassification()
        {
            bllDeviceClassification BLLDeviceClass = new bllDeviceClassification();

            // Fills the tree's root node with classified devices, scoped by currentUser.
            BLLDeviceClass.InitClassifiedDeviceTree(this.tpnlDeviceClassification.Root, this.currentUser);

        }
        #endregion

        #region 初始化部门
        /// <summary>
        /// 初始化部门树
        /// </summary>
        private void InitDepartment()
        {
            bllDeviceClassification BLLDeviceClass = new bllDeviceClassification();
            BLLDeviceClass.InitDepartmentTree(this.tpnlInstitution.Root);
        }
        #endregion

        #region 获取设备详细信息
        /// <summary>
        /// Looks up the device by the ID in hdnDeviceID and copies its number and name into the
        /// display fields of both the seal window and the discharge window, so either window can be
        /// opened afterwards.
        /// </summary>
        public void GetDeviceInfo()
        {
            bllDevice BLLDevice = new bllDevice();
            EAM_DEVICE_INFO DeviceEntity = new EAM_DEVICE_INFO();
            DeviceEntity = BLLDevice.GetDeviceInfoByPID(this.hdnDeviceID.Text);
            this.dpfDeviceNo.Text = DeviceEntity.DEVICE_NO;
            this.dpfDeviceName.Text = DeviceEntity.DEVICE_NAME;
            this.dpfDeviceNoDis.Text = DeviceEntity.DEVICE_NO;
            this.dpfDeviceNameDis.Text = DeviceEntity.DEVICE_NAME;
        }
        #endregion

        #region 按钮可操作性初始化
        /// <summary>
        /// The argument is written straight to Disabled: true disables all seven seal and discharge
        /// buttons and false enables them.
        /// </summary>
        public void IniBtn(bool CanUse)
        {
            this.btnAddSeal.Disabled = CanUse;
            this.btnEditSeal.Disabled = CanUse;
            this.btnDeleteSeal.Disabled = CanUse;
            this.btnAddSealDischarge.Disabled = CanUse;
            this.btnAddDisCharge.Disabled = CanUse;
            this.btnEditDisCharge.Disabled = CanUse;
            this.btnDeleteDisCharge.Disabled = CanUse;
        }
        #endregion

        #region Store相关
        /// <summary>
        /// With no device in hdnDeviceID, an empty list is bound and the buttons are disabled;
        /// otherwise the device's seals are bound and the buttons are enabled.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            List<EAM_SEALUP> lstSealUp = new List<EAM_SEALUP>();
            if (!string.IsNullOrEmpty(this.hdnDeviceID.Value.ToString()))
            {
                lstSealUp = this._bllSealUp.GetListByDevice(this.hdnDeviceID.Value.ToString());
                IniBtn(false);
            }
            else
            {
                IniBtn(true);
            }
            Store Store = this.gpnl.GetStore();
            Store.DataSource = lstSealUp;
            Store.DataBind();
           
        }

        /// <summary>
        /// Both a device ID and a seal ID are needed; if either is empty, an empty list is bound
        /// and the discharge grid is cleared.
        /// </summary>
        protected void InitStoreDisCharge(object sender, StoreReadDataEventArgs e)
        {
            if (string.IsNullOrEmpty(this.hdnDeviceID.Value.ToString())||
                string.IsNullOrEmpty(this.hdSealID.Value.ToString()))
            {
                List<EAM_SEALUP_DISCHARGE> lstSealDischarge = new List<EAM_SEALUP_DISCHARGE>();
                Store storeDisCharge = this.gpnlDisCharge.GetStore();
                storeDisCharge.DataSource = lstSealDischarge;
                storeDisCharge.DataBind();
                // Buttons are disabled here only when a seal ID is set but the device ID is empty;
                // with no seal ID, the button state left by InitStore is kept.
                if (!string.IsNullOrEmpty(this.hdSealID.Value.ToString()))
                    IniBtn(true);
            }
            else
            {
                // Discharge rows come back as a DataTable rather than an entity list, and binding
                // them enables the buttons.
                System.Data.DataTable lstSealDischarge = _bllDisCharge.GetTableListByDevice(this.hdnDeviceID.Value.ToString(), this.hdSealID.Value.ToString());
                Store storeDisCharge = this.gpnlDisCharge.GetStore();
                storeDisCharge.DataSource = lstSealDischarge;
                storeDisCharge.DataBind();
                IniBtn(false);
            }
        }
        #endregion 

        #region 封条&阻燃阀新增编辑删除保存
        protected void btnAddSeal_Event(object sender, DirectEventArgs e)
        {
            // Reset runs first so values left over from an earlier edit do not carry into a new
            // seal.
            this.SealEditForm.Reset(false);
            GetDeviceInfo();
            // Defaults the creation time to now; btnSaveSeal parses this text back with
            // DateTime.Parse.
            this.tfdCreateTime.Text = DateTime.Now.ToString();
            this.SealEditWin.Show();
        }

        protected void btnEditSeal_Event(object sender, DirectEventArgs e)
        {
            // This runs before the selection check, so the device fields are refreshed even when
            // no row is chosen.
            GetDeviceInfo();
            RowSelectionModel _rsm = this.gpnl.GetSelectionModel() as RowSelectionModel;
            if (_rsm.SelectedRows.Count == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要操作的行!");
            }
            else
            {
                // Only the first selected row is edited, and its record ID is used as the seal ID.
                string SealID = _rsm.SelectedRows[0].RecordID;
                EAM_SEALUP entity = _bllSealUp.Get(SealID);
                this.tfdSealID.Text = entity.SEAL_ID;
                this.tfdSealName.Text = entity.SEAL_NAME;
                this.cbxSealType.Value = entity.SEAL_TYPE;
                this.tfdCreateTime.Text = entity.CREATE_TIME.ToString();
                this.tfdSealPosition.Text = entity.SEAL_POSITION;
                this.tfdRemark.Text = entity.REMARK;
                // Keeping the stored device ID here makes a later save keep the seal on its
                // original device instead of the current selection.
                this.tfdDevicePID.Text = entity.DEVICE_PID;
                this.SealEditWin.Show();
            }
        }

        /// <summary>
        /// Called from the client with a JSON array of row objects; each object must carry a
        /// SEAL_ID key or the dictionary lookup throws.
        /// </summary>
        [DirectMethod]
        public void btnDeleteSeal_Event(string Values)
        {
            Dictionary<string, string>[] PersonnalId =
            Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty array returns without deleting, showing a message or reloading.
            if (PersonnalId.Count() == 0)
            {
                return;
            }
            foreach (var item in PersonnalId)
            {
               _bllSealUp.Delete(item["SEAL_ID"]);

            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnl.GetStore().Reload();
            // The discharge grid is reloaded too because its rows are tied to seals.
            this.gpnlDisCharge.GetStore().Reload();
            
        }

        protected void btnSaveSeal_Click(object sender, DirectEventArgs e)
        {
            EAM_SEALUP entity = new EAM_SEALUP();
            entity.SEAL_ID = this.tfdSealID.Text;
            entity.SEAL_NAME = this.tfdSealName.Text;
            entity.SEAL_TYPE = this.cbxSealType.Value.ToString();
            entity.CREATE_TIME = DateTime.Parse(this.tfdCreateTime.Text);
            entity.SEAL_POSITION = this.tfdSealPosition.Text;
            entity.REMARK = this.tfdRemark.Text;
            // When tfdDevicePID is empty, as after adding rather than editing, the seal is
            // attached to the device currently held in hdnDeviceID.
            entity.DEVICE_PID = this.tfdDevicePID.Text == "" ? this.hdnDeviceID.Value.ToString() : this.tfdDevicePID.Text ;
            // The ID returned by Save is written back into the form field.
            this.tfdSealID.Text = _bllSealUp.Save(entity);
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnl.GetStore().Reload();
            this.gpnlDisCharge.GetStore().Reload();
            this.SealEditWin.Hide();
        }
        #endregion

        #region 封条&阻燃阀放电记录新增编辑删除保存
        
        /// <summary>
        /// Client-callable so a seal's ID can be passed in directly. It sets both time fields to
        /// now and copies the seal's ID, name and position from bllSealUp.Get into the discharge
        /// window.
        /// </summary>
        [DirectMethod]
        public void AddSealDischarge(string SEAL_ID)
        {
            this.DisChargeEditForm.Reset(false);
            GetDeviceInfo();
            this.tfdTimeDis.Text = DateTime.Now.ToString();
            this.tfdRecordTimeDis.Text = DateTime.Now.ToString();
            EAM_SEALUP Entity = this._bllSealUp.Get(SEAL_ID);
            this.tfdSealIDDis.Text = Entity.SEAL_ID;
            this.tfdSealNameDisDis.Text = Entity.SEAL_NAME;
            this.dpfPositionDis.Text = Entity.SEAL_POSITION;
            this.DisChargeEditWin.Show();
        }

        protected void btnAddDisCharge_Event(object sender, DirectEventArgs e)
        {
            // Unlike AddSealDischarge, this only resets the form and fills the device info,
            // leaving the seal and time fields for the user to enter.
            this.DisChargeEditForm.Reset(false);
            GetDeviceInfo();
            this.DisChargeEditWin.Show();
        }

        protected void btnEditDisCharge_Event(object sender, DirectEventArgs e)
        {
            GetDeviceInfo();
            RowSelectionModel _rsm = this.gpnlDisCharge.GetSelectionModel() as RowSelectionModel;
            if (_rsm.SelectedRows.Count == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要操作的行!");
            }
            else
            {
                string DischargeId = _rsm.SelectedRows[0].RecordID;
                EAM_SEALUP_DISCHARGE entity = _bllDisCharge.Get(DischargeId);
                // The parent seal is looked up from the discharge's SEAL_ID so the window shows
                // that seal's name and position.
                EAM_SEALUP entitySeal = _bllSealUp.Get(entity.SEAL_ID);
                this.tfdSealIDDis.Text = entitySeal.SEAL_ID;
                this.tfdSealNameDisDis.Text = entitySeal.SEAL_NAME;
                this.dpfPositionDis.Text = entitySeal.SEAL_POSITION;
                this.tfdDisChargeIDDis.Text = entity.DISCHARGE_ID;
                this.tfdTimeDis.Text = entity.TIME.ToString();
                this.tfdPositionDis.Text = entity.POSITION;
                this.tfdNumDis.Text = entity.NUM.ToString();
                this.tfdSituationDis.Text = entity.SITUATION;
                this.tfdResultDis.Text = entity.RESULTS;
                this.tfdRemarkDis.Text = entity.REMARK;
                this.tfdDeviceIDDis.Text = entity.DEVICE_PID;
                this.tfdCheckPersonDis.Text = entity.CHECK_PERSON;
                this.tfdResponsePersonDis.Text = entity.RESPONSE_PERSON;
                this.tfdRecordPersonDis.Text = entity.RECORD_PERSON;
                this.tfdRecordTimeDis.Text = entity.RECORD_TIME.ToString();
                this.DisChargeEditWin.Show();
            }
        }

        /// <summary>
        /// Works like btnDeleteSeal_Event but is keyed by DISCHARGE_ID, and only the discharge grid
        /// is reloaded because seals are unaffected.
        /// </summary>
        [DirectMethod]
        public void btnDeleteDisCharge_Event(string Values)
        {
            Dictionary<string, string>[] PersonnalId =
            Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (PersonnalId.Count() == 0)
            {
                return;
            }
            foreach (var item in PersonnalId)
            {
                _bllDisCharge.Delete(item["DISCHARGE_ID"]);

            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnlDisCharge.GetStore().Reload();
        }

        protected void btnSaveDischarge_Click(object sender, DirectEventArgs e)
        {
            EAM_SEALUP_DISCHARGE entity = new EAM_SEALUP_DISCHARGE();
            entity.DISCHARGE_ID = this.tfdDisChargeIDDis.Text;
            entity.TIME = DateTime.Parse(this.tfdTimeDis.Text);
            entity.POSITION = this.tfdPositionDis.Text;
            // An empty quantity is saved as 0; any other text is parsed as a decimal.
            entity.NUM = this.tfdNumDis.Text == "" ? 0 : decimal.Parse(this.tfdNumDis.Text);
            entity.SITUATION = this.tfdSituationDis.Text;
            entity.RESULTS = this.tfdResultDis.Text;
            entity.REMARK = this.tfdRemarkDis.Text;
            // As with seals, an empty device field falls back to the device held in hdnDeviceID.
            entity.DEVICE_PID = this.tfdDeviceIDDis.Text == "" ? this.hdnDeviceID.Value.ToString() : this.tfdDeviceIDDis.Text;
            entity.CHECK_PERSON = this.tfdCheckPersonDis.Text;
            entity.RESPONSE_PERSON = this.tfdResponsePersonDis.Text;
            entity.RECORD_PERSON = this.tfdRecordPersonDis.Text;
            entity.RECORD_TIME = DateTime.Parse(this.tfdRecordTimeDis.Text);
            entity.SEAL_ID = this.tfdSealIDDis.Text;
            // The ID returned by Save replaces the form's discharge ID.
            this.tfdDisChargeIDDis.Text = _bllDisCharge.Save(entity);
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            this.gpnlDisCharge.GetStore().Reload();
            this.DisChargeEditWin.Hide();
        }
        #endregion 
    }
}
