/*
 * Finds the work orders that can still be received into stock as finished product.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 生产入库：计划最后工序的工单及其可入库数
    /// </summary>
    public partial class bllproductionrk
    {
        /// <summary>
        /// 可入库的工单（所在计划的最后工序，工单数量减去已生产入库的数量大于零）：pg_id、pg_code、pg_material_id、pg_material_name、pg_num、can_store_num
        /// </summary>
        public DataTable Getwispg(string userId = null)
        {
            // Only orders at the plan's highest numeric process_code count. can_store_num
            // subtracts everything already received for the order on production receipts (rktype
            // 2): pg_num 100 with 30 received gives 70. The having clause filters on that alias,
            // so fully received orders drop out.
            return DbHelper.Query("select p.pg_id, p.pg_code, p.pplan_code, p.process_name, p.pg_material_id, p.pg_material_name, p.pg_num, "
                + "p.pg_num - ifnull((select sum(s.STORAGE_NUM) from wms_rkstorage r join WMS_STORAGE s on s.rk_id=r.rk_id where r.rktype=2 and r.pg_id=p.pg_id),0) as can_store_num "
                + "from WIS_pg p where cast(p.process_code as signed)=(select max(cast(l.process_code as signed)) from WIS_pg l where l.pplan_code=p.pplan_code) "
                + "having can_store_num>0 order by p.pg_id");
        }
    }
}
