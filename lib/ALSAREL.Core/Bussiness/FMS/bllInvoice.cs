using System;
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
            return DbHelper.Query(sql);
        }

        /// <summary>
        /// 未收完款的单据（type "1" 销售单），时间段按单据创建日期
        /// </summary>
        /// <returns>ORDER_ID、CUSTOMER、ORDER_AMOUNT、RECEIVED_AMOUNT、OPEN_AMOUNT、CREATE_DATE</returns>
        public DataTable GetNeedReceiptOrderList(string type, string start, string end)
        {
            return DbHelper.Query("select o.ORDER_ID, o.CUSTOMER, o.ORDER_AMOUNT, ifnull(r.AMOUNT, 0) RECEIVED_AMOUNT, o.ORDER_AMOUNT - ifnull(r.AMOUNT, 0) OPEN_AMOUNT, o.CREATE_DATE "
                + "from MKM_ORDER o left join (select ORDER_ID, sum(AMOUNT) AMOUNT from FMS_RECEIPT where PAY_TYPE=1 group by ORDER_ID) r on r.ORDER_ID=o.ORDER_ID "
                + "where @type='1' and o.ORDER_AMOUNT > ifnull(r.AMOUNT, 0) and date(o.CREATE_DATE) between @start and @end order by o.CREATE_DATE desc",
                new { type, start, end });
        }

        /// <summary>
        /// 未付完款的采购单，时间段按单据创建日期
        /// </summary>
        /// <returns>ORDER_ID、SUPPLIER_NAME、ORDER_AMOUNT、RECEIVED_AMOUNT、OPEN_AMOUNT、CREATE_DATE</returns>
        public DataTable GetNeedPaymentOrderList(string start, string end)
        {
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
            return DbHelper.Query("select * from FMS_RECEIPT where ORDER_ID=@orderId order by PAY_DATE, CREATE_DATE", new { orderId });
        }

        /// <summary>
        /// 新增（P_ID 为空或未保存）或修改收付款，失败返回 -1
        /// </summary>
        public int SaveMoney(FMS_RECEIPT receipt)
        {
            try
            {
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
            return DbHelper.Execute("delete from FMS_RECEIPT where P_ID=@P_ID", new { receipt.P_ID });
        }
    }
}
