/*
 * Records inspection results for arrived material and lets a user undo them. Two grids, both
 * filtered by the logged-in user, list arrivals still waiting for inspection and arrivals already
 * inspected. For each edited waiting row, SaveUnQuality marks the inspection instruction done,
 * writes an unqualified record, creates a storage order for the qualified quantity, and creates
 * QMS and PMS deal records for the rejected quantity. DelQuality reverses those writes for
 * inspected rows. It refuses a row whose material is already stored or whose deal records have
 * moved past status 0. Both methods then reload both grids so rows move between them.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.QMS
{
    public partial class ArrivalQuality : PageBase
    {
        bllQuality _bllQuality = new bllQuality();
        bllUserManage _bllUserManage = new bllUserManage();

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Store read handlers; each re-queries its own grid, so a store Reload shows the current
        /// state.
        /// </summary>
        protected void InitQuality(object sender, StoreReadDataEventArgs e)
        {
            QualityBindData();
        }

        protected void InitUnQuality(object sender, StoreReadDataEventArgs e)
        {
            UnQualityBindData();
        }

        /// <summary>
        /// 加载已检验到货
        /// </summary>
        private void QualityBindData()
        {
            Store sStore = gpnlQuality.GetStore();
            // Only arrivals for the current user's ID are listed; the waiting grid below uses the
            // same filter.
            sStore.DataSource = _bllQuality.GetArrivalAlreadyQuality(new LoginUserInfo().UserID);
            sStore.DataBind();
        }

        /// <summary>
        /// 加载待检验到货
        /// </summary>
        private void UnQualityBindData()
        {
            Store sStore = gpnlUnQuality.GetStore();
            sStore.DataSource = _bllQuality.GetArrivalUnQuality(new LoginUserInfo().UserID);
            sStore.DataBind();
        }

        /// <summary>
        /// Values is a JSON array of edited waiting rows. Keys match the grid fields and quantities
        /// arrive as text.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void SaveUnQuality(string Values)
        {
            Dictionary<string, string>[] dataArray = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dataArray.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> data in dataArray)
                {
                    // Rows with fewer than ten entries are skipped. Every key read below must be
                    // present, or the Dictionary indexer throws KeyNotFoundException.
                    if (data.Count < 10)
                        continue;
                    //编号
                    string p_id = data["P_ID"];
                    string order_id = data["ORDER_ID"];
                    string item_id = data["ITEM_ID"];
                    // order_num is taken from the MATERIAL_NUM field.
                    string order_num_txt = data["MATERIAL_NUM"];
                    // Empty text becomes "0" because Convert.ToInt32 rejects an empty string. For
                    // example, TEST_NUM "" gives test_num 0, and "12" gives 12. The same guard is
                    // repeated for every numeric field.
                    if (string.IsNullOrEmpty(order_num_txt))
                        order_num_txt = "0";
                    int order_num = Convert.ToInt32(order_num_txt);
                    string test_num_txt = data["TEST_NUM"];
                    if (string.IsNullOrEmpty(test_num_txt))
                        test_num_txt = "0";
                    int test_num = Convert.ToInt32(test_num_txt);
                    string unqualified_num_txt = data["UNQUALIFIED_NUM"];
                    if (string.IsNullOrEmpty(unqualified_num_txt))
                        unqualified_num_txt = "0";
                    int unqualified_num = Convert.ToInt32(unqualified_num_txt);
                    string unqualified_reason = data["UNQUALIFIED_REASON"];
                    // The user recorded on every row is the logged-in user, not a value from the
                    // grid.
                    string reason_user = new LoginUserInfo().UserID;
                    string seq_no_txt = data["SEQ_NO"];
                    if (string.IsNullOrEmpty(seq_no_txt))
                        seq_no_txt = "0";
                    int seq_no = Convert.ToInt32(seq_no_txt);
                    string material_id = data["MATERIAL_ID"];
                    string material_name = data["MATERIAL_NAME"];
                    string qualified_num_txt = data["QUALIFIED_NUM"];
                    if (string.IsNullOrEmpty(qualified_num_txt))
                        qualified_num_txt = "0";
                    int qualified_num = Convert.ToInt32(qualified_num_txt);
                    string remark = data["REMARK"];
                    string spec_dscr = data["SPEC_DSCR"];
                    string texture_dscr = data["TEXTURE_DSCR"];
                    //更新检验指令
                    _bllQuality.UpdateInstruction(p_id);
                    //增加不合格记录
                    _bllQuality.AddUnqualifiedRecord(p_id, order_id, item_id, order_num, test_num, unqualified_num, unqualified_reason, reason_user, seq_no, 1);
                    //增加入库数量
                    if (qualified_num > 0)
                    {
                        // A storage order is created only for a positive qualified quantity, and
                        // DelQuality deletes it only under the same condition. For example,
                        // QUALIFIED_NUM 97 with UNQUALIFIED_NUM 3 creates a storage order for 97
                        // and deal records for 3, while 100 with 0 creates only the storage order.
                        _bllQuality.AddStorageOrder(p_id, order_id, item_id, 1, material_id, material_name, order_num, qualified_num, reason_user, remark, seq_no);
                    }

                    // A rejected quantity opens a deal record on both the QMS and PMS side, each
                    // with status 0. DelQuality removes them only while both statuses are still 0.
                    if (unqualified_num > 0)
                    {

                        QMS_UNQUALIFIED_DEAL_RECORD newOrder = new QMS_UNQUALIFIED_DEAL_RECORD();
                        newOrder.P_ID = p_id;
                        newOrder.ORDER_ID = order_id;
                        newOrder.ITEM_ID = item_id;
                        newOrder.MATERIAL_ID = material_id;
                        newOrder.MATERIAL_NAME = material_name;
                        newOrder.SPEC_DSCR = spec_dscr;
                        newOrder.TEXTURE_DSCR = texture_dscr;
                        newOrder.ORDER_NUM = order_num;
                        newOrder.TEST_NUM = test_num;
                        newOrder.UNQUALIFIED_NUM = unqualified_num;
                        newOrder.UNQUALIFIED_REASON = unqualified_reason;
                        newOrder.SEQ_NO = seq_no;
                        // The PMS record below stores the same starting status as the string "0".
                        newOrder.STATUS = 0;
                        newOrder.REMARK = remark;
                        newOrder.CREATE_DATE = DateTime.Now;
                        newOrder.CREATE_USER = reason_user;
                        newOrder.ORDER_TYPE = 1;
                        _bllQuality.AddQMSUnqualifiedDealRecord(newOrder);

                        //PMS
                        PMS_UNQUALIFIED_RECORD_DEAL dealRecord = new PMS_UNQUALIFIED_RECORD_DEAL();
                        dealRecord.P_ID = p_id;
                        dealRecord.ORDER_ID = order_id;
                        dealRecord.ITEM_ID = item_id;
                        dealRecord.MATERIAL_ID = material_id;
                        dealRecord.MATERIAL_NAME = material_name;
                        dealRecord.SPEC_DSCR = spec_dscr;
                        dealRecord.TEXTURE_DSCR = texture_dscr;
                        dealRecord.ORDER_NUM = order_num;
                        dealRecord.TEST_NUM = test_num;
                        dealRecord.UNQUALIFIED_NUM = unqualified_num;
                        dealRecord.UNQUALIFIED_REASON = unqualified_reason;
                        dealRecord.SEQ_NO = seq_no;
                        dealRecord.STATUS = "0";
                        dealRecord.CREATE_USER = reason_user;
                        dealRecord.CREATE_DATE = DateTime.Now;
                        _bllQuality.AddUnqualifiedRecordDeal(dealRecord);
                    }
                }

                // Both grids reload, so saved rows leave the waiting list and appear in the
                // inspected list.
                sreUnQuality.Reload();
                sreQuality.Reload();
            }
        }

        /// <summary>
        /// Undoes saved inspections for the selected inspected rows, reading the same fields as
        /// SaveUnQuality. Which path runs depends on whether a storage order exists for the
        /// instruction and on that order's STATUS.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void DelQuality(string Values)
        {
            Dictionary<string, string>[] dataArray = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dataArray.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> data in dataArray)
                {
                    // Same ten-entry guard as SaveUnQuality, for the same reason.
                    if (data.Count < 10)
                        continue;
                    //编号
                    string p_id = data["P_ID"];
                    string order_id = data["ORDER_ID"];
                    string item_id = data["ITEM_ID"];
                    string order_num_txt = data["MATERIAL_NUM"];
                    if (string.IsNullOrEmpty(order_num_txt))
                        order_num_txt = "0";
                    int order_num = Convert.ToInt32(order_num_txt);
                    string test_num_txt = data["TEST_NUM"];
                    if (string.IsNullOrEmpty(test_num_txt))
                        test_num_txt = "0";
                    int test_num = Convert.ToInt32(test_num_txt);
                    string unqualified_num_txt = data["UNQUALIFIED_NUM"];
                    if (string.IsNullOrEmpty(unqualified_num_txt))
                        unqualified_num_txt = "0";
                    int unqualified_num = Convert.ToInt32(unqualified_num_txt);
                    string unqualified_reason = data["UNQUALIFIED_REASON"];
                    string reason_user = new LoginUserInfo().UserID;
                    string seq_no_txt = data["SEQ_NO"];
                    if (string.IsNullOrEmpty(seq_no_txt))
                        seq_no_txt = "0";
                    int seq_no = Convert.ToInt32(seq_no_txt);
                    string material_id = data["MATERIAL_ID"];
                    string material_name = data["MATERIAL_NAME"];
                    string qualified_num_txt = data["QUALIFIED_NUM"];
                    if (string.IsNullOrEmpty(qualified_num_txt))
                        qualified_num_txt = "0";
                    int qualified_num = Convert.ToInt32(qualified_num_txt);
                    string remark = data["REMARK"];
                    //判断是否有入库情况
                    DataTable dt2 = _bllQuality.ExistStorageOrderByInstructionPId(p_id);
                    //该物料已有入库单的情况下
                    if (dt2.Rows.Count > 0)
                    {
                        // Only the first storage order row's STATUS is consulted, and an empty
                        // value counts as 0.
                        string status_txt = dt2.Rows[0]["STATUS"].ToString();
                        if (string.IsNullOrEmpty(status_txt))
                            status_txt = "0";
                        // Status 0 allows the full undo, 1 only raises a warning, and any other
                        // value leaves the row untouched.
                        int status = Convert.ToInt32(status_txt);
                        //未入库状态的物料
                        if (status == 0)
                        {
                            //物料不合格 删除不合格处理记录
                            if (unqualified_num > 0)
                            {
                                //判断处理状态
                                int m_PMSStatus = 0;
                                int m_QMSStatus = 0;

                                // Each side's status defaults to 0 when it has no deal record, so
                                // a missing record does not block the undo.
                                DataTable dt_PMS = _bllQuality.GetPMSUnqualifiedRecordDealStatusByPId(p_id);
                                if (dt_PMS.Rows.Count > 0)
                                    m_PMSStatus = Convert.ToInt32(dt_PMS.Rows[0]["STATUS"].ToString());

                                DataTable dt_QMS = _bllQuality.GetQMSUnqualifiedRecordDealStatusByPId(p_id);
                                if (dt_QMS.Rows.Count > 0)
                                    m_QMSStatus = Convert.ToInt32(dt_QMS.Rows[0]["STATUS"].ToString());


                                // Deal records are removed only while neither side has moved past
                                // status 0. For example, PMS 0 with QMS 1 keeps both records and
                                // blocks the row.
                                if (m_PMSStatus == 0 && m_QMSStatus == 0)
                                {
                                    _bllQuality.DelUnqualifiedRecordDeal(p_id);
                                    _bllQuality.DelQMSUnqualifiedDealRecordByPId(p_id);
                                }
                                else
                                {
                                    //显示警告
                                    ShowMsgHelper.ShowMessageBoxAlert("请注意", "存在质检不合格数据已进行处理，此数据无法撤销！");
                                    // continue skips the rest of this row, so its instruction,
                                    // unqualified record and storage order all stay. Other rows
                                    // are still processed, and the alert is raised once per
                                    // blocked row.
                                    continue;
                                }
                            }

                            //恢复检验指令
                            _bllQuality.RecoverInstruction(p_id);
                            //删除不合格记录
                            _bllQuality.DelUnqualifiedRecord(p_id);
                            //删除合格入库数量
                            if (qualified_num > 0)
                            {
                                // The storage order is deleted last and only when a qualified
                                // quantity was stored, mirroring the condition in SaveUnQuality.
                                _bllQuality.DelStorageOrderByPId(p_id);
                            }
                        }

                        //已入库
                        if (status == 1)
                        {
                            //显示警告
                            ShowMsgHelper.ShowMessageBoxAlert("请注意", "存在物料已经入库，此物料无法撤销！");
                        }
                    }
                    else
                    {
                        //物料不合格 删除不合格处理记录
                        if (unqualified_num > 0)
                        {
                            //判断处理状态
                            int m_PMSStatus = 0;
                            // With no storage order, the same deal-record check runs, then the
                            // instruction is restored and the unqualified record removed; there is
                            // no storage order to delete.
                            int m_QMSStatus = 0;

                            DataTable dt_PMS = _bllQuality.GetPMSUnqualifiedRecordDealStatusByPId(p_id);
                            if (dt_PMS.Rows.Count > 0)
                                m_PMSStatus = Convert.ToInt32(dt_PMS.Rows[0]["STATUS"].ToString());

                            DataTable dt_QMS = _bllQuality.GetQMSUnqualifiedRecordDealStatusByPId(p_id);
                            if (dt_QMS.Rows.Count > 0)
                                m_QMSStatus = Convert.ToInt32(dt_QMS.Rows[0]["STATUS"].ToString());


                            if (m_PMSStatus == 0 && m_QMSStatus == 0)
                            {
                                _bllQuality.DelUnqualifiedRecordDeal(p_id);
                                _bllQuality.DelQMSUnqualifiedDealRecordByPId(p_id);
                            }
                            else
                            {
                                //显示警告
                                ShowMsgHelper.ShowMessageBoxAlert("请注意", "存在质检不合格数据已进行处理，此数据无法撤销！");
                                // As in the branch above, a blocked row keeps all of its records.
                                continue;
                            }
                        }

                        //恢复检验指令
                        _bllQuality.RecoverInstruction(p_id);
                        //删除不合格记录
                        _bllQuality.DelUnqualifiedRecord(p_id);

                    }
                }

                // Reloading both grids moves undone rows back to the waiting list.
                sreQuality.Reload();
                sreUnQuality.Reload();
            }
        }
    }
}
