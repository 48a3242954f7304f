/*
 * Manages a list of equipment and the start and stop records of each item. The equipment grid is
 * filled from InitEquipInfo, and the detail grid from the records of the ID held in hdnEquipId,
 * which the client must set before the detail store reloads. Direct methods called from the client
 * save or delete equipment, prefill the record form, delete a record and save one, and each
 * success reloads the affected stores so the grids show the new state. Save uses txtPid to decide
 * whether a record gets a fresh ID or keeps the ID of the one being edited.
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
    public partial class EquipManageStartStop : PageBase
    {
        /// <summary>
        /// One bllWorking instance serves every handler of this page instance.
        /// </summary>
        bllWorking bll = new bllWorking();
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both date fields default to today only on the first load that is neither a postback
            // nor Ajax, so later direct calls keep what the user entered.
            if (Page.IsPostBack == false)
            {
                if (X.IsAjaxRequest == false)
                {
                    this.dfActualDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    this.dfPlanDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                }
            }
        }
        #endregion

        protected void InitgpnlEquip(object sender, StoreReadDataEventArgs e)
        {
            DataSet ds = bll.InitEquipInfo();
            Store store = this.gpnlEquip.GetStore();
            store.DataSource = ds;
            store.DataBind();
        }
        protected void InitgpnlEquipDetail(object sender, StoreReadDataEventArgs e)
        {
            // The hidden field's value is turned into a string with ToString, so it must hold a
            // value before the detail store reads.
            string id = this.hdnEquipId.Value.ToString();
            DataSet ds = bll.InitEquipStartStopDetail(id);
            Store store = this.gpnlEquipDetail.GetStore();
            store.DataSource = ds;
            store.DataBind();

        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            // Values is read as a JSON array of objects whose fields are all strings.
            Dictionary<string, string>[] result = JSON.Deserialize<Dictionary<string, string>[]>(values);

            if (result.Length > 0)
            {
               
            }
        }

        #region 获取设备信息
        public void GetEquipInfo(string eqId)
        {
            EAM_EQUIP_INFO equipInfo = new EAM_EQUIP_INFO();
            // A null result shows an alert asking the user to pick equipment and leaves the form
            // unchanged.
            equipInfo = bll.GetEqMaxStatus(eqId);
            if (equipInfo == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请选择设备！</font>");

            }
            else
            {
                // A null, empty or "0" status preselects type "1", and any other status preselects
                // "0"; for example, status "1" gives type "0".
                if (equipInfo.STATUS == "0" || equipInfo.STATUS == "" || equipInfo.STATUS == null)
                {
                    this.sbxType.Text = "1";
                }
                else
                {
                    this.sbxType.Text = "0";
                }
                // Both dates are reset to today each time the form is prefilled.
                this.dfPlanDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfActualDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }
            [Ext.Net.DirectMethod]
        public void Add(string eqId)
        {
            this.GetEquipInfo(eqId);
        }
        #endregion

        #region 删除设备
        [Ext.Net.DirectMethod]
        public void DeleteEquip(string eqId)
        {
            try
            {

                // A true result shows a success alert and reloads the equipment store so the
                // removed row disappears; false shows a red failure alert.
                bool res = bll.DeleteEquip(eqId);
                if (res == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>删除成功！</font>");
                    this.gpnlEquip.GetStore().Reload();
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

        #region 添加设备
        [Ext.Net.DirectMethod]
        public void SaveEquip()
        {

            // Only the ID and the name are read from the form, so AddEditEquip receives an entity
            // with just these two fields set.
            EAM_EQUIP_INFO equipVm = new EAM_EQUIP_INFO();
            equipVm.EQ_ID = this.txtEquipId.Text;
            equipVm.EQ_NAME = this.txtEquipName.Text;
            try
            {

                bool res = bll.AddEditEquip(equipVm);
                if (res == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlEquip.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            catch (Exception)
            {
                // An exception shows the same failure alert as a false result.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
        #endregion

        #region 删除详细
        [Ext.Net.DirectMethod]
        public void Delete(string pId)
        {
            try
            {

                // The record is deleted by its pId together with the current hdnEquipId, and on
                // success both the equipment grid and the detail grid reload.
                bool res = bll.DeleteEquipStartStop(pId, hdnEquipId.Text);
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

        #region 保存
        [Ext.Net.DirectMethod]
        public void Save()
        {
            // The form is read before the try block, so a date text that DateTime.Parse cannot
            // read, or an empty type selection, throws here instead of reaching the failure alert.
            EAM_EQUIP_RUNNING_RECORD vm = new EAM_EQUIP_RUNNING_RECORD();
            vm.ACTUAL_DATE = DateTime.Parse(this.dfActualDate.Text);//实际日期
            vm.CREATE_USER = new LoginUserInfo().UserID;//操作人
            vm.EQ_ID = this.hdnEquipId.Text;//设备编号
            vm.TYPE = decimal.Parse(this.sbxType.SelectedItem.Value);//类型
            vm.EQ_NAME = this.hdnEquipName.Text;//设备名称
            // An empty txtPid gives the record a new GUID from CommonHelper.GetGuid, and otherwise
            // the ID already in txtPid is kept.
            vm.P_ID = this.txtPid.Text == "" ? CommonHelper.GetGuid : this.txtPid.Text;//单据ID
            vm.PLAN_DATE = DateTime.Parse(this.dfPlanDate.Text);//计划日期
            vm.REASON = this.txtReason.Text;//原因
            vm.REMARK = this.txtRemark.Text;//备注
            // Writing P_ID back into txtPid means a second Save from the same form sends the same
            // P_ID again, not a fresh GUID.
            this.txtPid.Text = vm.P_ID;
            try
            {

                bool res = bll.SaveEquipStartStop(vm);
                if (res == true)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlEquip.GetStore().Reload();
                    this.gpnlEquipDetail.GetStore().Reload();
                    // The add window is hidden only on success; on failure it stays open with the
                    // values entered.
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
