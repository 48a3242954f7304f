/*
 * Reads and updates work orders (WIS_pg) and their work reports (WIS_bg), and builds the queries
 * behind the progress, scrap, rework, quality, performance and yield pages and the dashboards.
 * Every method is a single DbHelper call with named parameters, so the class holds no state. The
 * completion checks read the reports that Savebg inserts. Shared SQL pieces are spliced into the
 * statements: Between for optional date ranges, plus Sums and the Bf, Fg, BadRate and CheckColumns
 * constants. Percentages divide through nullif, so a zero base yields null rather than an error,
 * and process codes are compared as numbers through cast as signed.
 */
using System;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工单（WIS_pg）
    /// </summary>
    public partial class bllpgdbg
    {
        /// <summary>
        /// 按工单号取工单：pg_id、pg_time、pplan_id、pplan_code、batch_code、process_code、process_name、物料、pg_typeid
        /// </summary>
        public DataTable GetpgidByPgCode(string pgCode)
        {
            // Returns no rows for an unknown code; getPgByCode runs this same query.
            return DbHelper.Query("select pg_id, pg_time, pplan_id, pplan_code, batch_code, process_code, process_name, pg_material_id, pg_material_name, pg_num, pg_typeid from WIS_pg where pg_code=@CODE", new { CODE = pgCode });
        }

        /// <summary>
        /// 生产计划的最后工序号（maxprocess_code）
        /// </summary>
        public DataTable GetpgidByPplanCode(string pplanCode)
        {
            // Process codes are cast to integers, so 10 ranks above 9. When the plan has no
            // orders, ifnull gives 0 instead of null, so the single row is always present.
            return DbHelper.Query("select ifnull(max(cast(process_code as signed)),0) as maxprocess_code from WIS_pg where pplan_code=@CODE", new { CODE = pplanCode });
        }
    
        /// <summary>
        /// 按工单号取工单ID（pg_id）
        /// </summary>
        public DataTable getPgByCode(string pgCode)
        {
            // Returns the full column set of GetpgidByPgCode, not pg_id alone.
            return GetpgidByPgCode(pgCode);
        }

        /// <summary>
        /// 工单派给该用户时返回工单行
        /// </summary>
        public DataTable ifAllowBg(string pgCode, string userId)
        {
            // An empty table means the code is unknown or the order's bg_userid is not userId.
            return DbHelper.Query("select pg_id from WIS_pg where pg_code=@CODE and bg_userid=@USERID", new { CODE = pgCode, USERID = userId });
        }

        /// <summary>
        /// 工单所属的生产计划
        /// </summary>
        public DataTable Getwispg_1(string pgId)
        {
            return DbHelper.Query("select p.pplan_id, p.pplan_code, p.xs_code, p.jh_material_id, p.jh_material_name, p.jh_material_SPEC_DSCR, p.jh_material_unit, p.pplan_num, g.batch_code from WIS_pg g join WIS_pplan p on p.pplan_id=g.pplan_id where g.pg_id=@ID", new { ID = pgId });
        }

        /// <summary>
        /// 工单（含已报工数量）
        /// </summary>
        public DataTable Getwispg(string pgId)
        {
            // The correlated subquery totals all reports of the order, giving 0 rather than null
            // when there are none.
            return DbHelper.Query("select g.*, (select ifnull(sum(b.bg_num),0) from WIS_bg b where b.pg_id=g.pg_id) as bg_num from WIS_pg g where g.pg_id=@ID", new { ID = pgId });
        }

        /// <summary>
        /// 工单的报工记录
        /// </summary>
        public DataTable Getwispgdbg_1(string pgId)
        {
            return DbHelper.Query("select bg_code, process_code, process_name, bg_username, bg_num, good_num, ischecked, bg_end from WIS_bg where pg_id=@ID order by bg_id", new { ID = pgId });
        }

        /// <summary>
        /// 按姓名取用户（user_id、user_num）
        /// </summary>
        public DataTable Getuserinfo(string userName)
        {
            // Delegates to Getwisuserinfo on a new bllcheck instance each call.
            return new bllcheck().Getwisuserinfo(userName);
        }

        /// <summary>
        /// 工单还可报工的数量（could_bg_num）与工序是否需检验（ischeck）
        /// </summary>
        public DataTable Getwispgdbg(string pgId, string pplanId, string pgMaterialId)
        {
            // could_bg_num is the dispatched quantity minus everything reported. For example,
            // pg_num 100 with two reports of 30 gives 40, and the value turns negative once
            // reports exceed pg_num. The pg_id, pplan_id and material must all match, or no row
            // comes back.
            return DbHelper.Query("select g.pg_num - (select ifnull(sum(b.bg_num),0) from WIS_bg b where b.pg_id=g.pg_id) as could_bg_num, g.ischeck from WIS_pg g where g.pg_id=@ID and g.pplan_id=@PPLAN and g.pg_material_id=@MATERIAL",
                new { ID = pgId, PPLAN = pplanId, MATERIAL = pgMaterialId });
        }

        /// <summary>
        /// 报工时更新工单状态（pgtype）与最后报工时间
        /// </summary>
        public void updatepg(string pgId, string ischecked, string time)
        {
            // The ischecked argument is written into pgtype and time into bg_time, exactly as
            // passed.
            DbHelper.Execute("update WIS_pg set pgtype=@TYPE, bg_time=@TIME where pg_id=@ID", new { TYPE = ischecked, TIME = time, ID = pgId });
        }

        /// <summary>
        /// 保存报工单
        /// </summary>
        public void Savebg(WIS_bg entity)
        {
            // Rows inserted here feed the reported totals in Getwispg, Getwispgdbg and
            // ifCompleteBatch.
            DbHelper.Insert("WIS_bg", entity);
        }

        /// <summary>
        /// 平板检验：待检验的报工单
        /// </summary>
        public DataTable getBgList()
        {
            // ischecked=0 selects reports still waiting for inspection, oldest bg_end first.
            return DbHelper.Query("select bg_id, bg_code, pg_code, pplan_code, batch_code, pg_material_name, process_code, process_name, bg_username, bg_num, bg_end from WIS_bg where ischecked=0 order by bg_end");
        }

        /// <summary>
        /// 平板检验：一张报工单（bg_id、bg_code、pg_id、pplan_id、batch_code、process_code …）
        /// </summary>
        public DataTable GetBgInfo(int bgid)
        {
            // The anonymous object's property name bgid binds the @bgid parameter; one row or none
            // comes back.
            return DbHelper.Query("select bg_id, bg_code, pg_id, pg_code, pplan_id, pplan_code, batch_code, pg_material_name, process_code, process_name, bg_username, bg_num from WIS_bg where bg_id=@bgid", new { bgid });
        }

        /// <summary>
        /// 工序是否为该批次的最后工序
        /// </summary>
        public bool isLastProcess(string batchCode, string processCode)
        {
            // Finds the highest numeric process code over all orders in the batch. It is null or
            // DBNull when the batch has no orders, and then the method returns false.
            object max = DbHelper.Scalar("select max(cast(process_code as signed)) from WIS_pg where batch_code=@BATCH", new { BATCH = batchCode });
            // processCode is compared as text against the integer's decimal form, so "5" matches a
            // maximum of 5 but "05" does not.
            return max != null && max != DBNull.Value && Convert.ToInt64(max).ToString() == processCode;
        }

        /// <summary>
        /// 批次的工单是否都已报完
        /// </summary>
        public bool ifCompleteBatch(string batchCode)
        {
            // Counts orders in the batch whose pgtype is not 3 and whose pg_num is still above
            // their reported total. When there are none, including a batch with no orders, it
            // returns true.
            return Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_pg g where g.batch_code=@BATCH and g.pgtype<>3 and g.pg_num > (select ifnull(sum(b.bg_num),0) from WIS_bg b where b.pg_id=g.pg_id)", new { BATCH = batchCode })) == 0;
        }

        /// <summary>
        /// 批次完工：工单状态置为已完工
        /// </summary>
        public int setBatchComplete(string batchCode)
        {
            // Sets pgtype 3 on every order in the batch, whatever its report totals, and returns
            // the number of rows changed.
            return DbHelper.Execute("update WIS_pg set pgtype=3 where batch_code=@BATCH", new { BATCH = batchCode });
        }

        /// <summary>
        /// 生产计划的工单是否都已完工
        /// </summary>
        public bool ifCompletePplan(string pplanId)
        {
            // True when no order of the plan has a pgtype other than 3; a plan with no orders also
            // returns true.
            return Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_pg where pplan_id=@ID and pgtype<>3", new { ID = pplanId })) == 0;
        }

        /// <summary>
        /// 返工工单是否都已完工
        /// </summary>
        public bool ifFixComplete(string pplanId)
        {
            // The same test limited to orders with pg_typeid 2, which Getwispgquery labels 返工.
            return Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_pg where pplan_id=@ID and pg_typeid=2 and pgtype<>3", new { ID = pplanId })) == 0;
        }

        /// <summary>
        /// 需返修的报工是否都已派返工单
        /// </summary>
        public bool ifFixAllPg(string pplanId)
        {
            // A report with fix_num above zero counts as covered once any order names its bg_code
            // in fix_source_bg_code. The method returns true when no report is left uncovered.
            return Convert.ToInt32(DbHelper.Scalar("select count(*) from WIS_bg b where b.pplan_id=@ID and b.fix_num>0 and not exists (select 1 from WIS_pg g where g.fix_source_bg_code=b.bg_code)", new { ID = pplanId })) == 0;
        }

        /// <summary>
        /// 生产计划完工
        /// </summary>
        public int setPplanComplete(string pplanId)
        {
            // Stamps pp_complete with the database clock, overwriting any earlier value, and
            // returns the number of rows changed.
            return DbHelper.Execute("update WIS_pplan set typeid=3, pp_complete=now() where pplan_id=@ID", new { ID = pplanId });
        }

        /// <summary>
        /// 加工进度（也供看板）：计划开始日期在 start1..start2、计划完工日期在 end1..end2 的已下达计划（空串表示不限）；
        /// bg_num 为末道工序的报工数，to_done_num 未完工数，complete_rate 完工率
        /// </summary>
        public DataTable Getwisplanquery(string start1, string start2, string end1, string end2)
        {
            // The inner select computes, per plan, the dispatched total and bg_num, which is the
            // reported quantity at the plan's highest numeric process code. The outer select
            // derives the remaining columns. For example, pplan_num 200 with 150 reported at the
            // last process gives to_done_num 50 and complete_rate 75.00, while pplan_num 0 gives a
            // null rate. Plans with a null pp_complete drop out once end1 or end2 is non-empty,
            // because date(null) fails the comparison.
            return DbHelper.Query("select pplan_code, xs_code, jh_material_id, jh_material_name, pplan_num, date_format(pp_begin,'%Y-%m-%d') as pp_begin, date_format(pp_complete,'%Y-%m-%d') as pp_complete, "
                + "date_format(releasedate,'%Y-%m-%d') as releasedate, releaseusername, pg_num, bg_num, pplan_num-bg_num as to_done_num, round(bg_num*100/nullif(pplan_num,0),2) as complete_rate from (select p.*, p.pp_create_username as releaseusername, "
                + "(select ifnull(sum(g.pg_num),0) from WIS_pg g where g.pplan_id=p.pplan_id) as pg_num, "
                + "ifnull((select sum(b.bg_num) from WIS_bg b where b.pplan_code=p.pplan_code and cast(b.process_code as signed)=(select max(cast(l.process_code as signed)) from WIS_pg l where l.pplan_code=p.pplan_code)),0) as bg_num "
                + "from WIS_pplan p where p.typeid in (2,3) and " + Between("p.pp_begin", "@S1", "@S2") + " and " + Between("p.pp_complete", "@E1", "@E2") + ") p order by pp_begin desc",
                new { S1 = start1, S2 = start2, E1 = end1, E2 = end2 });
        }

        /// <summary>
        /// 看板：报工合计一行 good_num、process_dust（工废）、material_dust（料废）
        /// </summary>
        public DataTable getPie()
        {
            // Covers every report ever saved; ifnull turns an empty table into zeros.
            return DbHelper.Query("select ifnull(sum(good_num),0) as good_num, ifnull(sum(process_dust),0) as process_dust, ifnull(sum(material_dust),0) as material_dust from WIS_bg");
        }

        /// <summary>
        /// 看板：近 dayRange 天各工序完工数（process_name、complete_num），取前 num 个
        /// </summary>
        public DataTable getBar(int num, int dayRange)
        {
            // Takes reports from dayRange days before today's date onward, ranks processes by
            // their good_num total, and keeps num rows.
            return DbHelper.Query("select process_name, sum(good_num) as complete_num from WIS_bg where bg_end>=date_sub(curdate(), interval @DAYS day) "
                + "group by process_name order by complete_num desc limit @NUM", new { DAYS = dayRange, NUM = num });
        }

        /// <summary>
        /// 看板：工序 proName 近 num 天每日完工数（date、complete_num）
        /// </summary>
        public DataTable getLine(int num, string proName)
        {
            // Days without reports for the process are left out rather than shown as zero. The
            // formatted date string also sorts chronologically.
            return DbHelper.Query("select date_format(bg_end,'%Y-%m-%d') as date, sum(good_num) as complete_num from WIS_bg where process_name=@NAME "
                + "and bg_end>=date_sub(curdate(), interval @NUM day) group by date_format(bg_end,'%Y-%m-%d') order by date", new { NAME = proName, NUM = num });
        }

        /// <summary>
        /// 看板 2：完工数最多的 num 种物料（num、MATERIAL_NAME）
        /// </summary>
        public DataTable getPie2(int num)
        {
            // Totals cover all time, with no date window. Grouping is by material name, so
            // distinct materials that share a name are merged.
            return DbHelper.Query("select sum(good_num) as num, pg_material_name as MATERIAL_NAME from WIS_bg group by pg_material_name order by num desc limit @NUM", new { NUM = num });
        }

        /// <summary>
        /// 看板 2：近 num 天每日完工数（date、num）
        /// </summary>
        public DataTable getBar2(int num)
        {
            // The same daily series as getLine, taken across all processes.
            return DbHelper.Query("select date_format(bg_end,'%Y-%m-%d') as date, sum(good_num) as num from WIS_bg where bg_end>=date_sub(curdate(), interval @NUM day) "
                + "group by date_format(bg_end,'%Y-%m-%d') order by date", new { NUM = num });
        }

        /// <summary>
        /// 日期区间条件：空串表示不限
        /// </summary>
        private static string Between(string column, string from, string to)
        {
            // For example, Between("b.bg_end", "@S", "@E") yields (@S='' or date(b.bg_end)>=@S)
            // and (@E='' or date(b.bg_end)<=@E). Because date() drops the time, the whole end day
            // is included. The from and to arguments are parameter names, not values.
            return "(" + from + "='' or date(" + column + ")>=" + from + ") and (" + to + "='' or date(" + column + ")<=" + to + ")";
        }

        /// <summary>
        /// 报工明细（按报工时间）
        /// </summary>
        public DataTable Getwisbgquery(string start, string end)
        {
            // need_time is the order's unit hour times the reported quantity, and use_time is the
            // report's elapsed minutes. The inner join leaves out reports with no matching order.
            string sql = "select b.bg_code, b.pg_code, b.batch_code, b.pplan_code, b.pg_material_id, b.pg_material_name, b.process_code, b.process_name, b.bg_username, g.hour, g.hourunit, g.pg_num, b.bg_num, b.bg_begin, b.bg_end, "
                + "g.hour*b.bg_num as need_time, timestampdiff(minute, b.bg_begin, b.bg_end) as use_time from WIS_bg b join WIS_pg g on g.pg_id=b.pg_id where " + Between("b.bg_end", "@S", "@E") + " order by b.bg_id";
            return DbHelper.Query(sql, new { S = start, E = end });
        }

        /// <summary>
        /// 派工明细（按派工时间），含报工数量、完成率与合格率
        /// </summary>
        public DataSet Getwispgquery(string fzr, string shr, string day1, string day2, string begin, string end)
        {
            // The left join keeps orders that have no reports, with bg_num 0, complete_rate 0 and
            // a null good_rate. For example, pg_num 80 with 40 reported and 38 good gives
            // complete_rate 50.00 and good_rate 95.00.
            string sql = "select g.pg_code, g.pg_time, case g.pg_typeid when 2 then '返工' else '正常' end as pg_type_name, g.batch_code, g.pplan_code, g.pg_material_id, g.pg_material_name, g.process_code, g.process_name, g.pg_num, "
                + "min(b.bg_begin) as bg_begin, max(b.bg_end) as bg_end, ifnull(sum(b.bg_num),0) as bg_num, round(ifnull(sum(b.bg_num),0)*100/nullif(g.pg_num,0),2) as complete_rate, "
                + "ifnull(sum(b.good_num),0) as good_num, round(sum(b.good_num)*100/nullif(sum(b.bg_num),0),2) as good_rate "
                + "from WIS_pg g left join WIS_bg b on b.pg_id=g.pg_id where " + Between("g.pg_time", "@S", "@E") + " group by g.pg_id order by g.pg_id";
            // A begin of 0001-01-01, the date of DateTime.MinValue, becomes the empty string, so
            // the range has no lower bound.
            return DbHelper.QuerySet(sql, new { S = begin == "0001-01-01" ? "" : begin, E = end });
        }

        /// <summary>
        /// 报废/返工统计：派工时间在 start1..start2、报工时间在 end1..end2 的工单，按 group 汇总；byPg 时加工单列
        /// </summary>
        private static DataTable Getwisloss(string columns, bool byPg, string start1, string start2, string end1, string end2)
        {
            // columns is Bf or Fg. The report subquery is filtered by bg_end and inner-joined, so
            // orders with no reports in end1..end2 disappear entirely. Grouping by plan sums
            // pg_num across the plan's orders.
            string sql = "select " + (byPg ? "g.pg_code, g.pg_typeid, g.pg_material_id, g.pg_material_name, g.process_code, g.process_name, " : "")
                + "p.pplan_code, p.xs_code, p.jh_material_id, p.jh_material_name, p.pplan_num, sum(g.pg_num) as pg_num, sum(b.bg_num) as bg_num, " + columns
                + " from WIS_pg g join WIS_pplan p on p.pplan_id=g.pplan_id join (select pg_id, sum(bg_num) as bg_num, sum(process_dust) as process_dust, sum(material_dust) as material_dust, sum(fix_num) as fix_num from WIS_bg where "
                + Between("bg_end", "@E1", "@E2") + " group by pg_id) b on b.pg_id=g.pg_id where " + Between("g.pg_time", "@S1", "@S2")
                + " group by " + (byPg ? "g.pg_id" : "p.pplan_id") + " order by " + (byPg ? "g.pg_id" : "p.pplan_id");
            return DbHelper.Query(sql, new { S1 = start1, S2 = start2, E1 = end1, E2 = end2 });
        }

        /// <summary>
        /// Scrap is process_dust plus material_dust. bfl is scrap over the reported quantity, while
        /// gfl and lfl are each part's share of the scrap. For example, 200 reported with 6 process
        /// and 4 material dust gives bfl 5.00, gfl 60.00 and lfl 40.00.
        /// </summary>
        private const string Bf = "sum(b.process_dust+b.material_dust) as bfs, round(sum(b.process_dust+b.material_dust)*100/nullif(sum(b.bg_num),0),2) as bfl, "
            + "sum(b.process_dust) as gfs, round(sum(b.process_dust)*100/nullif(sum(b.process_dust+b.material_dust),0),2) as gfl, "
            + "sum(b.material_dust) as lfs, round(sum(b.material_dust)*100/nullif(sum(b.process_dust+b.material_dust),0),2) as lfl";

        /// <summary>
        /// The rework rate is fix_num over the reported quantity; for example, 5 of 250 gives 2.00.
        /// </summary>
        private const string Fg = "sum(b.fix_num) as fgs, round(sum(b.fix_num)*100/nullif(sum(b.bg_num),0),2) as fgl";

        /// <summary>
        /// 报废统计（按生产计划单）：bfs 报废数、bfl 报废率、gfs/gfl 工废及占比、lfs/lfl 料废及占比
        /// </summary>
        public DataTable Getwisbf_1(string start1, string start2, string end1, string end2)
        {
            return Getwisloss(Bf, false, start1, start2, end1, end2);
        }

        /// <summary>
        /// 报废统计（按派工单）
        /// </summary>
        public DataTable Getwisbf_2(string start1, string start2, string end1, string end2)
        {
            return Getwisloss(Bf, true, start1, start2, end1, end2);
        }

        /// <summary>
        /// 返工统计（按生产计划单）：fgs 返工数、fgl 返工率
        /// </summary>
        public DataTable Getwispplan_1(string start1, string start2, string end1, string end2)
        {
            return Getwisloss(Fg, false, start1, start2, end1, end2);
        }

        /// <summary>
        /// 返工统计（按派工单）
        /// </summary>
        public DataTable Getwispg_2(string start1, string start2, string end1, string end2)
        {
            return Getwisloss(Fg, true, start1, start2, end1, end2);
        }

        /// <summary>
        /// 各数量列的合计及其占报工数的百分比（"列名:百分比列名"，无百分比只写列名）
        /// </summary>
        private static string Sums(params string[] columns)
        {
            // Each entry splits on ':' into a column and an optional rate alias. For example,
            // Sums("bg_num", "good_num:good_rate") gives sum(b.bg_num) as bg_num, sum(b.good_num)
            // as good_num, round(sum(b.good_num)*100/nullif(sum(b.bg_num),0),2) as good_rate. The
            // calling statement must define the alias b with a bg_num column.
            return string.Join(", ", Array.ConvertAll(columns, c => c.Split(':'))
                .Select(c => "sum(b." + c[0] + ") as " + c[0] + (c.Length > 1 ? ", round(sum(b." + c[0] + ")*100/nullif(sum(b.bg_num),0),2) as " + c[1] : "")));
        }

        /// <summary>
        /// The share of the reported quantity not counted as good; for example, 50 reported and 47
        /// good gives 6.00.
        /// </summary>
        private const string BadRate = "round(sum(b.bg_num-b.good_num)*100/nullif(sum(b.bg_num),0),2) as bad_rate";

        /// <summary>
        /// Ends with a comma and a space, so the next fragment can follow it directly.
        /// </summary>
        private const string CheckColumns = "b.pg_material_id, b.pg_material_name, b.pplan_code, b.batch_code, b.pg_code, b.bg_username, b.process_code, b.process_name, ";

        /// <summary>
        /// 质检结果：检验时间在 start..end 的已检验报工单（bgUserId 为加工人员，空串为全部）
        /// </summary>
        public DataTable Getwischeck(string start, string end, string bgUserId)
        {
            // Inspection rows are first collapsed per bg_id to one name and one time using max, so
            // a report inspected several times still gives one row. Grouping by bg_id makes each
            // sum equal that report's own figures.
            string sql = "select b.bg_code, c.check_user_name, c.check_time, " + CheckColumns + Sums("bg_num", "good_num:good_rate") + ", " + BadRate + ", "
                + Sums("process_dust:process_dust_rate", "material_dust:material_dust_rate", "fix_num:fix_rate")
                + " from WIS_bg b join (select bg_id, max(check_user_name) as check_user_name, max(check_time) as check_time from WIS_processCheck group by bg_id) c on c.bg_id=b.bg_id "
                + "where b.ischecked=1 and " + Between("c.check_time", "@S", "@E") + " and (@U='' or b.bg_userid=@U) group by b.bg_id order by c.check_time";
            return DbHelper.Query(sql, new { S = start, E = end, U = bgUserId });
        }

        /// <summary>
        /// 不良明细：检验时间在 start..end 的报废、返修检验记录，一条一行
        /// </summary>
        public DataTable Getwischeckng(string start, string end, string bgUserId)
        {
            // Unlike Getwischeck, each inspection record is its own row. ng_type 2 is labelled 报废
            // and every other type kept by the filter is labelled 返修.
            string sql = "select b.bg_code, c.check_user_name, c.check_time, " + CheckColumns + "b.bg_num, case c.ng_type when 2 then '报废' else '返修' end as ng_type_name, c.ng_reason, c.ng_num "
                + "from WIS_bg b join WIS_processCheck c on c.bg_id=b.bg_id where c.ng_type<>1 and " + Between("c.check_time", "@S", "@E") + " and (@U='' or b.bg_userid=@U) order by c.check_time";
            return DbHelper.Query(sql, new { S = start, E = end, U = bgUserId });
        }

        /// <summary>
        /// 合格率：报工时间在 begin..end 的工单按 groupBy 汇总；合格率 = 合格数 / 已检数量（"全部"或空串为不限部门、工序）
        /// </summary>
        private static DataTable Gethgl(string groupBy, string begin, string end, string deptName, string processName)
        {
            // check_num and good_num count only reports with ischecked=1, so the good rate is good
            // over checked. For example, 100 reported, 80 checked and 76 good give uncheck_num 20
            // and good_rate 95.00. groupBy is spliced into the select, group by and order by
            // clauses, so it must name columns of g.
            string sql = "select " + groupBy + ", sum(g.pg_num) as pg_num, sum(b.bg_num) as bg_num, sum(b.bg_num)-sum(b.check_num) as uncheck_num, sum(b.check_num) as check_num, sum(b.good_num) as good_num, "
                + "round(sum(b.good_num)*100/nullif(sum(b.check_num),0),2) as good_rate from WIS_pg g join (select pg_id, sum(bg_num) as bg_num, sum(if(ischecked=1, bg_num, 0)) as check_num, "
                + "sum(if(ischecked=1, good_num, 0)) as good_num from WIS_bg where " + Between("bg_end", "@S", "@E") + " group by pg_id) b on b.pg_id=g.pg_id "
                + "where (@D in ('','全部') or g.dept_name=@D) and (@P in ('','全部') or g.process_name=@P) group by " + groupBy + " order by " + groupBy;
            return DbHelper.Query(sql, new { S = begin, E = end, D = deptName, P = processName });
        }

        /// <summary>
        /// 工序合格率（process_name、dept_name）
        /// </summary>
        public DataTable Getprocesshgl(string begin, string end, string deptName, string processName)
        {
            return Gethgl("g.process_name, g.dept_name", begin, end, deptName, processName);
        }

        /// <summary>
        /// 部门合格率（dept_name）
        /// </summary>
        public DataTable Getdepthgl(string begin, string end, string deptName)
        {
            // processName is passed as empty, so every process is included.
            return Gethgl("g.dept_name", begin, end, deptName, "");
        }

        /// <summary>
        /// 工艺路线中的工序名称（process_name）
        /// </summary>
        public DataTable Getprocess()
        {
            // Only distinct, non-empty names are returned.
            return DbHelper.Query("select distinct process_name from WIS_processbill where process_name<>'' order by process_name");
        }

        /// <summary>
        /// 一级车间（dept_name）
        /// </summary>
        public DataTable Getdept()
        {
            // Only enabled organisations whose PARENT_ID is '100000' are returned, in SEQ order.
            return DbHelper.Query("select ORGANIZATION_NAME as dept_name from WELVALIA_ORGANIZATION where PARENT_ID='100000' and ENABLE=1 order by SEQ");
        }

        /// <summary>
        /// 员工业绩：报工时间在 begin..end 的报工（userId 空串为全部），byPg 时按派工单汇总，否则一张报工单一行；
        /// 工时按工单的单件工时与单位：总工时 = 报工数，合格工时 = 合格数，有效工时 = 合格数与料废数
        /// </summary>
        private static DataTable Getwisperson(bool byPg, string begin, string end, string userId)
        {
            // Hours are the order's unit hour times each sum. For example, hour 0.5 with 40
            // reported, 36 good and 2 material dust gives bg_hour 20, good_hour 18 and
            // effective_hour 19. With byPg there is one row per order and worker, without the plan
            // and report codes.
            string sql = "select g.bg_user_num as bg_usernum, b.bg_username, " + (byPg ? "" : "b.pplan_code, b.bg_code, ") + "g.dept_name, b.pg_material_id, b.pg_material_name, b.process_code, b.process_name, g.hour, g.hourunit, "
                + "g.hour*sum(b.bg_num) as bg_hour, g.hour*sum(b.good_num) as good_hour, g.hour*sum(b.good_num+b.material_dust) as effective_hour, "
                + Sums("bg_num", "good_num:good_rate", "process_dust:process_dust_rate", "material_dust:material_dust_rate", "fix_num:fix_rate")
                + " from WIS_bg b join WIS_pg g on g.pg_id=b.pg_id where " + Between("b.bg_end", "@S", "@E") + " and (@U='' or b.bg_userid=@U) group by " + (byPg ? "b.pg_id, b.bg_userid" : "b.bg_id") + " order by b.bg_username, b.pg_id";
            return DbHelper.Query(sql, new { S = begin, E = end, U = userId });
        }

        /// <summary>
        /// 员工业绩（按明细）
        /// </summary>
        public DataTable Getwispersonment(string begin, string end, string userId)
        {
            return Getwisperson(false, begin, end, userId);
        }

        /// <summary>
        /// 员工业绩（按派工单）
        /// </summary>
        public DataTable Getwispersontotal(string begin, string end, string userId)
        {
            return Getwisperson(true, begin, end, userId);
        }

        /// <summary>
        /// 车间产量：报工时间在 start..end、车间为 deptId 的报工，按零件、计划与工序汇总（complete_num 产量）
        /// </summary>
        public DataTable Getworkyieldbydep(string start, string end, string deptId)
        {
            // Unlike the other reports, deptId has no empty-string bypass, so only orders with
            // this exact dept_id appear. complete_num is the reported quantity, and it is the base
            // for the rates that Sums builds.
            string sql = "select g.dept_name, b.pg_material_id, b.pg_material_name, b.pplan_code, b.process_code, b.process_name, sum(b.bg_num) as complete_num, "
                + Sums("good_num:good_rate", "process_dust:process_dust_rate", "material_dust:material_dust_rate") + ", " + BadRate
                + " from WIS_bg b join WIS_pg g on g.pg_id=b.pg_id where " + Between("b.bg_end", "@S", "@E") + " and g.dept_id=@D "
                + "group by g.dept_name, b.pg_material_id, b.pg_material_name, b.pplan_code, b.process_code, b.process_name order by b.pplan_code, b.process_code";
            return DbHelper.Query(sql, new { S = start, E = end, D = deptId });
        }
    }
}
