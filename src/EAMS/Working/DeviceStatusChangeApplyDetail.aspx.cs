/*
 * Edits one status-change apply: its header fields and its device records. hidApplyId is the key
 * that every method reads. InitData either creates a fresh GUID id with default fields for a new
 * apply, or keeps the APPLY_ID from the query string and loads the stored header through initCobx.
 * The detail grid's read handler binds the records for that id. SaveApplyDevice rebuilds the
 * header from the form and the records from the grid rows sent as JSON, then saves them through
 * the same bll.AddDeviceSelect call that DeviceSelect uses. After a save or a delete, the grid
 * reloads and initCobx refreshes the header fields.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using DotNetCode = ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceStatusChangeApplyDetail : PageBase
    {
        /// <summary>
        /// Business object shared by every handler of this page instance.
        /// </summary>
        bllWorking bll = new bllWorking();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                this.InitData();
            }
        }

        public void InitData()
        {
            string strApply_ID = Request.QueryString["APPLY_ID"].ToString();
            // An empty APPLY_ID means a new apply. The generated GUID becomes the id that later
            // saves and grid reads use.
            if (strApply_ID == "" || strApply_ID == null)
            {
                this.hidApplyId.Text = DotNetCode.CommonHelper.GetGuid;
                // A new apply gets a default name made of a fixed prefix and the current timestamp
                // down to the second.
                this.txtApplyName.Text = "状态变更申请" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                this.txtOperateDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.txtOperateUser.Text = new LoginUserInfo().UserID;
                this.nfSettlementCycle.Text = "0";
                this.nfCost.Text = "0";
            }
            else
            {
                this.hidApplyId.Text = strApply_ID;
                this.txtApplyName.Text = Request.QueryString["APPLY_NAME"].ToString();
                // An existing apply takes its name from the query string and its other header
                // fields from the stored row.
                initCobx();
            }
        }

        /// <summary>
        ///初始化 
        /// </summary>
        public void initCobx()
        {
            string strApply_Id = this.hidApplyId.Text;
            DataSet ds = bll.GetApplyData(strApply_Id);
            // Only the first header row is used. With no stored row, the form falls back to the
            // same defaults as a new apply, apart from the name.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.nfSettlementCycle.Text = ds.Tables[0].Rows[0]["SETTLEMENT_CYCLE"].ToString();
                this.nfCost.Text = ds.Tables[0].Rows[0]["COST"].ToString();
                // Selects the operation type by writing the stored TYPE into the combo's selected
                // value.
                this.cbxOperateType.SelectedItem.Value = ds.Tables[0].Rows[0]["TYPE"].ToString();
                this.txtOperateUser.Text = ds.Tables[0].Rows[0]["OPERATE_USER"].ToString();
                this.txtOperateDate.Text = ds.Tables[0].Rows[0]["OPERATE_DATE"].ToString();
            }
            else
            {
                this.nfSettlementCycle.Text = "0";
                this.nfCost.Text = "0";
                this.txtOperateUser.Text = new LoginUserInfo().UserID;
                this.txtOperateDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// 申请明细表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitgpnlStatusChangeApplyDetail(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                string applyId = this.hidApplyId.Text;
                // Reads the records belonging to the apply id held in the hidden field.
                DataSet ds = bll.InitgpnlStatusChangeApplyDetail(applyId);
                gpnlStatusChangeApplyDetail.GetStore().DataSource = ds;
                gpnlStatusChangeApplyDetail.GetStore().DataBind();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// 刷新申请明细
        /// </summary>
        public void InitgpnlStatusChangeApplyDetailRefresh()
        {
            try
            {
                // Binds the records directly and then also asks the store to read again, which
                // raises its read-data handler.
                string applyId = this.hidApplyId.Text;
                DataSet ds = bll.InitgpnlStatusChangeApplyDetail(applyId);
                gpnlStatusChangeApplyDetail.GetStore().DataSource = ds;
                gpnlStatusChangeApplyDetail.GetStore().DataBind();

                gpnlStatusChangeApplyDetail.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 保存填报申请
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SaveApplyDevice(string Values)
        {

            //反序列js传过来的字符串
            Dictionary<string, string>[] listID = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            // An empty selection only shows a prompt, and nothing is saved.
            if (listID.Count() == 0)
            {

                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
            }
            else
            {
                EAM_DEVICE_STATUS_APPLY apply = new EAM_DEVICE_STATUS_APPLY();
                apply.APPLY_ID = hidApplyId.Text;
                apply.CREATE_USER = new LoginUserInfo().UserID;
                apply.OPERATE_USER = new LoginUserInfo().UserID;
                apply.STATUS = 0;
                // The operation type is checked before any record is built, and the method returns
                // without saving if none is chosen.
                if (string.IsNullOrEmpty(this.cbxOperateType.SelectedItem.Value))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请选择操作类型！</font>");
                    return;
                }
                // The selected type drives three things: the header TYPE, every record's TYPE and
                // every record's STATUS_AFTER. For example, choosing "3" gives 3 in all three.
                apply.TYPE = decimal.Parse(this.cbxOperateType.SelectedItem.Value);
                apply.APPLY_NAME = this.txtApplyName.Text;
                // An empty cost or cycle is left unset, so the header keeps what it stored.
                apply.COST = this.nfCost.Text == "" ? (decimal?)null : decimal.Parse(this.nfCost.Text);
                apply.SETTLEMENT_CYCLE = this.nfSettlementCycle.Text == "" ? (decimal?)null : decimal.Parse(this.nfSettlementCycle.Text);

                List<EAM_DEVICE_STATUS_RECORD> recordList = new List<EAM_DEVICE_STATUS_RECORD>();

                foreach (var li in listID)
                {
                    EAM_DEVICE_STATUS_RECORD record = new EAM_DEVICE_STATUS_RECORD();
                    record.APPLY_ID = hidApplyId.Text;
                    record.CREATE_DATE = DateTime.Now;
                    record.CREATE_USER = new LoginUserInfo().UserID;
                    record.DESTINATION_DEPT = li["DESTINATION_DEPT"];
                    record.DESTINATION_EQ = li["DESTINATION_EQ"];
                    record.DEVICE_ID = li["DEVICE_ID"];
                    record.DEVICE_NAME = li["DEVICE_NAME"];
                    // Each record reuses the P_ID sent with its row rather than generating a new
                    // one.
                    record.P_ID = li["P_ID"];
                    record.REMARK = li["REMARK"];
                    // Source department and equipment come from the row as sent; no check is made
                    // that they match the destination.
                    record.RESOURCE_DEPT = li["RESOURCE_DEPT"];
                    record.RESOURCE_EQ = li["RESOURCE_EQ"];
                    // An empty cycle is stored as -1 on the rows.
                    record.SETTLEMENT_CYCLE = decimal.Parse(this.nfSettlementCycle.Text == "" ? "-1" : this.nfSettlementCycle.Text);
                    record.STATUS_AFTER = decimal.Parse(this.cbxOperateType.SelectedItem.Value == "" ? "-1" : this.cbxOperateType.SelectedItem.Value);
                    // The row's prior status is kept, with an empty value stored as -1.
                    record.STATUS_BEFORE = decimal.Parse(li["STATUS_BEFORE"] == "" ? "-1" : li["STATUS_BEFORE"]);
                    record.TYPE = decimal.Parse(this.cbxOperateType.SelectedItem.Value);
                    // A null or empty cost becomes 0. Any other value must parse as a decimal, so
                    // "12.5" gives 12.5 and text like "abc" throws before the save.
                    if (li["COST"] == null || li["COST"] == "")
                    {
                        record.COST = 0;
                    }
                    else
                    {
                        record.COST = decimal.Parse(li["COST"]);
                    }

                    // Price follows the same rule as cost: null or empty gives 0, and anything
                    // else must parse as a decimal.
                    if (li["PRICE"] == null || li["PRICE"] == "")
                    {
                        record.PRICE = 0;
                    }
                    else
                    {
                        record.PRICE = decimal.Parse(li["PRICE"]);
                    }
                    recordList.Add(record);
                }

                try
                {
                    bool blnValid = false;
                    string strApplyId = hidApplyId.Text;
                    // The apply id is passed on its own and inside the header, and the same id is
                    // also set on each record.
                    blnValid = bll.AddDeviceSelect(strApplyId, apply, recordList);

                    if (blnValid)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                        this.gpnlStatusChangeApplyDetail.GetStore().Reload();
                        // After a save, the header fields are read back from the store so the form
                        // shows what was kept.
                        initCobx();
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
        /// <summary>
        /// 删除申请设备
        /// </summary>
        [DirectMethod]
        public void DeleteApplyDevice()
        {
            // Records are deleted by P_ID, taken from each selected row's record id.
            RowSelectionModel sm = this.gpnlStatusChangeApplyDetail.SelectionModel.Primary as RowSelectionModel;
            List<EAM_DEVICE_STATUS_RECORD> list = new List<EAM_DEVICE_STATUS_RECORD>();

            try
            {
                foreach (SelectedRow row in sm.SelectedRows)
                {
                    EAM_DEVICE_STATUS_RECORD model = new EAM_DEVICE_STATUS_RECORD();
                    model.P_ID = row.RecordID;
                    list.Add(model);
                }

                // The outcome comes entirely from the business call. A null selection model, or an
                // error while collecting rows, lands in the catch and shows the failure message.
                if (bll.DeleteApplyDevice(list))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                    this.gpnlStatusChangeApplyDetail.GetStore().Reload();
                    // The header is re-read after a delete, as after a save.
                    initCobx();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
                }
            }
            catch
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }

        }
        [DirectMethod]
        public void SubmitPcureNeedMaterial()
        {
            try
            {
            }
            catch
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
            }
        }
    }
}
