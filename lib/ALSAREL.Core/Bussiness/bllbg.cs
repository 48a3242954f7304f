/*
 * Reads a user's production records: their work reports from WIS_bg, and the dispatch orders
 * assigned to them in WIS_pg that are not in state 3. Both lists are newest first.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 报工单（WIS_bg）
    /// </summary>
    public class bllbg
    {
        /// <summary>
        /// 用户的报工记录
        /// </summary>
        public DataTable Getwisvbg(string userId)
        {
            // Any ischecked value other than 1, including null, shows as 待检验.
            return DbHelper.Query("select b.*, case b.ischecked when 1 then '已检验' else '待检验' end as check_state from WIS_bg b where b.bg_userid=@USERID order by b.bg_id desc", new { USERID = userId });
        }

        /// <summary>
        /// 二次派工：派给该用户、尚未完工的工单（ischeck、isprepare 显示为 是/否，hour 为文本）
        /// </summary>
        public DataTable Getwissecondpg(string userId)
        {
            // pgtype 3 is the completed state, as the inspection queries also treat it. A null
            // probill_id becomes 0, and when the order has no pplan_num1 it falls back to the
            // plan's pplan_num through the left join.
            return DbHelper.Query("select g.pg_id, g.pg_code, g.batch_code, g.pplan_id, g.pplan_code, g.jh_material_id, g.jh_material_name, g.bomver_id, g.version, g.pg_material_id, g.pg_material_name, "
                + "g.process_code, g.process_name, g.process_dscr, cast(g.hour as char) as hour, g.hourunit, case g.ischeck when 1 then '是' else '否' end as ischeck, "
                + "case g.isprepare when 1 then '是' else '否' end as isprepare, g.dept_id, g.dept_name, ifnull(g.probill_id,0) as probill_id, ifnull(g.pplan_num1, p.pplan_num) as pplan_num1, "
                + "g.pg_num, g.bg_username, g.pg_device_name from WIS_pg g left join WIS_pplan p on p.pplan_id=g.pplan_id where g.bg_userid=@USERID and g.pgtype<>3 order by g.pg_id desc", new { USERID = userId });
        }
    }
}
