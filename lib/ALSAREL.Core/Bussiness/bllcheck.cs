/*
 * Backs tablet inspection. The three inspection kinds share two query templates, Plans and Orders,
 * which splice in the pgtype filter held in Kind1 to Kind3. Savecheck writes a check and
 * Getwischeckid finds it again by order and time. Savengdate stores the check's defects and
 * updatecheck sets its totals. Add_wispg then reads the same check back to raise a rework order.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 平板检验业务类：首检（1）、巡检（2）、完工检（3）的计划与工单，检验单（WIS_check）与不良记录（WIS_ngdate）
    /// </summary>
    public class bllcheck
    {
        // 各检验类别的需检验工单：首检 待加工/加工中，巡检 加工中，完工检 已完工（已下达计划）
        private const string Kind1 = "g.pgtype in (0,1)", Kind2 = "g.pgtype=1", Kind3 = "g.pgtype=3";

        /// <summary>
        /// Lists plans of typeid 2 that have at least one order needing inspection in the given
        /// state. The exists test keeps each plan to one row, however many of its orders match.
        /// </summary>
        private static DataTable Plans(string kind)
        {
            return DbHelper.Query("select p.pplan_id, p.pplan_code, p.jh_material_id, p.jh_material_name, p.pplan_num from WIS_pplan p where p.typeid=2 "
                + "and exists (select 1 from WIS_pg g where g.pplan_id=p.pplan_id and g.ischeck=1 and " + kind + ") order by p.pplan_code");
        }

        private static DataTable Orders(string kind, string pplan)
        {
            // The kind fragment is concatenated into the SQL, and only the three constants are
            // ever passed. Orders sort by batch and then by process code as a number, so 10
            // follows 9 rather than 1.
            return DbHelper.Query("select g.pg_id, g.pg_code, g.batch_code, g.pg_material_id, g.pg_material_name, g.process_code, g.process_name, g.pg_num, g.bg_username "
                + "from WIS_pg g where g.pplan_id=@pplan and g.ischeck=1 and " + kind + " order by g.batch_code, cast(g.process_code as signed)", new { pplan });
        }

        /// <summary>
        /// 首检的生产计划
        /// </summary>
        public DataTable Getwispplan_1()
        {
            return Plans(Kind1);
        }

        /// <summary>
        /// 巡检的生产计划
        /// </summary>
        public DataTable Getwispplan_2()
        {
            return Plans(Kind2);
        }

        /// <summary>
        /// 完工检的生产计划
        /// </summary>
        public DataTable Getwispplan_3()
        {
            return Plans(Kind3);
        }

        /// <summary>
        /// 计划（pplan_id）的首检工单
        /// </summary>
        public DataTable Getwispg1(string pplan)
        {
            return Orders(Kind1, pplan);
        }

        /// <summary>
        /// 计划的巡检工单
        /// </summary>
        public DataTable Getwispg2(string pplan)
        {
            return Orders(Kind2, pplan);
        }

        /// <summary>
        /// 计划的完工检工单
        /// </summary>
        public DataTable Getwispg3(string pplan)
        {
            return Orders(Kind3, pplan);
        }

        /// <summary>
        /// 一个生产计划
        /// </summary>
        public DataTable Getwis_pplan(string pplan)
        {
            return DbHelper.Query("select pplan_id, pplan_code, xs_code, jh_material_id, jh_material_name, pplan_num, date_format(pp_begin,'%Y-%m-%d') as pp_begin, date_format(pp_complete,'%Y-%m-%d') as pp_complete from WIS_pplan where pplan_id=@pplan", new { pplan });
        }

        /// <summary>
        /// 工单的物料与工序
        /// </summary>
        public DataTable Getwispginfo(int pgdid)
        {
            // Delegates to bllpgdbg.Getwispg, the same query Getwispgd uses, after turning the id
            // into a string.
            return new bllpgdbg().Getwispg(pgdid.ToString());
        }

        /// <summary>
        /// 工序的检验项目（xh 序号）
        /// </summary>
        public DataTable Getwisprobill(int probill_id)
        {
            // xh numbers the rows from 1 in the same typecode, ckp_id order as the result, giving
            // a display sequence that does not depend on the ids.
            return DbHelper.Query("select ckp_id, probill_id, typecode, typename, unit, stdvalue, big, small, note, row_number() over (order by typecode, ckp_id) as xh from WIS_checkprocess where probill_id=@probill_id order by typecode, ckp_id", new { probill_id });
        }

        /// <summary>
        /// 工单的报工人、车间、计划、物料与工序
        /// </summary>
        public DataTable Getwispgd(string pg_id)
        {
            return new bllpgdbg().Getwispg(pg_id);
        }

        /// <summary>
        /// 不良原因
        /// </summary>
        public DataTable GetAllngcode()
        {
            return DbHelper.Query("select ngcode, ngreason from WIS_ngreason order by ng_id");
        }

        /// <summary>
        /// 保存检验单，检验单号 JY + 日期 + 流水号
        /// </summary>
        public void Savecheck(WIS_check m)
        {
            // Savecheck returns nothing, so callers find the new row through Getwischeckid by
            // order and check_time. good_num and ng_num are left for updatecheck to fill in.
            DbHelper.Execute("insert into WIS_check (check_code, typeid, pplan_id, pg_id, check_num, check_username, check_user_id, check_time, pg_material_id, process_name, dept_id, dept_name) "
                + "values (@code, @typeid, @pplan_id, @pg_id, @check_num, @check_username, @check_user_id, @check_time, @pg_material_id, @process_name, @dept_id, @dept_name)",
                new { code = new IndexNums().CreateIndexNum("JY"), m.typeid, m.pplan_id, m.pg_id, m.check_num, m.check_username, m.check_user_id, m.check_time, m.pg_material_id, m.process_name, m.dept_id, m.dept_name });
        }

        /// <summary>
        /// 工单在该时间的检验单
        /// </summary>
        public DataTable Getwischeckid(string pg_id, string time)
        {
            // Requires an exact match on check_time. Results are newest first, so row 0 is the
            // most recent check for that order and moment.
            return DbHelper.Query("select check_id, check_code from WIS_check where pg_id=@pg_id and check_time=@time order by check_id desc", new { pg_id, time });
        }

        /// <summary>
        /// 按姓名取用户
        /// </summary>
        public DataTable Getwisuserinfo(string userName)
        {
            // Names need not be unique, so several users can come back.
            return DbHelper.Query("select USER_ID as user_id, USER_NUM as user_num, USER_NAME as user_name from WELVALIA_USERINFO where USER_NAME=@userName", new { userName });
        }

        /// <summary>
        /// 保存不良记录
        /// </summary>
        public void Savengdate(WIS_ngdate m)
        {
            DbHelper.Insert("WIS_ngdate", m);
        }

        /// <summary>
        /// 检验单的良品数与不良数
        /// </summary>
        public void updatecheck(int check_id, int good_num, int ng_num)
        {
            DbHelper.Execute("update WIS_check set good_num=@good_num, ng_num=@ng_num where check_id=@check_id", new { check_id, good_num, ng_num });
        }

        /// <summary>
        /// 检验出可返工品时，按工单派返工单（数量为可返工数，记检验单）
        /// </summary>
        public void Add_wispg(string pg_id, string time)
        {
            // For each check, sums the ng_num of defects whose ng_typeid is 1. Putting that
            // condition in the join rather than the where clause keeps checks with no such rows,
            // at 0. For example, defect rows of 3 and 2 give num 5, which becomes the rework
            // quantity.
            DataTable dt = DbHelper.Query("select c.check_id, c.check_code, cast(ifnull(sum(n.ng_num),0) as signed) as num from WIS_check c left join WIS_ngdate n on n.check_id=c.check_id and n.ng_typeid=1 "
                + "where c.pg_id=@pg_id and c.check_time=@time group by c.check_id, c.check_code order by c.check_id desc", new { pg_id, time });
            WIS_pg pg = DbHelper.First<WIS_pg>(DbHelper.Query("select * from WIS_pg where pg_id=@pg_id", new { pg_id }));
            // Nothing is dispatched when there is no check at that time, the order no longer
            // exists, or the newest check has no such defects.
            if (dt.Rows.Count == 0 || pg == null || Convert.ToInt32(dt.Rows[0]["num"]) == 0)
                return;
            // The source order serves as the template for the rework order. Its code is kept in
            // oldpg_code, and its id and code are cleared before bllTaskDispatching.Savepg stores
            // it.
            pg.oldpg_code = pg.pg_code;
            pg.pg_id = -1;
            pg.pg_code = "";
            pg.pg_typeid = 2;
            // pgtype 0 falls under Kind1, so when the copied ischeck is 1 the rework order appears
            // in the first-inspection lists.
            pg.pgtype = 0;
            pg.pg_num = Convert.ToInt32(dt.Rows[0]["num"]);
            pg.check_id = Convert.ToInt32(dt.Rows[0]["check_id"]);
            pg.check_code = dt.Rows[0]["check_code"].ToString();
            pg.pg_time = DateTime.Now;
            new bllTaskDispatching().Savepg(pg);
        }
    }
}
