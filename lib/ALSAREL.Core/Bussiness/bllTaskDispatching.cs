/*
 * Provides the data access for work dispatching. It reads production plans together with their BOM
 * versions and routings, copies a material's default routing and BOM into plan-specific tables,
 * and creates, edits and deletes WIS_pg dispatch orders. Savepg computes the next pg_id as max
 * plus one, while the Get…id methods only return the current maximum of their tables. Plan
 * pgtypeid flags record whether a plan has been dispatched. Per-process sums over WIS_pg give the
 * dispatched and remaining quantities used when assigning work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 派工业务类（WIS_pg）
    /// </summary>
    public partial class bllTaskDispatching
    {
        /// <summary>
        /// 保存新工单：pg_id 取下一个编号（调用方传入的 pg_id 不用），pg_code 为空时为 "PG" + 编号；≤0 失败
        /// </summary>
        public int Savepg(WIS_pg m)
        {
            // The next id is the largest existing pg_id plus one, or 1 for an empty table. Any
            // pg_id the caller set is overwritten.
            m.pg_id = Convert.ToInt32(DbHelper.Scalar("select ifnull(max(pg_id),0)+1 from WIS_pg"));
            // The default code follows the id; for example, id 57 gives "PG57", which is the same
            // form that Getwispgcode reports.
            if (string.IsNullOrEmpty(m.pg_code)) m.pg_code = "PG" + m.pg_id;
            return DbHelper.Insert("WIS_pg", m);
        }

        /// <summary>
        /// 批次的工单，按工序号排序
        /// </summary>
        public List<WIS_pg> getBgListByBatchCode(string batchCode)
        {
            // process_code is text, so the cast sorts numerically and "10" comes after "9" instead
            // of before "2".
            return DbHelper.ToList<WIS_pg>(DbHelper.Query("select * from WIS_pg where batch_code=@batchCode order by cast(process_code as signed)", new { batchCode }));
        }

        #region 计划与工单列表
        /// <summary>
        /// 计划列表；strWhere 以 " and" 开头，计划别名 a
        /// </summary>
        public DataTable GetTaskPPlanInfo(string strWhere)
        {
            // strWhere is appended verbatim after "where 1=1", so it must start with " and" and
            // refer to the plan as a. The _str columns repeat the dates as yyyy-mm-dd text.
            return DbHelper.Query("select a.*, date_format(a.releasedate,'%Y-%m-%d') as releasedate_str, date_format(a.pp_begin,'%Y-%m-%d') as pp_begin_str, "
                + "date_format(a.pp_complete,'%Y-%m-%d') as pp_complete_str from WIS_pplan a where 1=1 " + strWhere + " order by a.pplan_id desc");
        }

        /// <summary>
        /// 已下达计划及其已派工数量（任务汇总）
        /// </summary>
        public DataTable GetTaskPgInfo()
        {
            // Only plans with typeid 2 are listed. pg_sum totals pg_num over all orders of the
            // plan, and is 0 when the plan has none.
            return DbHelper.Query("select a.*, date_format(a.releasedate,'%Y-%m-%d') as releasedate_str, (select ifnull(sum(g.pg_num),0) from WIS_pg g where g.pplan_id=a.pplan_id) as pg_sum "
                + "from WIS_pplan a where a.typeid=2 order by a.pplan_id desc");
        }

        /// <summary>
        /// 派工时间在区间内的工单
        /// </summary>
        public DataTable GetTaskPPlanInfo_2ByTime(string start, string end)
        {
            // between includes both ends and compares full timestamps, so an end given without a
            // time stops at the very start of that day.
            return DbHelper.Query("select g.*, date_format(g.pg_time,'%Y-%m-%d %H:%i') as pg_time_str from WIS_pg g where g.pg_time between @start and @end order by g.pg_id desc", new { start, end });
        }

        /// <summary>
        /// 计划（按计划ID）或物料（按物料ID）的 BOM 版本及其组成；计划的列 pplan_id、pplan_code、pplan_num 随行带出
        /// </summary>
        public DataTable GetTaskDetail(string key)
        {
            // key is tried as a plan id first. If that plan exists, its jh_material_id selects the
            // BOM versions; otherwise ifnull falls back to using key as the material id, and the
            // plan columns stay null. Default versions sort first. Each version repeats once per
            // BOM line, or appears once with null BOM columns when it has no lines.
            return DbHelper.Query("select p.pplan_id, p.pplan_code, p.pplan_num, v.material_id as jh_material_id, ifnull(p.jh_material_name, mv.MATERIAL_NAME) as jh_material_name, "
                + "v.bomver_id, v.version, v.isdefault, b.bombill_id, b.material_id, m.MATERIAL_NAME, b.single_num from WIS_bomversion v "
                + "left join BOM_MATERIAL mv on mv.MATERIAL_ID=v.material_id left join WIS_pplan p on cast(p.pplan_id as char)=@key "
                + "left join WIS_bombill b on b.bomver_id=v.bomver_id left join BOM_MATERIAL m on m.MATERIAL_ID=b.material_id "
                + "where v.material_id=ifnull(p.jh_material_id, @key) order by v.isdefault desc, v.bomver_id, b.bombill_id", new { key });
        }

        /// <summary>
        /// 工单的报工记录
        /// </summary>
        public DataTable ifExitPplanId(int pg_id)
        {
            // Delegates to bllpgdbg, passing the id as text.
            return new bllpgdbg().Getwispgdbg_1(pg_id.ToString());
        }

        /// <summary>
        /// Deletes every order carrying this code and returns the affected row count.
        /// </summary>
        public int delete(string pg_code)
        {
            return DbHelper.Execute("delete from WIS_pg where pg_code=@pg_code", new { pg_code });
        }

        /// <summary>
        /// 计划置为已派工（pgtypeid 1）；≤0 失败
        /// </summary>
        public int updateplantype(string pplanid, string materialId)
        {
            // Both the plan id and its material must match; a mismatched material updates no rows
            // and returns 0.
            return DbHelper.Execute("update WIS_pplan set pgtypeid=1 where pplan_id=@pplanid and jh_material_id=@materialId", new { pplanid, materialId });
        }

        /// <summary>
        /// 计划重新下发待派工（pgtypeid 0）
        /// </summary>
        public void updateplantype_1(string pplanid, string materialId)
        {
            // Reverses updateplantype using the same two-key match; the row count is discarded.
            DbHelper.Execute("update WIS_pplan set pgtypeid=0 where pplan_id=@pplanid and jh_material_id=@materialId", new { pplanid, materialId });
        }
        #endregion

        #region 工单修改
        /// <summary>
        /// 按工单号取工单；没有时返回 null
        /// </summary>
        public WIS_pg getByPgcode(string pgcode)
        {
            return DbHelper.First<WIS_pg>(DbHelper.Query("select * from WIS_pg where pg_code=@pgcode", new { pgcode }));
        }

        /// <summary>
        /// 按工单号修改数量、工序、工时、部门、报工人与状态
        /// </summary>
        public int saveEditPg(WIS_pg m)
        {
            // The model itself supplies the parameters, so every listed column is written from m,
            // including nulls. pg_code selects the rows and is never changed.
            return DbHelper.Execute("update WIS_pg set pg_num=@pg_num, process_code=@process_code, process_name=@process_name, hour=@hour, ischeck=@ischeck, isprepare=@isprepare, "
                + "dept_id=@dept_id, dept_name=@dept_name, bg_userid=@bg_userid, bg_username=@bg_username, pgtype=@pgtype where pg_code=@pg_code", m);
        }

        /// <summary>
        /// 部门（按名称）岗位上的人员
        /// </summary>
        public DataTable Getperson(string deptName)
        {
            // Returns only enabled users who hold at least one position in an organization with
            // exactly this name. exists returns each user once even when they hold several such
            // positions.
            return DbHelper.Query("select u.USER_ID, u.USER_NUM, u.USER_NAME from WELVALIA_USERINFO u where u.ENABLE=1 and exists (select 1 from WELVALIA_USER_POSITION up "
                + "join WELVALIA_POSITION p on p.P_ID=up.POSITION_ID join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=p.DEPT_ID where up.USER_ID=u.USER_ID and o.ORGANIZATION_NAME=@deptName) order by u.USER_NUM", new { deptName });
        }

        /// <summary>
        /// 按姓名取人员：user_id、user_num
        /// </summary>
        public DataTable Getwisuserinfo(string userName)
        {
            return new bllcheck().Getwisuserinfo(userName);
        }

        /// <summary>
        /// 按名称取设备：P_ID、DEVICE_NO
        /// </summary>
        public DataTable Getwisdeviceinfo(string deviceName)
        {
            // The name is matched exactly, so several devices sharing a name give several rows.
            return DbHelper.Query("select P_ID, DEVICE_NO from EAM_DEVICE_INFO where DEVICE_NAME=@deviceName", new { deviceName });
        }
        #endregion

        #region 按工序生成工单
        /// <summary>
        /// 版本的工序及本计划已派数量 pg_num；pplan_num 为该层需求数量 pplannum，nowpg_num 为尚未派的数量，last_process_code 为上道工序号
        /// </summary>
        public DataTable GetTaskBomBill(string bomverId, string pplanid, int pplannum)
        {
            // For each process of the version, pg_num sums only orders with pg_typeid 1 for this
            // plan and process. nowpg_num is greatest(pplan_num − pg_num, 0); for example,
            // pplannum 100 with 120 already dispatched gives 0, not −20. last_process_code is the
            // nearest lower process_code in numeric order, or '' for the first process.
            return DbHelper.Query("select t.*, cast(greatest(t.pplan_num - t.pg_num, 0) as signed) as nowpg_num from (select b.probill_id, b.process_id, b.process_code, b.process_name, ifnull(b.process_dscr,'') as process_dscr, "
                + "b.hour, b.hourunit, if(b.ischeck=1,'是','否') as ischeck, if(b.isprepare=1,'是','否') as isprepare, b.dept_name, @pplannum as pplan_num, "
                + "cast((select ifnull(sum(g.pg_num),0) from WIS_pg g where g.pplan_id=@pplanid and g.probill_id=b.probill_id and g.pg_typeid=1) as signed) as pg_num, "
                + "ifnull((select l.process_code from WIS_processbill l where l.bomver_id=b.bomver_id and cast(l.process_code as signed)<cast(b.process_code as signed) "
                + "order by cast(l.process_code as signed) desc limit 1),'') as last_process_code from WIS_processbill b where b.bomver_id=@bomverId) t order by cast(t.process_code as signed)",
                new { bomverId, pplanid, pplannum });
        }

        /// <summary>
        /// 物料的 BOM 版本
        /// </summary>
        public DataTable Getverinfo(string materialId)
        {
            // The default version sorts first, then the others by id.
            return DbHelper.Query("select bomver_id, version from WIS_bomversion where material_id=@materialId order by isdefault desc, bomver_id", new { materialId });
        }
        #endregion

        #region 计划的工艺、BOM 副本
        /// <summary>
        /// 计划已复制的工序
        /// </summary>
        public DataTable GetPorTaskItemDetailInfo(string pplanId)
        {
            // Reads the plan's copied routing through WIS_proprocessversion and returns the plan's
            // material and the copy's version with each process, in numeric process order.
            return DbHelper.Query("select b.process_id, b.process_code, b.process_name, p.jh_material_id as MATERIAL_ID, v.version from WIS_proprocessversion v "
                + "join WIS_proprocessbill b on b.proprover_id=v.proprover_id join WIS_pplan p on p.pplan_id=v.pplan_id where v.pplan_id=@pplanId order by cast(b.process_code as signed)", new { pplanId });
        }

        public DataTable GetTaskPPlanmaterialidInfo(string pplanId)
        {
            // Delegates to bllPplan.
            return new bllPplan().getpplan(pplanId);
        }

        /// <summary>
        /// Shared tail of the two default-routing queries. It joins the plan to its material's
        /// default BOM version (isdefault=1) and that version's processes, so a plan whose material
        /// has no default version returns no rows.
        /// </summary>
        private const string DefaultRouting = "from WIS_pplan p join WIS_bomversion v on v.material_id=p.jh_material_id and v.isdefault=1 join WIS_processbill b on b.bomver_id=v.bomver_id where p.pplan_id=@pplanId order by cast(b.process_code as signed)";

        /// <summary>
        /// 计划物料默认工艺的工序
        /// </summary>
        public DataTable GetTaskItemDetailInfo(string pplanId)
        {
            return DbHelper.Query("select b.process_id, b.process_code, b.process_name, v.material_id as MATERIAL_ID, v.version " + DefaultRouting, new { pplanId });
        }

        /// <summary>
        /// 计划物料默认工艺的版本与工序（复制用）
        /// </summary>
        public DataTable GetTaskItemDetailInfos(string pplanId)
        {
            // The version's bomver_id is returned under the name prover_id, alongside the full
            // process attributes.
            return DbHelper.Query("select p.pplan_id, p.pplan_code, v.bomver_id as prover_id, v.version, v.isdefault, b.probill_id, b.process_id, b.process_code, b.process_name, "
                + "ifnull(b.process_dscr,'') as process_dscr, b.hour, b.hourunit, b.ischeck, b.isprepare " + DefaultRouting, new { pplanId });
        }

        public DataTable Getproproverid()
        {
            // Returns the current maximum, 0 for an empty table, not the next id; the other Get…id
            // methods behave the same way.
            return DbHelper.Query("select ifnull(max(proprover_id),0) as PROPROVER_ID from WIS_proprocessversion");
        }

        public void Addproprocessversion(WIS_proprocessversion m)
        {
            DbHelper.Insert("WIS_proprocessversion", m);
        }

        public DataTable Getproprobillid()
        {
            return DbHelper.Query("select ifnull(max(proprobill_id),0) as PROPROBILL_ID from WIS_proprocessbill");
        }

        public void Addproprocessbill(WIS_proprocessbill m)
        {
            DbHelper.Insert("WIS_proprocessbill", m);
        }

        /// <summary>
        /// BOM 组成行的父物料与计划号；plan 为计划ID或计划号
        /// </summary>
        public DataTable GetTaskBomBillIdInfo(string bombillId, string plan)
        {
            // plan matches either a plan id (compared as text) or a plan code, so a value that
            // matches both kinds can return more than one row.
            return DbHelper.Query("select b.parent_id, p.pplan_code as PPLAN_CODE from WIS_bombill b join WIS_pplan p on cast(p.pplan_id as char)=@plan or p.pplan_code=@plan where b.bombill_id=@bombillId", new { bombillId, plan });
        }

        /// <summary>
        /// 派工明细的列（工序 b、计划 p）：计划数量、额定总工时、已派数量、剩余数量、已指派的人员与设备
        /// </summary>
        private const string TaskColumns = "select b.probill_id, b.process_id, b.process_code, b.process_name, b.hour, b.hourunit, b.ischeck, b.isprepare, p.pplan_num as plan_num, "
            + "b.hour*p.pplan_num as allhour, (select ifnull(sum(g.pg_num),0) from WIS_pg g where g.pplan_id=p.pplan_id and g.probill_id=b.probill_id) as single_num_old, "
            + "p.pplan_num-(select ifnull(sum(g.pg_num),0) from WIS_pg g where g.pplan_id=p.pplan_id and g.probill_id=b.probill_id) as single_num_new, "
            + "ifnull((select group_concat(distinct g.bg_username) from WIS_pg g where g.pplan_id=p.pplan_id and g.probill_id=b.probill_id),'') as task_user, "
            + "ifnull((select group_concat(distinct g.pg_device_name) from WIS_pg g where g.pplan_id=p.pplan_id and g.probill_id=b.probill_id),'') as task_eams ";

        /// <summary>
        /// 计划已复制 BOM（父物料 parentId）时，计划工艺副本的工序
        /// </summary>
        public DataTable GetproBomTaskItemDetailInfo(string parentId, string pplancode)
        {
            // Returns rows only when a BOM copy with this plan code has pg_material_id equal to
            // parentId; the processes themselves come from the plan's routing copy. From
            // TaskColumns, single_num_old is the dispatched quantity and single_num_new is the
            // plan quantity minus that, counting all order types and without clamping at 0.
            // task_user and task_eams list the distinct workers and devices already assigned,
            // comma-separated.
            return DbHelper.Query(TaskColumns + "from WIS_pplan p join WIS_proprocessversion v on v.pplan_id=p.pplan_id join WIS_proprocessbill b on b.proprover_id=v.proprover_id "
                + "where p.pplan_code=@pplancode and exists (select 1 from WIS_probomversion c where c.pplan_code=p.pplan_code and c.pg_material_id=@parentId) order by cast(b.process_code as signed)", new { parentId, pplancode });
        }

        /// <summary>
        /// 父物料默认工艺的工序
        /// </summary>
        public DataTable GetBomTaskItemDetailInfo(string parentId, string pplancode)
        {
            // Uses parentId's default routing instead of any copy. The plan row supplies only the
            // id and quantity that the shared columns need.
            return DbHelper.Query(TaskColumns + "from WIS_pplan p join WIS_bomversion v on v.material_id=@parentId and v.isdefault=1 join WIS_processbill b on b.bomver_id=v.bomver_id "
                + "where p.pplan_code=@pplancode order by cast(b.process_code as signed)", new { parentId, pplancode });
        }

        /// <summary>
        /// 父物料默认 BOM 的版本与组成（复制用）
        /// </summary>
        public DataTable GetproBomversionbillInfo(string parentId, string pplancode)
        {
            // Returns one row per BOM line of parentId's default version. The version material's
            // details come under jh_ names, and single_num is cast to an integer.
            return DbHelper.Query("select p.pplan_id as pplan_Id, p.pplan_code, v.material_id as jh_material_id, m.MATERIAL_NAME as jh_material_name, m.MATERIAL_SORT as jh_material_sort, "
                + "m.MATERIAL_SORT_DSCR as jh_material_sortname, m.MATERIAL_TYPE as jh_material_type, m.MATERIAL_RESOURCE as jh_material_resource, m.UNIT as jh_material_unit, "
                + "m.MATERIAL_DSCR as jh_material_dscr, m.TEXTURE_DSCR as material_texture_dscr, m.SPEC_DSCR as material_spec_dscr, v.bomver_id, v.version, v.isdefault, "
                + "b.parent_id, b.material_id, b.bombill_id as bombil_id, cast(b.single_num as signed) as single_num, p.pplan_num from WIS_pplan p "
                + "join WIS_bomversion v on v.material_id=@parentId and v.isdefault=1 join WIS_bombill b on b.bomver_id=v.bomver_id "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=v.material_id where p.pplan_code=@pplancode order by b.bombill_id", new { parentId, pplancode });
        }

        public DataTable Getprobomversionid()
        {
            return DbHelper.Query("select ifnull(max(probomver_id),0) as probomver_id from WIS_probomversion");
        }

        public void Addprobomversion(WIS_probomversion m)
        {
            DbHelper.Insert("WIS_probomversion", m);
        }

        public DataTable Getprobombillid()
        {
            return DbHelper.Query("select ifnull(max(probombill_id),0) as probombill_id from WIS_probombill");
        }

        public void Addprobombill(WIS_probombill m)
        {
            DbHelper.Insert("WIS_probombill", m);
        }
        #endregion

        #region 指派
        /// <summary>
        /// 工序（工序ID、名称）已派的工单
        /// </summary>
        public DataTable GetTaskItemDetailInfoOld(string processId, string processName)
        {
            // Matches processes by both id and name, across all plans and BOM versions.
            return DbHelper.Query("select g.pg_code, g.pplan_code, g.pg_num, g.bg_username, g.pg_device_name, date_format(g.pg_time,'%Y-%m-%d %H:%i') as pg_time from WIS_pg g "
                + "join WIS_processbill b on b.probill_id=g.probill_id where b.process_id=@processId and b.process_name=@processName order by g.pg_id", new { processId, processName });
        }

        public DataTable GetZPuserInfo()
        {
            // Passes an empty organization id to bllUserInfo.
            return new bllUserInfo().getListByOrgID_1("");
        }

        public DataTable GetZPeamsInfo()
        {
            return DbHelper.Query("select P_ID, DEVICE_NO, DEVICE_NAME from EAM_DEVICE_INFO order by DEVICE_NO");
        }

        /// <summary>
        /// 计划号对应的计划ID
        /// </summary>
        public DataTable GetpgitemDetailInfo(string jhmaterialid, string pplancode, string processId)
        {
            // Only pplancode filters the query; jhmaterialid and processId have no effect.
            return DbHelper.Query("select pplan_id from WIS_pplan where pplan_code=@pplancode", new { pplancode });
        }

        public DataTable Getwispgid()
        {
            return DbHelper.Query("select ifnull(max(pg_id),0) as pg_id from WIS_pg");
        }

        /// <summary>
        /// 最后一张工单按 "PG" + 工单ID 的编号（与 Savepg 生成的编号一致）
        /// </summary>
        public DataTable Getwispgcode()
        {
            // Gives "PG0" for an empty table. The result equals the newest order's real code only
            // when that order kept the default "PG" + id code.
            return DbHelper.Query("select concat('PG', ifnull(max(pg_id),0)) as pg_code from WIS_pg");
        }

        /// <summary>
        /// 新增工单；-1 失败
        /// </summary>
        public int Addwispg(WIS_pg m)
        {
            // Any Insert result above 0 becomes 1, otherwise -1. Unlike Savepg, no id or code is
            // assigned here, so m must already carry them.
            return DbHelper.Insert("WIS_pg", m) > 0 ? 1 : -1;
        }
        #endregion
    }
}
