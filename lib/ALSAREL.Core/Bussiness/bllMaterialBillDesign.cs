using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 订单物料清单设计
    /// </summary>
    public partial class bllMaterialBillDesign
    {
        /// <summary>
        /// 订单行（或生产任务）某清单行的工序
        /// </summary>
        public DataTable GetMmsOrderProcess(string orderPID, object x, string billPID)
        {
            return DbHelper.Query("select * from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID and BILL_P_ID=@BILL_P_ID order by SEQ_NO",
                new { ORDER_ID = orderPID, BILL_P_ID = billPID });
        }
    }
}
