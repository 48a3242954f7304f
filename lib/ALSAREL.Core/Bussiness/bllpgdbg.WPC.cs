/*
 * Serves the workshop terminal's material-requisition screen and route sheet. It reads a work
 * order, derives the materials the order needs from its BOM version, stores the requisition header
 * in WIS_ll and its lines in WIS_llm, and reads saved requisitions back. A saved requisition is
 * reloaded by ll_id through GetSlpgInfo_1 and GetPgSubmitInfo_2. These return the same columns as
 * GetPgInfo and GetPgSubmitInfo, so one page can show a new or a saved requisition.
 */
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 车间终端：领料申请（WIS_ll、WIS_llm）与流转单
    /// </summary>
    public partial class bllpgdbg
    {
        /// <summary>
        /// 领料申请的工单列
        /// </summary>
        private const string LlPgColumns = "g.pg_id, g.pg_code, g.pplan_code, g.batch_code, g.pg_material_id, g.pg_material_name, g.process_code, g.process_name, g.pg_num, g.dept_name";

        /// <summary>
        /// 领料申请的工单（按工单号）
        /// </summary>
        public DataTable GetPgInfo(string pgCode)
        {
            return DbHelper.Query("select " + LlPgColumns + " from WIS_pg g where g.pg_code=@CODE", new { CODE = pgCode });
        }

        /// <summary>
        /// 工单需领的物料：工单物料在其 BOM 版本下的子物料，应领数量 sl_num = 组成数量 × 派工数量，申领数量 ll_num 默认同应领
        /// </summary>
        public DataTable GetPgSubmitInfo(string pgId)
        {
            // Lists only direct children of the order's material under the order's bomver_id. For
            // example, single_num 2 and pg_num 50 give sl_num and ll_num of 100. The material join
            // is a left join, so a child missing from BOM_MATERIAL still appears, with null name,
            // spec and unit.
            return DbHelper.Query("select b.material_id as MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.UNIT, b.single_num*g.pg_num as sl_num, b.single_num*g.pg_num as ll_num "
                + "from WIS_pg g join WIS_bombill b on b.bomver_id=g.bomver_id and b.parent_id=g.pg_material_id left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id "
                + "where g.pg_id=@ID order by b.bombill_id", new { ID = pgId });
        }

        /// <summary>
        /// 已保存的领料申请：ll_date、ll_code 及其工单
        /// </summary>
        public DataTable GetSlpgInfo_1(string llId)
        {
            return DbHelper.Query("select l.ll_date, l.ll_code, l.ll_userid, " + LlPgColumns + " from WIS_ll l join WIS_pg g on g.pg_id=l.pg_id where l.ll_id=@ID", new { ID = llId });
        }

        /// <summary>
        /// 已保存的领料申请明细
        /// </summary>
        public DataTable GetPgSubmitInfo_2(string llId)
        {
            return DbHelper.Query("select d.material_id as MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.UNIT, d.sl_num, d.ll_num from WIS_llm d "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=d.material_id where d.ll_id=@ID order by d.seq", new { ID = llId });
        }

        /// <summary>
        /// 保存领料申请单
        /// </summary>
        public void Save1(WIS_ll entity)
        {
            DbHelper.Insert("WIS_ll", entity);
        }

        /// <summary>
        /// 保存领料申请明细
        /// </summary>
        public void Save2(WIS_llm entity)
        {
            // Lines are read back by ll_id, so each entity must carry the ll_id of its header.
            DbHelper.Insert("WIS_llm", entity);
        }

        /// <summary>
        /// 流转单：生产计划的工序（工序号、工序、车间、派工数量、已报与合格数量，未报为空；各列可空，页面补空行）
        /// </summary>
        public DataTable Getwislzd(string pplanId)
        {
            // Reports are summed per order first, so the outer join does not repeat pg_num once
            // per report. A process with no reports gets null bg_num and good_num. Codes sort as
            // numbers, so 10 follows 9.
            return DbHelper.Query("select g.process_code, g.process_name, max(g.dept_name) as dept_name, sum(g.pg_num) as pg_num, "
                + "sum(b.bg_num) as bg_num, sum(b.good_num) as good_num from WIS_pg g "
                + "left join (select pg_id, sum(bg_num) as bg_num, sum(good_num) as good_num from WIS_bg group by pg_id) b on b.pg_id=g.pg_id "
                + "where g.pplan_id=@ID group by g.process_code, g.process_name order by cast(g.process_code as signed)", new { ID = pplanId });
        }
    }
}
