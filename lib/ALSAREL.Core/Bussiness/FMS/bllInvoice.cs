/*
 * Finance queries and writes over receipts and payments, invoices, and their links to sales,
 * after-sale and purchase orders, all run through DbHelper with named @ parameters. Open-balance
 * lists subtract summed FMS_RECEIPT rows from each order's amount. PAY_TYPE 1 rows count against
 * sales and after-sale orders, and PAY_TYPE 2 rows count against purchase orders. Sales and
 * after-sale orders are tied to invoices through the FMS_ORDER_INVOICE link table, while a
 * purchase order is tied by writing its number into the invoice's own ORDER_ID column. Save
 * methods turn exceptions into -1 or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.FMS
{
    /// <summary>
    /// 财务：发票、收付款、成本项与价格计算
    /// </summary>
    public partial class bllInvoice
    {
        /// <summary>
        /// 执行配置的查询 SQL（选项框的 TEXT、VALUE）
        /// </summary>
        public DataTable GetResultBySql(string sql)
        {
            // The sql is run verbatim with no parameters, so it must be a complete statement.
            return DbHelper.Query(sql);
        }

        /// <summary>
        /// 售后单据：保修期外的售后任务单，金额为备件（数量×单价）与任务费用之和
        /// </summary>
        private const string AfterSaleOrderSql = "(select t.TASK_ID ORDER_ID, t.CUSTOM_ID CUSTOMER, t.CREATE_DATE, "
            + "ifnull((select sum(b.MATERIAL_NUM * b.MATERIAL_PRICE) from PTM_MATERIAL_BILL b where b.TASK_ID=t.TASK_ID), 0) "
            + "+ ifnull((select sum(c.COST_NUM) from PTM_TASK_COST c where c.TASK_ID=t.TASK_ID), 0) ORDER_AMOUNT from PTM_TASK t where t.GUARANTEE_FLAG=0)";

        /// <summary>
        /// 未收完款的单据（type "1" 销售单，"2" 售后单据），时间段按单据创建日期
        /// </summary>
        /// <returns>ORDER_ID、CUSTOMER、ORDER_AMOUNT、RECEIVED_AMOUNT、OPEN_AMOUNT、CREATE_DATE</returns>
        public DataTable GetNeedReceiptOrderList(string type, string start, string end)
        {
            // The order source is either MKM_ORDER or the after-sale subquery, which exposes the
            // same ORDER_ID, CUSTOMER, CREATE_DATE and ORDER_AMOUNT columns. Its amount wraps each
            // sum in ifnull, so a task with no materials still gets a number: 2 parts at 50 plus
            // 30 in costs gives 130. Receipts are summed per order and left joined, so an order
            // with none counts 0 received. An order of 1000 with receipts of 300 and 200 shows 500
            // open, and it drops out once receipts reach 1000. Any type other than "1" or "2"
            // yields no rows, and both dates are inclusive whole days.
            return DbHelper.Query("select o.ORDER_ID, o.CUSTOMER, o.ORDER_AMOUNT, ifnull(r.AMOUNT, 0) RECEIVED_AMOUNT, o.ORDER_AMOUNT - ifnull(r.AMOUNT, 0) OPEN_AMOUNT, o.CREATE_DATE "
                + "from " + (type == "2" ? AfterSaleOrderSql : "MKM_ORDER") + " o left join (select ORDER_ID, sum(AMOUNT) AMOUNT from FMS_RECEIPT where PAY_TYPE=1 group by ORDER_ID) r on r.ORDER_ID=o.ORDER_ID "
                + "where @type in ('1', '2') and o.ORDER_AMOUNT > ifnull(r.AMOUNT, 0) and date(o.CREATE_DATE) between @start and @end order by o.CREATE_DATE desc",
                new { type, start, end });
        }

        /// <summary>
        /// 未付完款的采购单，时间段按单据创建日期
        /// </summary>
        /// <returns>ORDER_ID、SUPPLIER_NAME、ORDER_AMOUNT、RECEIVED_AMOUNT、OPEN_AMOUNT、CREATE_DATE</returns>
        public DataTable GetNeedPaymentOrderList(string start, string end)
        {
            // Same open-balance rule as the receipt list, but against CONTRACT_PRICE and PAY_TYPE
            // 2 rows; the paid total still comes back under the RECEIVED_AMOUNT name.
            return DbHelper.Query("select o.ORDER_ID, o.SUPPLIER_NAME, o.CONTRACT_PRICE ORDER_AMOUNT, ifnull(r.AMOUNT, 0) RECEIVED_AMOUNT, o.CONTRACT_PRICE - ifnull(r.AMOUNT, 0) OPEN_AMOUNT, o.CREATE_DATE "
                + "from PMS_ORDER o left join (select ORDER_ID, sum(AMOUNT) AMOUNT from FMS_RECEIPT where PAY_TYPE=2 group by ORDER_ID) r on r.ORDER_ID=o.ORDER_ID "
                + "where o.CONTRACT_PRICE > ifnull(r.AMOUNT, 0) and date(o.CREATE_DATE) between @start and @end order by o.CREATE_DATE desc",
                new { start, end });
        }

        /// <summary>
        /// 单据的收付款记录
        /// </summary>
        public DataTable GetReceiptMoneyByOrder(string orderId)
        {
            // Returns both receipt and payment rows, since PAY_TYPE is not filtered.
            return DbHelper.Query("select * from FMS_RECEIPT where ORDER_ID=@orderId order by PAY_DATE, CREATE_DATE", new { orderId });
        }

        /// <summary>
        /// 新增（P_ID 为空或未保存）或修改收付款，失败返回 -1
        /// </summary>
        public int SaveMoney(FMS_RECEIPT receipt)
        {
            try
            {
                // An existing P_ID is updated only when a row with it is found. A P_ID supplied by
                // the caller but absent from the table is inserted as given, and only an empty one
                // gets a new GUID.
                if (!string.IsNullOrEmpty(receipt.P_ID) && DbHelper.Scalar("select 1 from FMS_RECEIPT where P_ID=@P_ID", new { receipt.P_ID }) != null)
                    return DbHelper.Update("FMS_RECEIPT", receipt, "P_ID");
                if (string.IsNullOrEmpty(receipt.P_ID)) receipt.P_ID = Guid.NewGuid().ToString();
                return DbHelper.Insert("FMS_RECEIPT", receipt);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 移除收付款（按 P_ID）
        /// </summary>
        public int RemoveMoney(FMS_RECEIPT receipt)
        {
            // Returns the number of rows removed, 0 when the P_ID is unknown; exceptions are not
            // caught here.
            return DbHelper.Execute("delete from FMS_RECEIPT where P_ID=@P_ID", new { receipt.P_ID });
        }

        /// <summary>
        /// 全部发票
        /// </summary>
        public DataTable GetInvoiceList()
        {
            return DbHelper.Query("select * from FMS_INVOICE order by INVOICE_DATE desc, CREATE_DATE desc");
        }

        /// <summary>
        /// 新增（pid 为空）或修改发票，失败返回 -1
        /// </summary>
        public int SaveInvoice(FMS_INVOICE invoice, string userId, string pid)
        {
            try
            {
                // A non-empty pid overwrites the invoice's P_ID and updates that row; CREATE_USER
                // and CREATE_DATE are set only on insert.
                if (!string.IsNullOrEmpty(pid))
                {
                    invoice.P_ID = pid;
                    return DbHelper.Update("FMS_INVOICE", invoice, "P_ID");
                }
                invoice.P_ID = Guid.NewGuid().ToString();
                invoice.CREATE_USER = userId;
                invoice.CREATE_DATE = DateTime.Now;
                return DbHelper.Insert("FMS_INVOICE", invoice);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除发票及其与单据的关联
        /// </summary>
        public int DeleteInvoice(string pid)
        {
            // Link rows go first so no FMS_ORDER_INVOICE row is left pointing at a removed
            // invoice; the return value counts only the invoice row.
            DbHelper.Execute("delete from FMS_ORDER_INVOICE where INVOICE_P_ID=@pid", new { pid });
            return DbHelper.Execute("delete from FMS_INVOICE where P_ID=@pid", new { pid });
        }

        /// <summary>
        /// 尚未开票的销售单（type "1"）或售后单据（type "3"），时间段按单据创建日期
        /// </summary>
        public DataTable GetNeedInvoiceList(string type, string start, string end)
        {
            // After-sale documents count as invoiced once any link row exists, and zero-amount
            // tasks are never listed. Sales orders use their INVOICE_FLAG instead, with null read
            // as 0. Any type other than "1" or "3" gets an empty result from the second query.
            if (type == "3")
                return DbHelper.Query("select o.* from " + AfterSaleOrderSql + " o where o.ORDER_AMOUNT > 0 and not exists (select 1 from FMS_ORDER_INVOICE l where l.ORDER_ID=o.ORDER_ID) "
                    + "and date(o.CREATE_DATE) between @start and @end order by o.CREATE_DATE desc", new { start, end });
            return DbHelper.Query("select ORDER_ID, CUSTOMER, ORDER_AMOUNT, CREATE_DATE from MKM_ORDER where @type='1' and ifnull(INVOICE_FLAG, 0)=0 "
                + "and date(CREATE_DATE) between @start and @end order by CREATE_DATE desc", new { type, start, end });
        }

        /// <summary>
        /// 某类发票，已关联到该单据的 FLAG 为 "1"；type 2 为采购发票（无销售类型，未关联或关联到该采购单）
        /// </summary>
        public DataTable GetInvoiceListByOrder(int type, string orderId)
        {
            // Purchase invoices carry no INVOICE_TYPE and record their order directly, so this
            // lists invoices still free or already on this order, with FLAG marking the latter.
            if (type == 2)
                return DbHelper.Query("select i.*, case when i.ORDER_ID=@orderId then '1' else '0' end FLAG from FMS_INVOICE i "
                    + "where i.INVOICE_TYPE is null and (i.ORDER_ID is null or i.ORDER_ID='' or i.ORDER_ID=@orderId) order by i.INVOICE_DATE desc", new { orderId });
            // The link join is limited to this order, so each invoice appears once, with FLAG '1'
            // when it is linked here; invoices of other types are excluded.
            return DbHelper.Query("select i.*, case when l.ORDER_ID is null then '0' else '1' end FLAG from FMS_INVOICE i "
                + "left join FMS_ORDER_INVOICE l on l.INVOICE_P_ID=i.P_ID and l.ORDER_ID=@orderId where i.INVOICE_TYPE=@type order by i.INVOICE_DATE desc",
                new { type, orderId });
        }

        /// <summary>
        /// 单据的发票改为所选发票，单据有发票即为已开票
        /// </summary>
        public bool SaveOrderInvoiceInfo(List<FMS_INVOICE> invoices, List<MKM_ORDER> orders, string userId)
        {
            try
            {
                foreach (MKM_ORDER order in orders)
                {
                    // Existing links are dropped before the selected invoices are inserted, so the
                    // result replaces rather than adds: 2 orders and 3 invoices leave 6 link rows.
                    // An empty invoice list unlinks the order and sets INVOICE_FLAG to 0.
                    DbHelper.Execute("delete from FMS_ORDER_INVOICE where ORDER_ID=@ORDER_ID", new { order.ORDER_ID });
                    foreach (FMS_INVOICE invoice in invoices)
                        DbHelper.Execute("insert into FMS_ORDER_INVOICE (ORDER_ID, INVOICE_P_ID, CREATE_USER, CREATE_DATE) values (@ORDER_ID, @P_ID, @userId, now())",
                            new { order.ORDER_ID, invoice.P_ID, userId });
                    DbHelper.Execute("update MKM_ORDER set INVOICE_FLAG=@flag where ORDER_ID=@ORDER_ID", new { flag = invoices.Count > 0 ? 1 : 0, order.ORDER_ID });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 尚无发票的采购单，时间段按单据创建日期
        /// </summary>
        public DataTable GetNotPurchaseInvoice(string start, string end)
        {
            // An order counts as invoiced as soon as any invoice's ORDER_ID names it.
            return DbHelper.Query("select o.ORDER_ID, o.SUPPLIER_NAME, o.CONTRACT_CODE, o.CONTRACT_PRICE, o.CREATE_DATE from PMS_ORDER o "
                + "where not exists (select 1 from FMS_INVOICE i where i.ORDER_ID=o.ORDER_ID) and date(o.CREATE_DATE) between @start and @end order by o.CREATE_DATE desc",
                new { start, end });
        }

        /// <summary>
        /// 采购单的发票改为所选发票（发票的 ORDER_ID 即采购单号）
        /// </summary>
        public bool SavePurchaseOrderInvoice(List<FMS_INVOICE> invoices, List<PMS_ORDER> orders, string userId)
        {
            try
            {
                foreach (PMS_ORDER order in orders)
                {
                    // Invoices on this order are released before the selected ones are assigned.
                    // Because an invoice holds a single ORDER_ID, with several orders each
                    // selected invoice ends up on the last order in the list.
                    DbHelper.Execute("update FMS_INVOICE set ORDER_ID=null where ORDER_ID=@ORDER_ID", new { order.ORDER_ID });
                    foreach (FMS_INVOICE invoice in invoices)
                        DbHelper.Execute("update FMS_INVOICE set ORDER_ID=@ORDER_ID where P_ID=@P_ID", new { order.ORDER_ID, invoice.P_ID });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
