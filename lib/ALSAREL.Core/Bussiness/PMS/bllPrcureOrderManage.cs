/*
 * Reads and writes purchase orders and the purchase demands they cover, all through parameterised
 * SQL on DbHelper, returning DataSets. An order is a header in PMS_ORDER, item rows in
 * PMS_ORDER_DETAIL keyed by P_ID, and PMS_ORDER_DEMAND_RELATION rows tying each P_ID to a
 * DEMAND_ID. Because relations are found through the details' P_ID, deletes and saves remove
 * relations, then details, then the header. Order and item numbers come from named counters in
 * PMS_SEQ. Editing is gated on STATUS: saving is refused unless the order is new, 0 or 3, and
 * submitting moves only 0 or 3 to 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PMS
{
    /// <summary>
    /// 采购订单（PMS_ORDER、PMS_ORDER_DETAIL、PMS_ORDER_DEMAND_RELATION）与采购需求（PMS_DEMAND）
    /// ORDER_TYPE 0 非标，1 标准物料；STATUS 0 暂存，1 已提交，3 退回可改
    /// </summary>
    public class bllPrcureOrderManage
    {
        /// <summary>
        /// 某状态、某类型的订单
        /// </summary>
        public DataSet GetPmsOrder(string status, string orderType)
        {
            return DbHelper.QuerySet(OrderSql + " where o.STATUS=@STATUS and o.ORDER_TYPE=@ORDER_TYPE order by o.CREATE_DATE desc",
                new { STATUS = status, ORDER_TYPE = orderType });
        }

        /// <summary>
        /// 某状态、某类型、创建日期在 startDate..endDate（yyyy-MM-dd，含两端）的订单
        /// </summary>
        public DataSet GetSubmitPmsOrder(string status, string orderType, string startDate, string endDate)
        {
            // date() drops the time part, so both ends count as whole days; passing the same
            // string as start and end returns that single day's orders.
            return DbHelper.QuerySet(OrderSql + " where o.STATUS=@STATUS and o.ORDER_TYPE=@ORDER_TYPE and date(o.CREATE_DATE) between @START and @END order by o.CREATE_DATE desc",
                new { STATUS = status, ORDER_TYPE = orderType, START = startDate, END = endDate });
        }

        /// <summary>
        /// The left join keeps orders whose supplier row is missing, and in that case the supplier
        /// name falls back to the one stored on the order. CREATE_DATE is returned as formatted
        /// text, not as a date.
        /// </summary>
        private const string OrderSql = "select o.ORDER_ID, o.ORDER_TYPE, o.SUPPLIER_ID, ifnull(s.SUPPLIER_NAME, o.SUPPLIER_NAME) SUPPLIER_NAME, o.CONTRACT_CODE, "
            + "o.CONTRACT_PRICE, o.CURRENCY, o.STATUS, date_format(o.CREATE_DATE,'%Y-%m-%d') CREATE_DATE, o.REMARK "
            + "from PMS_ORDER o left join PMS_SUPPLIER s on s.SUPPLIER_ID=o.SUPPLIER_ID";

        /// <summary>
        /// 删除订单及其明细、需求对应
        /// </summary>
        public bool DeleteOrder(string orderId)
        {
            // Relations go first, because their P_IDs are found through the detail rows that the
            // next statement deletes.
            DbHelper.Execute("delete from PMS_ORDER_DEMAND_RELATION where P_ID in (select P_ID from PMS_ORDER_DETAIL where ORDER_ID=@ORDER_ID)", new { ORDER_ID = orderId });
            DbHelper.Execute("delete from PMS_ORDER_DETAIL where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId });
            // The result reflects only the header delete, so an order with details but no header
            // row still loses its details and returns false.
            return DbHelper.Execute("delete from PMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId }) > 0;
        }

        /// <summary>
        /// 订单明细
        /// </summary>
        public DataSet GetOrderItemDetailInfo(string orderId)
        {
            return DbHelper.QuerySet("select P_ID, ITEM_ID, MATERIAL_NAME, MATERIAL_ID, SPEC_DSCR, TEXTURE_DSCR, MATERIAL_NUM, MATERIAL_PRICE, DISCOUNT, "
                + "date_format(PLAN_ARRIVAL_DATE,'%Y-%m-%d') PLAN_ARRIVAL_DATE, CURRENCY, REMARK from PMS_ORDER_DETAIL where ORDER_ID=@ORDER_ID order by SEQ_NO, ITEM_ID",
                new { ORDER_ID = orderId });
        }

        /// <summary>
        /// 采购合同报表数据：合同（订单）抬头、供应商与每个采购项一行
        /// </summary>
        public DataSet GetContractReportData(string contractId)
        {
            // The inner join means an order with no items returns no rows. AMOUNT is quantity
            // times price per line, for example 3 × 12.5 = 37.5, with no discount applied.
            return DbHelper.QuerySet("select o.ORDER_ID, o.CONTRACT_CODE, o.SUPPLIER_ID, ifnull(s.SUPPLIER_NAME, o.SUPPLIER_NAME) SUPPLIER_NAME, s.ADDRESS, s.TELPHONE, "
                + "s.SUPPLIER_CONTACTOR, o.CONTRACT_PRICE, o.CURRENCY, o.ARRIVAL_ADDRESS, o.ARRIVAL_CONTACTOR, o.ARRIVAL_TELPHONE, "
                + "date_format(o.CREATE_DATE,'%Y-%m-%d') CREATE_DATE, d.ITEM_ID, d.MATERIAL_ID, d.MATERIAL_NAME, d.SPEC_DSCR, d.TEXTURE_DSCR, d.MATERIAL_NUM, "
                + "d.MATERIAL_PRICE, d.MATERIAL_NUM*d.MATERIAL_PRICE AMOUNT, date_format(d.PLAN_ARRIVAL_DATE,'%Y-%m-%d') PLAN_ARRIVAL_DATE, d.REMARK "
                + "from PMS_ORDER o join PMS_ORDER_DETAIL d on d.ORDER_ID=o.ORDER_ID left join PMS_SUPPLIER s on s.SUPPLIER_ID=o.SUPPLIER_ID "
                + "where o.ORDER_ID=@ORDER_ID order by d.SEQ_NO, d.ITEM_ID", new { ORDER_ID = contractId });
        }

        /// <summary>
        /// 有订单号时为订单抬头（每张发票一行，含发票号与金额）；为空时为公司默认的到货信息
        /// </summary>
        public DataSet GetCompanyInfo(string orderId)
        {
            // A null or empty order ID selects the company defaults instead of an order.
            if (string.IsNullOrEmpty(orderId))
            {
                // Only the first row of PMS_COMPANY_INFO is used.
                return DbHelper.QuerySet("select ARRIVAL_ADDRESS, ARRIVAL_CONTACTOR, ARRIVAL_TELPHONE, CURRENCY from PMS_COMPANY_INFO limit 1");
            }
            // Invoices are left-joined, so the header repeats once per invoice; an order with no
            // invoice gives one row with INVOICE_ID '' and INVOICE_AMOUNT 0.
            return DbHelper.QuerySet("select o.ARRIVAL_ADDRESS, o.ARRIVAL_CONTACTOR, o.ARRIVAL_TELPHONE, o.CONTRACT_CODE, o.CREATE_DATE, o.DISCOUNT, o.REMARK, "
                + "o.SUPPLIER_ID, o.CURRENCY, o.CONTRACT_PRICE, o.STATUS, ifnull(i.INVOICE_ID,'') INVOICE_ID, ifnull(i.INVOICE_AMOUNT,0) INVOICE_AMOUNT "
                + "from PMS_ORDER o left join FMS_INVOICE i on i.ORDER_ID=o.ORDER_ID where o.ORDER_ID=@ORDER_ID order by i.INVOICE_ID", new { ORDER_ID = orderId });
        }

        /// <summary>
        /// 下一个订单号（日期+四位流水）
        /// </summary>
        public DataSet GetElnetoOrderNo()
        {
            return NextNo("ORDER");
        }

        /// <summary>
        /// 下一个采购项号（日期+四位流水），每次调用前进
        /// </summary>
        public DataSet GetPOrderNo()
        {
            return NextNo("ITEM");
        }

        private static DataSet NextNo(string name)
        {
            // The upsert creates the counter at 1 on first use and adds 1 on every later call. The
            // counter is not keyed by day, so only the date prefix changes from day to day; a
            // counter of 7 gives the day's yyyyMMdd followed by "0007".
            DbHelper.Execute("insert into PMS_SEQ (SEQ_NAME, SEQ_VALUE) values (@SEQ_NAME, 1) on duplicate key update SEQ_VALUE=SEQ_VALUE+1", new { SEQ_NAME = name });
            // Returns one row with one unnamed column holding the number as text.
            return DbHelper.QuerySet("select concat(date_format(now(),'%Y%m%d'), lpad(SEQ_VALUE, 4, '0')) from PMS_SEQ where SEQ_NAME=@SEQ_NAME", new { SEQ_NAME = name });
        }

        /// <summary>
        /// 供应商下拉：标准物料订单（"1"）为有供应物料的供应商，其余为全部供应商
        /// </summary>
        public DataSet GetSupplier(string orderId, string orderType)
        {
            string sql = "select SUPPLIER_ID, SUPPLIER_NAME from PMS_SUPPLIER s";
            // Only type "1" narrows the list; any other value, including null, lists every
            // supplier.
            if (orderType == "1")
            {
                // exists keeps suppliers with at least one material row and does not repeat a
                // supplier for each material.
                sql += " where exists (select 1 from PMS_SUPPLIER_MATERIAL m where m.SUPPLIER_ID=s.SUPPLIER_ID)";
            }
            return DbHelper.QuerySet(sql + " order by SUPPLIER_ID");
        }

        /// <summary>
        /// 供应商联系人与电话
        /// </summary>
        public DataSet GetSupplierData(string supplierId)
        {
            return DbHelper.QuerySet("select SUPPLIER_CONTACTOR, TELPHONE from PMS_SUPPLIER where SUPPLIER_ID=@SUPPLIER_ID", new { SUPPLIER_ID = supplierId });
        }

        /// <summary>
        /// 非标订单表格：订单已有的采购项（FLAG true），未提交时加上尚未下单的非标需求；单价缺省取供应商物料价
        /// </summary>
        public DataSet GetSupplierOrderData(string orderId, string supplierId, string isSubmit)
        {
            return OrderDemands(0, orderId, supplierId, isSubmit);
        }

        /// <summary>
        /// 标准物料订单表格，同 GetSupplierOrderData
        /// </summary>
        public DataSet GetSupplierOrderStandardData(string orderId, string supplierId, string isSubmit)
        {
            return OrderDemands(1, orderId, supplierId, isSubmit);
        }

        /// <summary>
        /// demandType 0 or 1 mirrors ORDER_TYPE, so each order type lists only demands of its own
        /// kind.
        /// </summary>
        private static DataSet OrderDemands(int demandType, string orderId, string supplierId, string isSubmit)
        {
            // FLAG is 'true' when the demand is already an item of this order. Currency and price
            // come first from that item, then the supplier's material row, then the demand's
            // currency or a price of 0. SEQ_NO defaults to 1 for demands not yet ordered.
            string sql = "select d.DEMAND_ID, case when od.P_ID is null then 'false' else 'true' end FLAG, ifnull(od.CURRENCY, ifnull(sm.CURRENCY, d.CURRENCY)) CURRENCY, "
                + "d.MATERIAL_ID, d.MATERIAL_NAME, ifnull(od.MATERIAL_PRICE, ifnull(sm.PRICE, 0)) MATERIAL_PRICE, "
                + "date_format(ifnull(od.PLAN_ARRIVAL_DATE, d.PLAN_ARRIVAL_DATE),'%Y-%m-%d') PLAN_ARRIVAL_DATE, ifnull(od.REMARK, d.REMARK) REMARK, "
                + "ifnull(od.SEQ_NO, 1) SEQ_NO, d.SPEC_DSCR, d.TEXTURE_DSCR, ifnull(od.MATERIAL_NUM, d.DEMAND_NUM) MATERIAL_NUM, d.BATCH_CODE "
                + "from PMS_DEMAND d "
                + "left join (PMS_ORDER_DEMAND_RELATION r join PMS_ORDER_DETAIL od on od.P_ID=r.P_ID and od.ORDER_ID=@ORDER_ID) on r.DEMAND_ID=d.DEMAND_ID "
                + "left join PMS_SUPPLIER_MATERIAL sm on sm.SUPPLIER_ID=@SUPPLIER_ID and sm.MATERIAL_ID=d.MATERIAL_ID "
                + "where d.DEMAND_TYPE=@DEMAND_TYPE and (od.P_ID is not null or (@IS_SUBMIT<>'SUBMIT' "
                + "and not exists (select 1 from PMS_ORDER_DEMAND_RELATION r2 where r2.DEMAND_ID=d.DEMAND_ID))) order by d.DEMAND_ID";
            // Null supplier and isSubmit become ''. An empty supplier ID matches no supplier
            // material, so prices come from the order item or fall to 0.
            return DbHelper.QuerySet(sql, new { ORDER_ID = orderId, SUPPLIER_ID = supplierId ?? "", DEMAND_TYPE = demandType, IS_SUBMIT = isSubmit ?? "" });
        }

        /// <summary>
        /// 保存订单：以传入的抬头、明细与需求对应替换原订单；已提交（状态不是 0、3）的订单不能再改
        /// </summary>
        public bool SaveSupplierAllOrderData(string orderId, PMS_ORDER order, List<PMS_ORDER_DETAIL> details, List<PMS_ORDER_DEMAND_RELATION> relations)
        {
            // A missing order gives null and is treated as new, so the save goes ahead.
            object status = DbHelper.Scalar("select STATUS from PMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId });
            // Status 1, or any value other than 0 and 3, rejects the save with nothing changed.
            if (status != null && Convert.ToInt32(status) != 0 && Convert.ToInt32(status) != 3)
            {
                return false;
            }
            // The save replaces everything: old rows are deleted and the passed objects are
            // inserted. The lists must hold every item and relation to keep, and empty lists leave
            // only the header.
            DbHelper.Execute("delete from PMS_ORDER_DEMAND_RELATION where P_ID in (select P_ID from PMS_ORDER_DETAIL where ORDER_ID=@ORDER_ID)", new { ORDER_ID = orderId });
            DbHelper.Execute("delete from PMS_ORDER_DETAIL where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId });
            DbHelper.Execute("delete from PMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId });
            DbHelper.Insert("PMS_ORDER", order);
            foreach (PMS_ORDER_DETAIL d in details)
            {
                DbHelper.Insert("PMS_ORDER_DETAIL", d);
            }
            foreach (PMS_ORDER_DEMAND_RELATION r in relations)
            {
                DbHelper.Insert("PMS_ORDER_DEMAND_RELATION", r);
            }
            return true;
        }

        /// <summary>
        /// 提交订单（暂存或退回的订单改为已提交）
        /// </summary>
        public bool submitPmsOrder(string orderId)
        {
            // The status guard is in the WHERE clause, so false means the order is missing or was
            // not in status 0 or 3.
            return DbHelper.Execute("update PMS_ORDER set STATUS=1 where ORDER_ID=@ORDER_ID and STATUS in (0,3)", new { ORDER_ID = orderId }) > 0;
        }

        /// <summary>
        /// 订单号未被使用时返回 true
        /// </summary>
        public bool CheckOrderId(string orderId)
        {
            // A count of "0" means the number is still free.
            return DbHelper.Scalar("select count(*) from PMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderId }).ToString() == "0";
        }

        /// <summary>
        /// 删除采购需求及为它下的采购项
        /// </summary>
        public bool Delete(string demandId)
        {
            // Here the detail rows are found through the relations, so details go before
            // relations, the reverse of DeleteOrder. Order headers stay in place even if they lose
            // all their items.
            DbHelper.Execute("delete from PMS_ORDER_DETAIL where P_ID in (select P_ID from PMS_ORDER_DEMAND_RELATION where DEMAND_ID=@DEMAND_ID)", new { DEMAND_ID = demandId });
            DbHelper.Execute("delete from PMS_ORDER_DEMAND_RELATION where DEMAND_ID=@DEMAND_ID", new { DEMAND_ID = demandId });
            return DbHelper.Execute("delete from PMS_DEMAND where DEMAND_ID=@DEMAND_ID", new { DEMAND_ID = demandId }) > 0;
        }
    }
}
