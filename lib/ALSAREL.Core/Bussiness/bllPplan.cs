/*
 * Reads production plans from WIS_pplan and changes their state, plus bulk status updates of their
 * work orders in WIS_pg. The listing methods share GetPplan, which joins the department name and
 * formats dates, and differ only in the typeid they pass. State changes are plain UPDATE
 * statements keyed by pplan_code. No transition order is checked here; checkPgStatus is a separate
 * query left for callers to run.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 生产计划业务类（WIS_pplan；计划的工单在 WIS_pg）。
    /// 计划状态 typeid：1 未下达 2 已下达 3 已完成 4 已作废 6 已停用；工单状态 pgtype：0 待加工 1 加工中 2 暂停中 3 已完工
    /// </summary>
    public class bllPplan
    {
        /// <summary>
        /// 生产车间
        /// </summary>
        public DataTable GetScDep()
        {
            // Workshops are departments with ISSCDEPT=1, the flag bllOrganizaManage.ChangeStatus_1
            // writes; only enabled ones are listed.
            return DbHelper.Query("select ORGANIZATION_ID, ORGANIZATION_NAME from WELVALIA_ORGANIZATION where ISSCDEPT=1 and ENABLE=1 order by SEQ");
        }

        /// <summary>
        /// 按计划号取计划；没有时返回 null
        /// </summary>
        public WIS_pplan getPplanByPpCode(string code)
        {
            return DbHelper.First<WIS_pplan>(DbHelper.Query("select * from WIS_pplan where pplan_code=@code", new { code }));
        }

        /// <summary>
        /// 新增计划；没有计划号时（齐套率生成的计划）按日期和顺序号编一个
        /// </summary>
        public int saveNewPplan(WIS_pplan m)
        {
            if (string.IsNullOrEmpty(m.pplan_code))
                m.pplan_code = "JH" + DateTime.Now.ToString("yyyyMMdd") + Convert.ToInt32(DbHelper.Scalar("select ifnull(max(pplan_id),0)+1 from WIS_pplan")).ToString("D4");
            return DbHelper.Insert("WIS_pplan", m);
        }

        /// <summary>
        /// 按计划号修改
        /// </summary>
        public int saveEditPplan(WIS_pplan m)
        {
            // Matched by pplan_code. typeid, pgtypeid, org_id and releasedate are not in the SET
            // list, so this never changes a plan's state.
            return DbHelper.Execute("update WIS_pplan set pplan_num=@pplan_num, jh_material_id=@jh_material_id, jh_material_name=@jh_material_name, jh_material_sort=@jh_material_sort, "
                + "jh_material_unit=@jh_material_unit, jh_material_type=@jh_material_type, xs_code=@xs_code, jh_MATERIAL_DSCR=@jh_MATERIAL_DSCR, "
                + "jh_material_SPEC_DSCR=@jh_material_SPEC_DSCR, pp_begin=@pp_begin, pp_complete=@pp_complete, INVENTORY_NUM=@INVENTORY_NUM, "
                + "pp_update_username=@pp_update_username, pp_update_userid=@pp_update_userid, pp_update_time=@pp_update_time, notes=@notes where pplan_code=@pplan_code", m);
        }

        /// <summary>
        /// typeid is pasted into the IN list and strwhere is appended as raw SQL text. strwhere
        /// must therefore be "" or begin with " and ", and both must be valid SQL.
        /// </summary>
        private DataTable GetPplan(string typeid, string strwhere)
        {
            // Each date is also returned as a yyyy-MM-dd string. The left join keeps plans whose
            // org_id matches no department, with org_name null. Results are newest first by
            // pplan_id.
            return DbHelper.Query("select p.*, date_format(p.pp_begin,'%Y-%m-%d') as pp_begin_str, date_format(p.pp_complete,'%Y-%m-%d') as pp_complete_str, "
                + "date_format(p.releasedate,'%Y-%m-%d') as releasedate_str, o.ORGANIZATION_NAME as org_name from WIS_pplan p "
                + "left join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=p.org_id where p.typeid in (" + typeid + ")" + strwhere + " order by p.pplan_id desc");
        }

        public DataTable getUnreleasedPplan(string userid)
        {
            // Unreleased plans take no date filter.
            return GetPplan("1", "");
        }

        /// <summary>
        /// 已下达的计划；strwhere 为下达日期条件（" and convert(varchar(100),releasedate, 23)>=..."）
        /// </summary>
        public DataTable getReleasedPplan(string userid, string strwhere)
        {
            return GetPplan("2", strwhere);
        }

        /// <summary>
        /// Each of these wrappers fixes one typeid from the class's state list and passes strwhere
        /// through unchanged.
        /// </summary>
        public DataTable getCompletedPplan(string userid, string strwhere)
        {
            return GetPplan("3", strwhere);
        }

        public DataTable getCancledPplan(string userid, string strwhere)
        {
            return GetPplan("4", strwhere);
        }

        public DataTable getStopedPplan(string userid, string strwhere)
        {
            return GetPplan("6", strwhere);
        }

        public int deletePplan(string code)
        {
            // Only the plan row is deleted; its WIS_pg work orders are not touched here.
            return DbHelper.Execute("delete from WIS_pplan where pplan_code=@code", new { code });
        }

        /// <summary>
        /// 下达（type 2，记下达日期）或撤回（type 1）计划
        /// </summary>
        public void setPgState(string code, int type)
        {
            // releasedate gets now() only when type is 2 and is set to null for any other value,
            // so withdrawing with 1 erases the earlier release date.
            DbHelper.Execute("update WIS_pplan set typeid=@type, releasedate=if(@type=2, now(), null) where pplan_code=@code", new { code, type });
        }

        /// <summary>
        /// 设置计划的派工状态 pgtypeid（0 未派工 1 已派工）
        /// </summary>
        public void setPgState_1(string code, int type)
        {
            // Changes only pgtypeid, independently of typeid.
            DbHelper.Execute("update WIS_pplan set pgtypeid=@type where pplan_code=@code", new { code, type });
        }

        /// <summary>
        /// 计划还有加工中或暂停中的工单时为 true
        /// </summary>
        public bool checkPgStatus(string code)
        {
            // Only work orders with pgtype 1 or 2 count; 0 and 3 do not. Convert.ToInt64 matches
            // the 64-bit value MySQL count(*) returns.
            return Convert.ToInt64(DbHelper.Scalar("select count(*) from WIS_pg where pplan_code=@code and pgtype in (1,2)", new { code })) > 0;
        }

        /// <summary>
        /// 设置计划全部工单的状态
        /// </summary>
        public void setPgStatus(string code, int status)
        {
            // Overwrites every work order of the plan, including ones already finished.
            DbHelper.Execute("update WIS_pg set pgtype=@status where pplan_code=@code", new { code, status });
        }

        public void setPplanState(string code, int typeid, string username, string userid)
        {
            // Unlike setPgState, this records who made the change and when, and leaves releasedate
            // alone.
            DbHelper.Execute("update WIS_pplan set typeid=@typeid, pp_update_username=@username, pp_update_userid=@userid, pp_update_time=now() where pplan_code=@code",
                new { code, typeid, username, userid });
        }

        public DataTable getpplan(string pplanid)
        {
            // Looks up by numeric pplan_id rather than by code; returns an empty table when
            // nothing matches.
            return DbHelper.Query("select * from WIS_pplan where pplan_id=@pplanid", new { pplanid });
        }
    }
}
