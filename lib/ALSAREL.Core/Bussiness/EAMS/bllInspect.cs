/*
 * Keeps inspection data for three equipment categories, each with its own ledger table: special
 * devices, measuring devices and measuring instruments. Plans, plan details and inspection records
 * are shared tables told apart by SORT_ID. Reads are direct DbHelper queries. Most writes go
 * through Run, which turns any exception into -1, so callers test the return value instead of
 * catching. The LAST_DATE and NEXT_DATE columns that the Update*PlanDate methods move forward
 * after an inspection are the same columns the Remind queries read to list items that are due.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 检验业务类：检验机构（EAM_INSPECT_DEPT）、计量器具导入、特种设备/计量设备台账、检验计划及明细、检验记录、到期提醒。
    /// 类别 SORT_ID：1 特种设备（EAM_DEVICE_SPECIAL） 2 计量设备（EAM_DEVICE_MEASURE） 3 计量器具（EAM_MEASURE）
    /// </summary>
    public partial class bllInspect
    {
        /// <summary>
        /// 检验机构（值 DEPT_ID，文本 DEPT_NAME）
        /// </summary>
        public List<EAM_INSPECT_DEPT> GetInspectDept()
        {
            // Sorted by SEQ_NO, the column whose current maximum GetInspectDeptMaxSeqNo returns.
            return DbHelper.ToList<EAM_INSPECT_DEPT>(DbHelper.Query("select * from EAM_INSPECT_DEPT order by SEQ_NO"));
        }

        /// <summary>
        /// 从 Excel 导入计量器具：编码为空或重复（库中已有或同批重复）的一行使整批不导入
        /// </summary>
        public bool SaveMeasure(List<EAM_MEASURE> list, string userId)
        {
            // Null IDs become empty strings so the blank check below rejects them.
            List<string> ids = list.Select(m => m.MEASURE_ID ?? "").ToList();
            // Every check runs before any insert. A row is rejected if its ID is blank after Trim,
            // repeats within the batch (A, B, A gives 2 distinct against 3 rows), or already
            // exists in EAM_MEASURE, which costs one query per row.
            if (ids.Any(n => n.Trim() == "") || ids.Distinct().Count() < ids.Count
                || ids.Any(n => DbHelper.Scalar("select 1 from EAM_MEASURE where MEASURE_ID=@ID", new { ID = n }) != null))
            {
                return false;
            }
            // Inserts go through bllInstrument.AddInstrumentInfo, which reports an exception as
            // -1.
            bllInstrument bll = new bllInstrument();
            foreach (EAM_MEASURE m in list)
            {
                // Each row gets a fresh GUID as P_ID, and the importing user and current time as
                // both creator and modifier. These overwrite whatever the imported rows carried.
                m.P_ID = Guid.NewGuid().ToString();
                m.CREATE_USER = m.MODIFY_USER = userId;
                m.CREATE_DATE = m.MODIFY_DATE = DateTime.Now;
                // Returns false at the first insert that reports -1.
                if (bll.AddInstrumentInfo(m) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        private const string ByDevice = " in (select DEVICE_NO from EAM_DEVICE_INFO where P_ID=@PID union select MEASURE_ID from EAM_MEASURE where P_ID=@PID)";

        /// <summary>
        /// 设备或计量器具（P_ID）的检验记录
        /// </summary>
        public DataTable GetInspectRecordByDevice(string pid)
        {
            // Newest inspection first.
            return DbHelper.Query("select DEVICE_ID, DEVICE_NAME, INSPECT_DATE, INSPECT_PERSON, INSPECT_DEPT_NAME, INSPECT_TYPE, CERTIFICATE_CODING "
                + "from EAM_INSPECT_RECORD where DEVICE_ID" + ByDevice + " order by INSPECT_DATE desc", new { PID = pid });
        }

        /// <summary>
        /// 设备或计量器具（P_ID）的检验计划
        /// </summary>
        public DataTable GetMeasurePlanDataByDevice(string pid)
        {
            // PLAN_NAME is NEXT_DATE formatted as year-month followed by the text ' 检验计划', so
            // every detail due in the same month shows the same name.
            return DbHelper.Query("select concat(date_format(NEXT_DATE,'%Y-%m'),' 检验计划') as PLAN_NAME, NEXT_DATE as PLAN_DATE, INSPECT_PERSON, INSPECT_DEPT_NAME, INSPECT_DETAILS "
                + "from EAM_INSPECT_PLAN_DETAIL where DEVICE_ID" + ByDevice + " order by NEXT_DATE desc", new { PID = pid });
        }

        #region 检验部门
        /// <summary>
        /// 按部门ID取检验部门
        /// </summary>
        public EAM_INSPECT_DEPT GetInspectDeptByDeptId(string deptId)
        {
            return DbHelper.First<EAM_INSPECT_DEPT>(DbHelper.Query("select * from EAM_INSPECT_DEPT where DEPT_ID=@deptId", new { deptId }));
        }

        /// <summary>
        /// 最大顺序号
        /// </summary>
        public decimal GetInspectDeptMaxSeqNo()
        {
            // ifnull makes an empty table yield 0 rather than null, so Convert.ToDecimal always
            // gets a number.
            return Convert.ToDecimal(DbHelper.Scalar("select ifnull(max(SEQ_NO),0) from EAM_INSPECT_DEPT"));
        }

        /// <summary>
        /// 保存检验部门
        /// </summary>
        /// <param name="mode">Add 新增，Edit 修改</param>
        /// <returns>-1 失败</returns>
        public int UpdateInspectDept(EAM_INSPECT_DEPT model, string mode)
        {
            try
            {
                // Any mode other than exactly "Add" (case-sensitive) updates by DEPT_ID. An
                // exception from either call becomes -1.
                return mode == "Add" ? DbHelper.Insert("EAM_INSPECT_DEPT", model) : DbHelper.Update("EAM_INSPECT_DEPT", model, "DEPT_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除检验部门
        /// </summary>
        public bool DelInspectDept(List<EAM_INSPECT_DEPT> list)
        {
            // count sums the deleted rows. The result is true if at least one department was
            // removed, even when others were not found, and false for an empty list.
            int count = 0;
            foreach (EAM_INSPECT_DEPT d in list)
            {
                count += DbHelper.Execute("delete from EAM_INSPECT_DEPT where DEPT_ID=@DEPT_ID", new { d.DEPT_ID });
            }
            return count > 0;
        }
        #endregion

        #region 到期提醒
        /// <summary>
        /// 特种设备检验提醒：下次检验日期在提醒天数（WARN_CYCLE）之内的设备
        /// </summary>
        public DataTable GetSpecialPlanRemind(string sortId)
        {
            // Each reminder select returns the same column list, so Remind can wrap any of them as
            // a derived table.
            return Remind("select DEVICE_NO, DEVICE_NAME, LAST_DATE, NEXT_DATE, WARN_CYCLE, INSPECT_DEPT_NAME, INSPECT_PERSON from EAM_DEVICE_SPECIAL", sortId);
        }

        /// <summary>
        /// 计量设备检验提醒
        /// </summary>
        public DataTable GetMeasurePlanRemind(string sortId)
        {
            return Remind("select DEVICE_NO, DEVICE_NAME, LAST_DATE, NEXT_DATE, WARN_CYCLE, INSPECT_DEPT_NAME, INSPECT_PERSON from EAM_DEVICE_MEASURE", sortId);
        }

        /// <summary>
        /// 计量器具检定提醒
        /// </summary>
        public DataTable GetInstrumentPlanRemind(string sortId)
        {
            // MEASURE_ID and MEASURE_NAME are aliased to DEVICE_NO and DEVICE_NAME so instrument
            // reminders have the same columns as device reminders.
            return Remind("select MEASURE_ID DEVICE_NO, MEASURE_NAME DEVICE_NAME, LAST_DATE, NEXT_DATE, WARN_CYCLE, INSPECT_DEPT_NAME, INSPECT_PERSON from EAM_MEASURE", sortId);
        }

        /// <summary>
        /// Wraps the category select as table t and adds the caller's sortId as a constant SORT_ID
        /// column. REMAIN_DAYS is NEXT_DATE minus today in days. A row is kept when NEXT_DATE is
        /// set and is no later than today plus WARN_CYCLE days, so overdue items stay listed with
        /// negative REMAIN_DAYS. Example: WARN_CYCLE 30 and NEXT_DATE 20 days ahead is kept with
        /// REMAIN_DAYS 20. A null WARN_CYCLE counts as 0, so only items due today or overdue
        /// appear.
        /// </summary>
        private DataTable Remind(string select, string sortId)
        {
            string sql = "select t.*, @sortId SORT_ID, datediff(t.NEXT_DATE, curdate()) REMAIN_DAYS from (" + select + ") t "
                       + "where t.NEXT_DATE is not null and t.NEXT_DATE <= date_add(curdate(), interval ifnull(t.WARN_CYCLE,0) day) order by t.NEXT_DATE";
            return DbHelper.Query(sql, new { sortId });
        }
        #endregion

        #region 检验计划
        /// <summary>
        /// 某类别的检验计划（按月份倒序）
        /// </summary>
        public List<EAM_INSPECT_PLAN> GetInspectPlan(string sortId)
        {
            // Latest month first; plans in the same month are ordered newest-created first.
            return DbHelper.ToList<EAM_INSPECT_PLAN>(DbHelper.Query("select * from EAM_INSPECT_PLAN where SORT_ID=@sortId order by MONTH desc, CREATE_DATE desc", new { sortId }));
        }

        /// <summary>
        /// 新增检验计划
        /// </summary>
        /// <returns>-1 失败</returns>
        public int AddInspectPlan(EAM_INSPECT_PLAN model)
        {
            // Run maps any exception from the insert to -1.
            return Run(() => DbHelper.Insert("EAM_INSPECT_PLAN", model));
        }

        /// <summary>
        /// 修改检验计划
        /// </summary>
        /// <returns>-1 失败</returns>
        public int UpdateInspectPlan(EAM_INSPECT_PLAN model)
        {
            return Run(() => DbHelper.Update("EAM_INSPECT_PLAN", model, "PLAN_ID"));
        }

        /// <summary>
        /// 删除检验计划及其明细
        /// </summary>
        /// <returns>删除的计划数</returns>
        public int DeletePlan(List<string> planIds)
        {
            int count = 0;
            foreach (string planId in planIds)
            {
                // The plan's details are deleted first, and their row counts are not added, so the
                // result counts plans only.
                DbHelper.Execute("delete from EAM_INSPECT_PLAN_DETAIL where PLAN_ID=@planId", new { planId });
                count += DbHelper.Execute("delete from EAM_INSPECT_PLAN where PLAN_ID=@planId", new { planId });
            }
            return count;
        }

        /// <summary>
        /// 计划明细（按顺序）
        /// </summary>
        public List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> GetPlanDetail(string planId)
        {
            return DbHelper.ToList<EAM_INSPECT_PLAN_DETAIL_CUSTOM>(DbHelper.Query("select * from EAM_INSPECT_PLAN_DETAIL where PLAN_ID=@planId order by SEQ_NO, CREATE_DATE", new { planId }));
        }

        /// <summary>
        /// 某类别某状态的计划明细（0 待检验 1 已检验）
        /// </summary>
        public List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> GetPlanByStatus(string sortId, int status)
        {
            return DbHelper.ToList<EAM_INSPECT_PLAN_DETAIL_CUSTOM>(DbHelper.Query("select * from EAM_INSPECT_PLAN_DETAIL where SORT_ID=@sortId and STATUS=@status order by NEXT_DATE, CREATE_DATE", new { sortId, status }));
        }

        /// <summary>
        /// 计划明细最大顺序号
        /// </summary>
        public decimal GetInspectPlanDetailMaxSeqNo(string planId)
        {
            // Returns 0 when the plan has no details yet.
            return Convert.ToDecimal(DbHelper.Scalar("select ifnull(max(SEQ_NO),0) from EAM_INSPECT_PLAN_DETAIL where PLAN_ID=@planId", new { planId }));
        }

        /// <summary>
        /// 新增一条计划明细（状态为空时为待检验）
        /// </summary>
        /// <returns>-1 失败</returns>
        public int AddInspectPlanDetail(EAM_INSPECT_PLAN_DETAIL model)
        {
            // Fills STATUS on the caller's object itself, so the caller sees 0 afterwards.
            if (model.STATUS == null) model.STATUS = 0;
            return Run(() => DbHelper.Insert("EAM_INSPECT_PLAN_DETAIL", model));
        }

        /// <summary>
        /// 批量新增计划明细，顺序号接在计划的最大顺序号之后
        /// </summary>
        /// <returns>新增条数；-1 失败</returns>
        public int AddInspectPlanDetail(List<EAM_INSPECT_PLAN_DETAIL> list)
        {
            int count = 0;
            foreach (EAM_INSPECT_PLAN_DETAIL model in list)
            {
                // Rows without SEQ_NO read the current maximum from the database. Each previous
                // row is already inserted, so numbers climb: with an existing maximum of 3, three
                // rows get 4, 5 and 6. Rows that carry their own SEQ_NO keep it.
                if (model.SEQ_NO == null) model.SEQ_NO = GetInspectPlanDetailMaxSeqNo(model.PLAN_ID) + 1;
                // Returns -1 at the first failure instead of the count so far.
                if (AddInspectPlanDetail(model) == -1) return -1;
                count++;
            }
            return count;
        }

        /// <summary>
        /// 修改计划明细
        /// </summary>
        /// <returns>-1 失败</returns>
        public int UpdateInspectPlanDetail(EAM_INSPECT_PLAN_DETAIL model)
        {
            return Run(() => DbHelper.Update("EAM_INSPECT_PLAN_DETAIL", model, "P_ID"));
        }

        /// <summary>
        /// 删除计划明细
        /// </summary>
        public int DeletePlanDetail(List<string> pIds)
        {
            int count = 0;
            foreach (string pId in pIds)
            {
                count += DbHelper.Execute("delete from EAM_INSPECT_PLAN_DETAIL where P_ID=@pId", new { pId });
            }
            return count;
        }

        /// <summary>
        /// 修改计划明细状态（0 待检验 1 已检验）
        /// </summary>
        public int UpdateInspectPlanStatus(string pId, int status)
        {
            // Returns the number of rows updated, 0 for an unknown pId.
            return DbHelper.Execute("update EAM_INSPECT_PLAN_DETAIL set STATUS=@status where P_ID=@pId", new { pId, status });
        }
        #endregion

        #region 加入计划的设备
        /// <summary>
        /// 某分类的计量器具，不含已在计划中的（classId 为空时全部）
        /// </summary>
        public DataTable GetMeasureAppliance(string classId, string planId, string sortId)
        {
            // The dictionary left join turns the INSPECT_TYPE code into its name as
            // INSPECT_CONTENT, null when no entry matches. A classId of '' or '100000' disables
            // the SORT_ID filter. Instruments already in the plan for this sortId are excluded.
            string sql = "select m.MEASURE_ID, m.MEASURE_NAME, m.LAST_DATE, m.NEXT_DATE, m.INSPECT_DEPT_ID, m.INSPECT_DEPT_NAME, "
                       + "d.NAME INSPECT_CONTENT, m.INSPECT_TYPE, m.INSPECT_PERSON from EAM_MEASURE m "
                       + "left join WELVALIA_DICTIONARY d on d.TABLE_ID='EAM_INSPECT' and d.COL_ID='INSPECT_TYPE' and d.CODE=m.INSPECT_TYPE "
                       + "where (@classId='' or @classId='100000' or m.SORT_ID=@classId) and " + NotInPlan("m.MEASURE_ID") + " order by m.MEASURE_ID";
            // A null classId is sent as ''. A null would make every comparison in the class filter
            // unknown, and every row would drop out.
            return DbHelper.Query(sql, new { classId = classId ?? "", planId, sortId });
        }

        private static string NotInPlan(string column)
        {
            return "not exists (select 1 from EAM_INSPECT_PLAN_DETAIL p where p.PLAN_ID=@planId and p.SORT_ID=@sortId and p.DEVICE_ID=" + column + ")";
        }

        /// <summary>
        /// 台账查询（含设备所属部门、检验内容）；deptId 为空或根节点时全部
        /// </summary>
        private List<T> GetRegister<T>(string table, string deptId, string planId, string sortId) where T : new()
        {
            // Register rows link to EAM_DEVICE_INFO through r.DEVICE_ID = i.P_ID to get the owning
            // department. INSPECT_CONTENT is the dictionary name of INSPECT_TYPE.
            string sql = "select r.*, i.DEPT_ID, d.NAME INSPECT_CONTENT from " + table + " r "
                       + "left join EAM_DEVICE_INFO i on i.P_ID=r.DEVICE_ID "
                       + "left join WELVALIA_DICTIONARY d on d.TABLE_ID='EAM_INSPECT' and d.COL_ID='INSPECT_TYPE' and d.CODE=r.INSPECT_TYPE "
                       + "where (@deptId='' or @deptId='100000' or i.DEPT_ID=@deptId)" + (planId != null ? " and " + NotInPlan("r.DEVICE_NO") : "")
                       + " order by r.DEVICE_NO";
            // A null deptId becomes '' for the same reason as in GetMeasureAppliance.
            return DbHelper.ToList<T>(DbHelper.Query(sql, new { deptId = deptId ?? "", planId, sortId }));
        }

        /// <summary>
        /// 计量设备台账
        /// </summary>
        public List<EAM_DEVICE_MEASURE_CUSTOM> GetDeviceMeasure(string deptId)
        {
            // Passing null for planId leaves out the not-in-plan clause, so this returns the whole
            // register.
            return GetRegister<EAM_DEVICE_MEASURE_CUSTOM>("EAM_DEVICE_MEASURE", deptId, null, null);
        }

        /// <summary>
        /// 计量设备台账中不在计划里的设备
        /// </summary>
        public List<EAM_DEVICE_MEASURE_CUSTOM> GetDeviceMeasure(string planId, string sortId, string deptId)
        {
            // planId ?? "" keeps the not-in-plan clause even for a null plan ID, unlike the
            // one-argument overload.
            return GetRegister<EAM_DEVICE_MEASURE_CUSTOM>("EAM_DEVICE_MEASURE", deptId, planId ?? "", sortId);
        }

        /// <summary>
        /// 特种设备台账
        /// </summary>
        public List<EAM_DEVICE_SPECIAL_CUSTOM> GetDeviceSpecial(string deptId)
        {
            return GetRegister<EAM_DEVICE_SPECIAL_CUSTOM>("EAM_DEVICE_SPECIAL", deptId, null, null);
        }

        /// <summary>
        /// 特种设备台账中不在计划里的设备
        /// </summary>
        public List<EAM_DEVICE_SPECIAL_CUSTOM> GetDeviceSpecial(string planId, string sortId, string deptId)
        {
            return GetRegister<EAM_DEVICE_SPECIAL_CUSTOM>("EAM_DEVICE_SPECIAL", deptId, planId ?? "", sortId);
        }
        #endregion

        #region 检验记录
        /// <summary>
        /// 某类别在日期范围内（含首尾两天）的检验记录
        /// </summary>
        public List<EAM_INSPECT_RECORD> GetInspectRecord(string sortId, string start, string end)
        {
            // Half-open range ending the day after end, so records at any time on the end day are
            // included. The start and end strings are converted to dates by the database.
            string sql = "select * from EAM_INSPECT_RECORD where SORT_ID=@sortId and INSPECT_DATE >= @start and INSPECT_DATE < date_add(@end, interval 1 day) order by INSPECT_DATE desc";
            return DbHelper.ToList<EAM_INSPECT_RECORD>(DbHelper.Query(sql, new { sortId, start, end }));
        }

        /// <summary>
        /// 新增检验记录
        /// </summary>
        /// <returns>-1 失败</returns>
        public int AddInspectRecord(EAM_INSPECT_RECORD model)
        {
            return Run(() => DbHelper.Insert("EAM_INSPECT_RECORD", model));
        }

        /// <summary>
        /// 修改检验记录
        /// </summary>
        /// <returns>-1 失败</returns>
        public int UpdateInspectRecord(EAM_INSPECT_RECORD model)
        {
            return Run(() => DbHelper.Update("EAM_INSPECT_RECORD", model, "P_ID"));
        }
        #endregion

        #region 检验后更新台账的检验日期
        /// <summary>
        /// 特种设备：上次检验日期为检验日期，下次检验日期顺延一个检验周期（月）
        /// </summary>
        public int UpdateSpecialPlanDate(string deviceNo, DateTime date)
        {
            // A null next makes MoveDate derive NEXT_DATE from the row's INSPECTION_CYCLE.
            return MoveDate("EAM_DEVICE_SPECIAL", "DEVICE_NO", deviceNo, date, null);
        }

        /// <summary>
        /// 计量设备：同上
        /// </summary>
        public int UpdateMeasurePlanDate(string deviceNo, DateTime date)
        {
            return MoveDate("EAM_DEVICE_MEASURE", "DEVICE_NO", deviceNo, date, null);
        }

        /// <summary>
        /// 计量器具：按检定记录；有有效期时下次检定日期取有效期
        /// </summary>
        public int UpdateAppliancePlanDate(EAM_INSPECT_RECORD record)
        {
            // A missing INSPECT_DATE is taken as today. When VALIDITY_DATE is present it becomes
            // NEXT_DATE as is.
            return MoveDate("EAM_MEASURE", "MEASURE_ID", record.DEVICE_ID, record.INSPECT_DATE ?? DateTime.Today, record.VALIDITY_DATE);
        }

        /// <summary>
        /// Sets LAST_DATE to the day of date, with the time part dropped. NEXT_DATE is next if
        /// given; otherwise it is that day plus the row's INSPECTION_CYCLE months, and a null cycle
        /// counts as 0, so NEXT_DATE equals LAST_DATE. Example: cycle 12 puts NEXT_DATE one year
        /// after LAST_DATE. Returns rows updated, 0 for an unknown id.
        /// </summary>
        private int MoveDate(string table, string key, string id, DateTime date, DateTime? next)
        {
            string sql = "update " + table + " set LAST_DATE=@date, NEXT_DATE=ifnull(@next, date_add(@date, interval ifnull(INSPECTION_CYCLE,0) month)) where " + key + "=@id";
            return DbHelper.Execute(sql, new { date = date.Date, next, id });
        }
        #endregion

        #region 台账
        /// <summary>
        /// 按设备编号取设备；未知时为 null
        /// </summary>
        public EAM_DEVICE_INFO GetDeviceIdByNo(string deviceNo)
        {
            // Looks up by DEVICE_NO, not by P_ID.
            return DbHelper.First<EAM_DEVICE_INFO>(DbHelper.Query("select * from EAM_DEVICE_INFO where DEVICE_NO=@deviceNo", new { deviceNo }));
        }

        /// <summary>
        /// 按设备编号取计量设备台账；没有时为 null
        /// </summary>
        public EAM_DEVICE_MEASURE GetDeviceMeasureById(string deviceNo)
        {
            return DbHelper.First<EAM_DEVICE_MEASURE>(DbHelper.Query("select * from EAM_DEVICE_MEASURE where DEVICE_NO=@deviceNo", new { deviceNo }));
        }

        /// <summary>
        /// 按设备编号取特种设备台账；没有时为 null
        /// </summary>
        public EAM_DEVICE_SPECIAL GetDeviceSpecialById(string deviceNo)
        {
            return DbHelper.First<EAM_DEVICE_SPECIAL>(DbHelper.Query("select * from EAM_DEVICE_SPECIAL where DEVICE_NO=@deviceNo", new { deviceNo }));
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceMeasure(EAM_DEVICE_MEASURE model)
        {
            return Run(() => DbHelper.Insert("EAM_DEVICE_MEASURE", model));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceMeasure(EAM_DEVICE_MEASURE model)
        {
            return Run(() => DbHelper.Update("EAM_DEVICE_MEASURE", model, "P_ID"));
        }

        public int DeleteDeviceMeasure(List<string> pIds)
        {
            return Delete("EAM_DEVICE_MEASURE", pIds);
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceSpecial(EAM_DEVICE_SPECIAL model)
        {
            return Run(() => DbHelper.Insert("EAM_DEVICE_SPECIAL", model));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceSpecial(EAM_DEVICE_SPECIAL model)
        {
            return Run(() => DbHelper.Update("EAM_DEVICE_SPECIAL", model, "P_ID"));
        }

        public int DeleteDeviceSpecial(List<string> pIds)
        {
            return Delete("EAM_DEVICE_SPECIAL", pIds);
        }

        /// <summary>
        /// 设备的检验周期（记在设备台账上，特种设备与计量设备共用）
        /// </summary>
        public int UpdateDeviceSpecialInspectionCycleByDeviceNo(string deviceNo, int cycle)
        {
            // Writes to EAM_DEVICE_INFO, not to either inspection register table.
            return DbHelper.Execute("update EAM_DEVICE_INFO set INSPECTION_CYCLE=@cycle where DEVICE_NO=@deviceNo", new { cycle, deviceNo });
        }
        #endregion

        /// <summary>
        /// Shared by both register deletes, which pass fixed table names. Returns the total rows
        /// removed.
        /// </summary>
        private static int Delete(string table, List<string> pIds)
        {
            int count = 0;
            foreach (string pId in pIds)
            {
                count += DbHelper.Execute("delete from " + table + " where P_ID=@pId", new { pId });
            }
            return count;
        }

        /// <summary>
        /// Every exception becomes -1; any other value from action passes through unchanged.
        /// </summary>
        private static int Run(Func<int> action)
        {
            try
            {
                return action();
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
