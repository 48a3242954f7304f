/*
 * Loads the print rows for production receipts: each received material line, with its receipt and,
 * where one is linked, its work order.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 生产入库单打印
    /// </summary>
    public partial class bllproductionrk
    {
        /// <summary>
        /// 生产入库单（带引号的单号列表 'a','b'）的入库物料及其工单
        /// </summary>
        public DataTable Getwispg_print2(string rkCodesInList)
        {
            // p is handed to InParameters with the code list and then to Query, so the IN clause
            // and its parameter values come from the same dictionary.
            Dictionary<string, object> p = new Dictionary<string, object>();
            // The left join on WIS_pg keeps receipts that have no work order, with the order
            // fields null.
            return DbHelper.Query("select r.rkcode, r.createtime, g.pg_code, g.pplan_code, g.batch_code, g.process_name, s.MATERIAL_ID, s.MATERIAL_NAME, g.pg_num, s.STORAGE_NUM "
                + "from wms_rkstorage r join WMS_STORAGE s on s.rk_id=r.rk_id left join WIS_pg g on g.pg_id=r.pg_id "
                + "where r.rkcode in (" + DbHelper.InParameters(rkCodesInList, p) + ") order by r.rkcode", p);
        }
    }
}
