/*
 * Reads and saves device maintenance data through DbHelper with hand-built SQL: per-device cycles,
 * maintenance plans, and the devices placed in each plan. The shared PlanDates fragment works out
 * each device's next planned window from its cycle row. Both the cycle list and the plan-detail
 * picker select that fragment, so the dates shown are computed at query time.
 * SaveMaintenancePlanDetail stores the picked rows, and GetMaintenanceRecord later reads the dates
 * back from those stored detail rows. Save methods turn any exception into -1, while query methods
 * let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备保养业务类：保养周期（EAM_MAINTENANCE_CYCLE，每台设备一行）、保养计划（EAM_MAINTENANCE_PLAN）及其设备（EAM_MAINTENANCE_DETAIL）。
    /// 计划保养开始日期为上次保养结束日期加保养周期（天），结束日期再加每次保养天数。
    /// </summary>
    public class bllMaintenance
    {
        /// <summary>
        /// The dates are computed in SQL: for LAST_END D, MAINTENANCE_CYCLE 30 and MAINTENANCE_DAYS
        /// 2, PLAN_START is D+30 and PLAN_END is D+32. A null MAINTENANCE_DAYS counts as 0, so the
        /// window starts and ends on the same day. A device with no cycle row (left join) gets null
        /// dates. Every query that uses this fragment must alias the cycle table as c.
        /// </summary>
        private const string PlanDates = "c.LAST_START, c.LAST_END, date_add(c.LAST_END, interval c.MAINTENANCE_CYCLE day) PLAN_START, "
            + "date_add(c.LAST_END, interval c.MAINTENANCE_CYCLE + ifnull(c.MAINTENANCE_DAYS,0) day) PLAN_END";

        private static string All(string id)
        {
            return "(@" + id + "='' or @" + id + "='100000'";
        }

        /// <summary>
        /// 设备及其保养周期（P_ID 为设备ID）；分类、部门为空或根节点时不筛选
        /// </summary>
        public DataTable GetMaintenanceCycle(string classId, string deptId, string userId)
        {
            string sql = "select d.P_ID, d.DEVICE_NO, d.DEVICE_NAME, d.DEPT_NAME, c.MAINTENANCE_CYCLE, c.MAINTENANCE_DAYS, c.REMARK, " + PlanDates
                + " from EAM_DEVICE_INFO d left join EAM_MAINTENANCE_CYCLE c on c.P_ID=d.P_ID where " + All("classId") + " or d.SORT_ID=@classId) and "
                + All("deptId") + " or d.DEPT_ID=@deptId) order by d.DEVICE_NO";
            // Null filters become empty strings so that the All test matches and every device is
            // returned.
            return DbHelper.Query(sql, new { classId = classId ?? "", deptId = deptId ?? "" });
        }

        /// <summary>
        /// 保存一台设备的保养周期
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveMaintanenceCycle(EAM_MAINTENANCE_CYCLE cycle)
        {
            try
            {
                // Upsert keyed on P_ID, the device id: Scalar returns null when no cycle row
                // exists yet, so the first save inserts and later saves update the same row.
                if (DbHelper.Scalar("select 1 from EAM_MAINTENANCE_CYCLE where P_ID=@P_ID", new { cycle.P_ID }) == null)
                {
                    return DbHelper.Insert("EAM_MAINTENANCE_CYCLE", cycle);
                }
                return DbHelper.Update("EAM_MAINTENANCE_CYCLE", cycle, "P_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 部门的保养计划；部门为空或根节点时全部
        /// </summary>
        public List<EAM_MAINTENANCE_PLAN> GetMaintenancePlan(string deptId, string userId)
        {
            return DbHelper.ToList<EAM_MAINTENANCE_PLAN>(DbHelper.Query("select * from EAM_MAINTENANCE_PLAN where " + All("deptId") + " or DEPT_ID=@deptId) order by CREATE_DATE desc", new { deptId = deptId ?? "" }));
        }

        /// <summary>
        /// 保存保养计划：无 P_ID 时新增
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveMaintenancePlan(EAM_MAINTENANCE_PLAN plan, string userId)
        {
            try
            {
                if (string.IsNullOrEmpty(plan.P_ID))
                {
                    // A new plan gets a fresh GUID and a creation stamp; on update these values
                    // come from the caller's object as given.
                    plan.P_ID = Guid.NewGuid().ToString();
                    plan.CREATE_DATE = DateTime.Now;
                    plan.CREATE_USER = userId;
                    return DbHelper.Insert("EAM_MAINTENANCE_PLAN", plan);
                }
                return DbHelper.Update("EAM_MAINTENANCE_PLAN", plan, "P_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 计划中的设备
        /// </summary>
        public List<EAM_MAINTENANCE_DETAIL> GetMaintenancePlanDetails(string planId)
        {
            return DbHelper.ToList<EAM_MAINTENANCE_DETAIL>(DbHelper.Query("select * from EAM_MAINTENANCE_DETAIL where PLAN_ID=@planId order by DEVICE_NO", new { planId }));
        }

        /// <summary>
        /// 计划部门的全部设备及其保养日期，FLAG 为 "1" 的已在计划中
        /// </summary>
        public DataTable GetMaintenancePlanDetail(string planId)
        {
            // The plan id is echoed as PLAN_ID so each returned row can be saved back as a detail.
            // The plan's DEPT_ID is looked up twice: devices of that department are listed, or
            // every device when the plan's department is empty or 100000. An unknown plan id
            // yields null and therefore no rows.
            string sql = "select @planId PLAN_ID, d.P_ID DEVICE_ID, d.DEVICE_NO, d.DEVICE_NAME, " + PlanDates + ", "
                + "case when exists (select 1 from EAM_MAINTENANCE_DETAIL x where x.PLAN_ID=@planId and x.DEVICE_ID=d.P_ID) then '1' else '0' end FLAG "
                + "from EAM_DEVICE_INFO d left join EAM_MAINTENANCE_CYCLE c on c.P_ID=d.P_ID "
                + "where d.DEPT_ID=(select DEPT_ID from EAM_MAINTENANCE_PLAN where P_ID=@planId) or (select DEPT_ID from EAM_MAINTENANCE_PLAN where P_ID=@planId) in ('', '100000') order by d.DEVICE_NO";
            return DbHelper.Query(sql, new { planId });
        }

        /// <summary>
        /// 以所给设备替换计划中的设备
        /// </summary>
        /// <returns>保存的条数；-1 失败</returns>
        public int SaveMaintenancePlanDetail(List<EAM_MAINTENANCE_DETAIL> list, string userId)
        {
            try
            {
                // Clears each plan named in the list once (the HashSet removes repeats) before
                // inserting, so the list replaces rather than adds to those plans. An empty list
                // touches nothing and returns 0, so it cannot clear a plan.
                foreach (string planId in new HashSet<string>(list.ConvertAll(d => d.PLAN_ID)))
                {
                    DbHelper.Execute("delete from EAM_MAINTENANCE_DETAIL where PLAN_ID=@planId", new { planId });
                }
                foreach (EAM_MAINTENANCE_DETAIL detail in list)
                {
                    // Every detail gets a new GUID, so ids from earlier saves are never reused.
                    detail.P_ID = Guid.NewGuid().ToString();
                    detail.CREATE_DATE = DateTime.Now;
                    detail.CREATE_USER = userId;
                    DbHelper.Insert("EAM_MAINTENANCE_DETAIL", detail);
                }
                return list.Count;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 部门保养计划中的设备及其计划、上次保养日期
        /// </summary>
        public DataTable GetMaintenanceRecord(string deptId, string userId)
        {
            // Dates come from the stored detail rows and are not recomputed from the current
            // cycle. The inner join drops details whose plan row no longer exists.
            string sql = "select x.P_ID, p.PLAN_NAME, p.DEPT_NAME, x.DEVICE_NO, x.DEVICE_NAME, x.PLAN_START, x.PLAN_END, x.LAST_START, x.LAST_END "
                + "from EAM_MAINTENANCE_DETAIL x join EAM_MAINTENANCE_PLAN p on p.P_ID=x.PLAN_ID where " + All("deptId") + " or p.DEPT_ID=@deptId) order by x.PLAN_START, x.DEVICE_NO";
            return DbHelper.Query(sql, new { deptId = deptId ?? "" });
        }
    }
}
