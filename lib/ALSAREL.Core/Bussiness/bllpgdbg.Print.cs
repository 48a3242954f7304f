/*
 * Feeds routing-sheet printing. It lists the batches dispatched in a date range, then, for one
 * plan and batch, reads the header and the per-process detail with report totals.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 流转单打印：一个批次的工单按工序流转
    /// </summary>
    public partial class bllpgdbg
    {
        /// <summary>
        /// 派工日期在 start 至 end（含）之间的批次：pplan_id、pplan_code、batch_code、物料、pplan_num1、pg_time
        /// </summary>
        public DataTable printwislzd(string start, string end)
        {
            // The end bound is compared as less than the following day, so orders dispatched at
            // any time on the end day still count. Each batch gives one row: pplan_num1 takes the
            // largest value and pg_time the earliest dispatch. Orders without a batch code are
            // left out.
            return DbHelper.Query("select pplan_id, pplan_code, batch_code, pg_material_id, pg_material_name, max(pplan_num1) as pplan_num1, min(pg_time) as pg_time from WIS_pg "
                + "where batch_code is not null and pg_time>=@START and pg_time<date_add(@END, interval 1 day) group by pplan_id, pplan_code, batch_code, pg_material_id, pg_material_name "
                + "order by pg_time desc", new { START = start, END = end });
        }

        /// <summary>
        /// 流转单表头：pplan_code、batch_code、MATERIAL_ID、MATERIAL_NAME、SPEC_DSCR、UNIT、pplan_num1
        /// </summary>
        public DataTable printwislzd1(string pplan_id, string batch_code)
        {
            // Header values come from the batch's first order by pg_id.
            return DbHelper.Query("select g.pplan_code, g.batch_code, g.pg_material_id as MATERIAL_ID, g.pg_material_name as MATERIAL_NAME, m.SPEC_DSCR, m.UNIT, g.pplan_num1 "
                + "from WIS_pg g left join BOM_MATERIAL m on m.MATERIAL_ID=g.pg_material_id where g.pplan_id=@ID and g.batch_code=@BATCH order by g.pg_id limit 1", new { ID = pplan_id, BATCH = batch_code });
        }

        /// <summary>
        /// 流转单明细：批次的工单按工序号排列，及其报工合计
        /// </summary>
        public DataTable Getwislzd1(string pplan_id, string batch_code)
        {
            // The subqueries return null good_num and bg_end for an order with no reports. Process
            // codes sort numerically, with ties broken by pg_id.
            return DbHelper.Query("select g.process_code, g.process_name, g.pg_code, g.pg_num, g.bg_username, g.pg_device_name, "
                + "(select sum(b.good_num) from WIS_bg b where b.pg_id=g.pg_id) as good_num, (select max(b.bg_end) from WIS_bg b where b.pg_id=g.pg_id) as bg_end "
                + "from WIS_pg g where g.pplan_id=@ID and g.batch_code=@BATCH order by cast(g.process_code as signed), g.pg_id", new { ID = pplan_id, BATCH = batch_code });
        }
    }
}
