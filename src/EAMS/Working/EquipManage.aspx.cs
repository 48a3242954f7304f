/*
 * Maintains the equipment list. The grid's read handler binds all rows from bll.InitEquipInfo.
 * DeleteEquip deletes the selected rows one at a time. SaveEquip saves the id and name from the
 * edit window through bll.AddEditEquip and then reloads the equipment store.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class EquipManage : PageBase
    {
        /// <summary>
        /// Business object shared by every handler of this page instance.
        /// </summary>
        bllWorking bll = new bllWorking();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (!X.IsAjaxRequest)
                {
                }
            }
        }

        protected void InitgpnlEquip(object sender, StoreReadDataEventArgs e)
        {
            // Runs whenever the grid's store asks for data, and binds every row returned.
            DataSet ds = bll.InitEquipInfo();
            Store store1 = this.gpnlEquip.GetStore();
            store1.DataSource = ds;
            store1.DataBind();
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            Dictionary<string, string>[] listID = JSON.Deserialize<Dictionary<string, string>[]>(values);

            if (listID.Length > 0)
            {

            }
        }

        /// <summary>
        /// 对设备信息进行删除批量删除
        /// </summary>
        [DirectMethod]
        public void DeleteEquip()
        {
            try
            {
                RowSelectionModel sm = this.gpnlEquip.SelectionModel.Primary as RowSelectionModel;
                // The result starts false when nothing is selected, so an empty selection reports
                // a failed delete.
                bool result = sm.SelectedRows.Count > 0;
                foreach (SelectedRow row in sm.SelectedRows)
                {
                    // The delete call comes first so it runs for every row even after an earlier
                    // failure. For example, if row A succeeds, B fails and C succeeds, the result
                    // goes true, false, false: the failure message shows, but A and C are already
                    // deleted.
                    result = bll.DeleteEquip(row.RecordID) && result;
                }
                if (result)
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

        /// <summary>
        /// 保存设备信息
        /// </summary>
        [DirectMethod]
        public void SaveEquip()
        {
            EAM_EQUIP_INFO equip = new EAM_EQUIP_INFO();
            // The id is trimmed and upper-cased before saving, so " ab1 " is saved as "AB1"; the
            // name is kept as typed.
            equip.EQ_ID = this.txtEquipId.Text.Trim().ToUpper();
            equip.EQ_NAME = this.txtEquipName.Text;
            try
            {
                // The same call inserts or updates, presumably by EQ_ID, and errors are reported
                // as a failed save.
                bool blnValid = bll.AddEditEquip(equip);

                if (blnValid)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    // Reloads the equipment store so the grid shows the saved row.
                    this.sreEquip.Reload();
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
    }
}
