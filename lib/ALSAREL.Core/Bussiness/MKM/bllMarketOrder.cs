/*
 * Data access for sales orders, their product lines and their spare-part lines, all through
 * DbHelper with parameterised SQL against MKM_ORDER, MKM_ORDER_DETAIL and MKM_ORDER_ACCESSORY.
 * Order numbers and batch codes are built from today's date plus a three-digit sequence, read back
 * from the current maximum in the table. Several list queries join each order to the newest
 * workflow instance for that order (the highest ID in WfProcessInstance for a given process GUID
 * and record key), so only the latest run of a flow decides which step an order is shown at.
 * Deleting an order removes its lines and spare parts first; no other method cascades.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MKM
{
    /// <summary>
    /// 销售订单（MKM_ORDER）、订单行（MKM_ORDER_DETAIL）、订单备件（MKM_ORDER_ACCESSORY）。
    /// STATUS：1 有效 0 作废；START_FLAG：0 新建 1 已发行设计通知单 2 已发行生产通知单 4 直接发货；
    /// 订单的主流程状态为订单主流程（bllMainProcess）当前步骤的编码
    /// </summary>
    public class bllMarketOrder
    {
        #region 订单

        /// <summary>
        /// 新订单号：XS + 年月日 + 当天三位流水
        /// </summary>
        public string GetNewOrderID()
        {
            // The LIKE pattern ends in three underscores, each matching exactly one character, so
            // only today's IDs with a three-character tail are counted. If today's highest ID ends
            // in 041, the next one ends in 042. When there is none yet, the scalar is null and the
            // sequence starts at 1.
            string prefix = "XS" + DateTime.Today.ToString("yyyyMMdd");
            object max = DbHelper.Scalar("select max(ORDER_ID) from MKM_ORDER where ORDER_ID like @P", new { P = prefix + "___" });
            int seq = max == null ? 1 : int.Parse(max.ToString().Substring(prefix.Length)) + 1;
            return prefix + seq.ToString("000");
        }

        /// <summary>
        /// 按订单号取订单；没有时为 null
        /// </summary>
        public MKM_ORDER GetOne(string orderID)
        {
            return DbHelper.First<MKM_ORDER>(DbHelper.Query("select * from MKM_ORDER where ORDER_ID=@ID", new { ID = orderID }));
        }

        public bool Add(MKM_ORDER model)
        {
            return DbHelper.Insert("MKM_ORDER", model) > 0;
        }

        public bool Update(MKM_ORDER model)
        {
            // ORDER_ID is the key column for the update; the result is false when no row carries
            // that ID.
            return DbHelper.Update("MKM_ORDER", model, "ORDER_ID") > 0;
        }

        /// <summary>
        /// 删除订单及其订单行、备件
        /// </summary>
        public bool Delete(MKM_ORDER model)
        {
            // Child rows go first so that no line or spare part is left pointing at a deleted
            // order. The result reflects only whether the order row itself was removed: an order
            // with no children still returns true, and a missing order returns false.
            DbHelper.Execute("delete from MKM_ORDER_DETAIL where ORDER_ID=@ORDER_ID", new { model.ORDER_ID });
            DbHelper.Execute("delete from MKM_ORDER_ACCESSORY where ORDER_ID=@ORDER_ID", new { model.ORDER_ID });
            return DbHelper.Execute("delete from MKM_ORDER where ORDER_ID=@ORDER_ID", new { model.ORDER_ID }) > 0;
        }

        /// <summary>
        /// 全部有效订单（订单选择）
        /// </summary>
        public DataTable GetAllTables()
        {
            // STATUS is stored as text, hence the quoted '1'; the newest orders come first.
            return DbHelper.Query("select * from MKM_ORDER where STATUS='1' order by CREATE_DATE desc");
        }

        /// <summary>
        /// 按状态取订单（"0" 作废）
        /// </summary>
        public DataTable GetTablesByStatus(string status)
        {
            return DbHelper.Query("select * from MKM_ORDER where STATUS=@STATUS order by CREATE_DATE desc", new { STATUS = status });
        }

        /// <summary>
        /// 作废（"0"）或激活（"1"）订单
        /// </summary>
        public bool UpdateStatus(string orderID, string status)
        {
            // Writes the status exactly as given; the result is false when no order matches the
            // ID.
            return DbHelper.Execute("update MKM_ORDER set STATUS=@STATUS where ORDER_ID=@ID", new { STATUS = status, ID = orderID }) > 0;
        }

        /// <summary>
        /// 主流程在步骤 mainStatus 的有效订单（"G" 工艺设计，"H" 料单确认）
        /// </summary>
        public List<MKM_ORDER> GetTablesByMainStatus(string mainStatus)
        {
            // The subquery picks the highest WfProcessInstance ID for the main process and this
            // order, so an order restarted in the flow is judged only by its latest instance.
            // ProcessState 1 keeps running instances, and ActivityCode must equal mainStatus.
            // Voided orders are left out, and the oldest orders come first.
            return DbHelper.ToList<MKM_ORDER>(DbHelper.Query("select o.* from MKM_ORDER o join WfProcessInstance p on p.ID=(select max(ID) from WfProcessInstance where ProcessGUID=@GUID and RecordGUID=o.ORDER_ID) "
                + "where o.STATUS='1' and p.ProcessState=1 and p.ActivityCode=@S order by o.CREATE_DATE", new { S = mainStatus, GUID = ALSAREL.Core.Bussiness.WFS.bllMainProcess.ProcessId }));
        }

        /// <summary>
        /// 设置发行标志（1 设计通知单，2 生产通知单，4 直接发货）
        /// </summary>
        public bool UpdateStartFlag(string orderID, int flag)
        {
            return DbHelper.Execute("update MKM_ORDER set START_FLAG=@FLAG where ORDER_ID=@ID", new { FLAG = flag, ID = orderID }) > 0;
        }

        /// <summary>
        /// 订单尚无批次号时生成：年月 + 当月三位流水
        /// </summary>
        public void AddBatchCode(string orderID)
        {
            // Uses the same numbering as GetNewOrderID but per month: the prefix is year and
            // month, so the sequence restarts each month. The ifnull(BATCH_CODE,'')='' guard makes
            // the update a no-op for an order that already has a code, so calling this again never
            // renumbers it, although the next free code is still computed.
            string prefix = DateTime.Today.ToString("yyyyMM");
            object max = DbHelper.Scalar("select max(BATCH_CODE) from MKM_ORDER where BATCH_CODE like @P", new { P = prefix + "___" });
            int seq = max == null ? 1 : int.Parse(max.ToString().Substring(prefix.Length)) + 1;
            DbHelper.Execute("update MKM_ORDER set BATCH_CODE=@CODE where ORDER_ID=@ID and ifnull(BATCH_CODE,'')=''", new { CODE = prefix + seq.ToString("000"), ID = orderID });
        }

        /// <summary>
        /// 用户新建、尚未发行的有效订单
        /// </summary>
        public DataTable GetNewListByUser(string userID)
        {
            // START_FLAG 0 means nothing has been issued for the order yet, so these are still
            // this user's drafts.
            return DbHelper.Query("select * from MKM_ORDER where CREATE_USER=@USER and STATUS='1' and START_FLAG=0 order by CREATE_DATE desc", new { USER = userID });
        }

        /// <summary>
        /// 用户在 [start, end) 内已发行的订单
        /// </summary>
        public DataTable GetUserRecentOrder(string userID, DateTime start, DateTime end)
        {
            // START_FLAG>0 accepts any issue state (design notice, production notice or direct
            // delivery). The range includes start and excludes end, so passing midnight of the
            // following day as end covers the whole last day.
            return DbHelper.Query("select * from MKM_ORDER where CREATE_USER=@USER and START_FLAG>0 and CREATE_DATE>=@START and CREATE_DATE<@END order by CREATE_DATE desc",
                new { USER = userID, START = start, END = end });
        }

        /// <summary>
        /// 全部用户在 [start, end) 内已发行的订单
        /// </summary>
        public DataTable GetUserRecentOrder(DateTime start, DateTime end)
        {
            return DbHelper.Query("select * from MKM_ORDER where START_FLAG>0 and CREATE_DATE>=@START and CREATE_DATE<@END order by CREATE_DATE desc",
                new { START = start, END = end });
        }

        /// <summary>
        /// 用户设计流程已完成、待发行生产通知单的有效订单
        /// </summary>
        public DataTable GetDesignCompletedListByUser(string userID)
        {
            // Joins the newest instance of the order-design flow. ProcessState 4 is taken as a
            // finished design, and START_FLAG 1 means only the design notice has been issued, so
            // orders already moved on to a production notice (flag 2) drop out.
            return DbHelper.Query("select o.* from MKM_ORDER o join WfProcessInstance p on p.ID=(select max(ID) from WfProcessInstance where ProcessGUID=@GUID and RecordGUID=o.ORDER_ID) "
                + "where o.CREATE_USER=@USER and o.STATUS='1' and o.START_FLAG=1 and p.ProcessState=4 order by o.CREATE_DATE desc",
                new { USER = userID, GUID = ALSAREL.Core.Bussiness.WFS.bllOrderDesignProcess.OrderDesignProcessId });
        }

        /// <summary>
        /// 用户在 [start, end) 内已发行生产通知单的订单
        /// </summary>
        public DataTable GetUserPublishedProduceNoticeOrder(string userID, string start, string end)
        {
            // Same shape as GetUserRecentOrder but limited to START_FLAG 2, with the bounds passed
            // as strings that the database compares against CREATE_DATE.
            return DbHelper.Query("select * from MKM_ORDER where CREATE_USER=@USER and START_FLAG=2 and CREATE_DATE>=@START and CREATE_DATE<@END order by CREATE_DATE desc",
                new { USER = userID, START = start, END = end });
        }

        #endregion

        #region 订单行

        /// <summary>
        /// 订单的产品行
        /// </summary>
        public DataTable GetDetails(string orderID)
        {
            return DbHelper.Query("select * from MKM_ORDER_DETAIL where ORDER_ID=@ID order by CREATE_DATE", new { ID = orderID });
        }

        /// <summary>
        /// 按 P_ID 取订单行；没有时为 null
        /// </summary>
        public MKM_ORDER_DETAIL GetDetail(string pID)
        {
            return DbHelper.First<MKM_ORDER_DETAIL>(DbHelper.Query("select * from MKM_ORDER_DETAIL where P_ID=@ID", new { ID = pID }));
        }

        public bool AddDetail(MKM_ORDER_DETAIL model)
        {
            return DbHelper.Insert("MKM_ORDER_DETAIL", model) > 0;
        }

        public bool UpdateDetail(MKM_ORDER_DETAIL model)
        {
            return DbHelper.Update("MKM_ORDER_DETAIL", model, "P_ID") > 0;
        }

        public bool DeleteDetail(MKM_ORDER_DETAIL model)
        {
            return DbHelper.Execute("delete from MKM_ORDER_DETAIL where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        /// <summary>
        /// 订单行的进度：发货状态，否则生产通知单流程所在步骤；ORDER_STATUS 为流程状态（1 进行中）
        /// </summary>
        public DataTable GetDetailStatus(string pid)
        {
            // The production-notice flow is keyed by the order ID, not the line, so every line of
            // one order shows the same step. The left join keeps a line whose order has no such
            // flow yet, with null step, state and instance ID. TEXTURE_DSCR is a constant empty
            // column and MATERIAL_DSCR is exposed as SPEC_DSCR, so the result carries both spec
            // and texture columns.
            return DbHelper.Query("select d.ORDER_ID, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_NUM, d.MATERIAL_DSCR as SPEC_DSCR, '' as TEXTURE_DSCR, "
                + "case when d.DELIVERY_STATUS=1 then '已下出货指示' else '' end as DELIVERY_STATUSNAME, p.ActivityName as MANUFACTURE_STATUSNAME, "
                + "p.ProcessState as ORDER_STATUS, p.ID as PROCESSINSTANCEID from MKM_ORDER_DETAIL d "
                + "left join WfProcessInstance p on p.ID=(select max(ID) from WfProcessInstance where ProcessGUID=@GUID and RecordGUID=d.ORDER_ID) where d.P_ID=@ID",
                new { ID = pid, GUID = ALSAREL.Core.Bussiness.WFS.bllProduceNoticeProcess.ProduceNoticeProcessId });
        }

        /// <summary>
        /// 产品选择：自制物料（MATERIAL_RESOURCE 3）
        /// </summary>
        public DataTable GetProductsForSelect()
        {
            return DbHelper.Query("select MATERIAL_ID, MATERIAL_NAME, MATERIAL_DSCR from BOM_MATERIAL where MATERIAL_RESOURCE='3' order by MATERIAL_ID");
        }

        #endregion

        #region 备件

        /// <summary>
        /// 订单的备件
        /// </summary>
        public List<MKM_ORDER_ACCESSORY> GetAccessories(string orderID)
        {
            return DbHelper.ToList<MKM_ORDER_ACCESSORY>(DbHelper.Query("select * from MKM_ORDER_ACCESSORY where ORDER_ID=@ID order by CREATE_DATE", new { ID = orderID }));
        }

        /// <summary>
        /// 新增备件；P_ID 为空时生成
        /// </summary>
        public bool AddAccessory(MKM_ORDER_ACCESSORY model)
        {
            // A caller-supplied P_ID is kept. Otherwise a new GUID is written into the passed
            // model, so the caller can read the key after the call.
            if (string.IsNullOrEmpty(model.P_ID))
            {
                model.P_ID = CommonHelper.GetGuid;
            }
            return DbHelper.Insert("MKM_ORDER_ACCESSORY", model) > 0;
        }

        public bool UpdateAccessory(MKM_ORDER_ACCESSORY model)
        {
            return DbHelper.Update("MKM_ORDER_ACCESSORY", model, "P_ID") > 0;
        }

        public bool DeleteAccessory(MKM_ORDER_ACCESSORY model)
        {
            return DbHelper.Execute("delete from MKM_ORDER_ACCESSORY where P_ID=@P_ID", new { model.P_ID }) > 0;
        }

        /// <summary>
        /// 备件选择：全部物料
        /// </summary>
        public List<BOM_MATERIAL> GetAccessoriesForSelect()
        {
            // Delegates to bllMaterial, so the list is every material it returns, not only
            // self-made ones as for product lines.
            return new bllMaterial().GetMaterialList();
        }

        #endregion

        /// <summary>
        /// 生产侧的近期订单：[start, end) 内录入、工号 userNum 在其订单主流程中办理过的订单
        /// </summary>
        public DataTable GetMmsRecentOrder(DateTime start, DateTime end, string userNum)
        {
            // An order qualifies when any activity instance of any main-process run for it was
            // ended by userNum; EXISTS keeps each order once however many steps the user handled.
            // STATUS is not filtered, so voided orders also appear. The range is half-open, as in
            // GetUserRecentOrder.
            return DbHelper.Query("select o.* from MKM_ORDER o where o.CREATE_DATE>=@START and o.CREATE_DATE<@END and exists (select 1 from WfProcessInstance p"
                + " join WfActivityInstance a on a.ProcessInstanceID=p.ID where p.ProcessGUID=@GUID and p.RecordGUID=o.ORDER_ID and a.EndedByUserID=@USER) order by o.CREATE_DATE desc",
                new { START = start, END = end, GUID = ALSAREL.Core.Bussiness.WFS.bllMainProcess.ProcessId, USER = userNum });
        }
    }
}
