/*
 * Serves the overhaul-plan data: plan item types, plans of type 1/2/3, plan items, and relation
 * rows that pull items into a monthly plan. Department filters splice in the recursive DeptTree
 * subquery, so a department also covers its children. All decides when a filter is dropped.
 * Deletions remove child rows first (relations, then items, then plans). GetAllFault lists faults
 * not yet turned into plan items and UpdatOverhaulFlag marks them. Writes return DbHelper's
 * affected-row counts and catch no exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备检修计划业务类：计划项类型（EAM_PLAN_SORT）、年度/季度/月度计划（EAM_PLAN，PLAN_TYPE 1/2/3）、
    /// 计划项（EAM_PLAN_DETAIL）、月度计划与计划项的关系（EAM_PLAN_RELATION）
    /// </summary>
    public partial class bllPlan
    {
        internal const string DeptTree = "(with recursive o as (select ORGANIZATION_ID from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@DEPT_ID "
            + "union all select c.ORGANIZATION_ID from WELVALIA_ORGANIZATION c join o on c.PARENT_ID=o.ORGANIZATION_ID) select ORGANIZATION_ID from o)";

        /// <summary>
        /// Ends with a space so callers can append "where ..." directly. The left joins keep items
        /// whose type or department is missing, with null names.
        /// </summary>
        private const string DetailSelect = "select d.*, s.SORT_NAME, o.ORGANIZATION_NAME DEPT_NAME from EAM_PLAN_DETAIL d "
            + "left join EAM_PLAN_SORT s on s.SORT_ID=d.SORT_ID left join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=d.DEPT_ID ";

        private static bool All(string id)
        {
            // True means "no filter": null, empty, or the root 100000.
            return string.IsNullOrEmpty(id) || id == "100000";
        }

        #region 计划项类型

        public List<EAM_PLAN_SORT> GetPlanType()
        {
            return DbHelper.ToList<EAM_PLAN_SORT>(DbHelper.Query("select * from EAM_PLAN_SORT order by SEQ_NO, SORT_NAME"));
        }

        public List<EAM_PLAN_SORT> GetAllPlanType()
        {
            return GetPlanType();
        }

        public int AddPlanType(EAM_PLAN_SORT sort)
        {
            return DbHelper.Insert("EAM_PLAN_SORT", sort);
        }

        public int UpdatePlanType(EAM_PLAN_SORT sort)
        {
            return DbHelper.Update("EAM_PLAN_SORT", sort, "SORT_ID");
        }

        public int DeletePlanType(List<string> sortIds)
        {
            // Sums the affected rows, one delete per id; an empty list gives 0.
            return sortIds.Sum(id => DbHelper.Execute("delete from EAM_PLAN_SORT where SORT_ID=@ID", new { ID = id }));
        }

        #endregion

        #region 计划

        /// <summary>
        /// 某类计划；年份、部门为空（或树根 100000）时不筛选，部门含其下级
        /// </summary>
        public List<EAM_PLAN_CUSTOM> GetPlan(string planType, string year, string orgId)
        {
            string sql = "select p.*, o.ORGANIZATION_NAME DEPT_NAME from EAM_PLAN p left join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=p.DEPT_ID where p.PLAN_TYPE=@TYPE";
            if (!All(year))
            {
                sql += " and year(p.PLAN_DATE)=@YEAR";
            }
            if (!All(orgId))
            {
                sql += " and p.DEPT_ID in " + DeptTree;
            }
            // TYPE, YEAR and DEPT_ID are passed in every case, but only the clauses appended above
            // refer to YEAR and DEPT_ID.
            return DbHelper.ToList<EAM_PLAN_CUSTOM>(DbHelper.Query(sql + " order by p.PLAN_DATE desc, p.CREATE_DATE desc", new { TYPE = planType, YEAR = year, DEPT_ID = orgId }));
        }

        /// <summary>
        /// 有计划的年份
        /// </summary>
        public List<int> GetAllYear()
        {
            // Rows with a null PLAN_DATE are excluded in SQL, so every row has a year and
            // Convert.ToInt32 never sees DBNull.
            return DbHelper.Query("select distinct year(PLAN_DATE) Y from EAM_PLAN where PLAN_DATE is not null order by Y").Rows
                .Cast<System.Data.DataRow>().Select(r => Convert.ToInt32(r[0])).ToList();
        }

        public int AddPlan(EAM_PLAN plan)
        {
            return DbHelper.Insert("EAM_PLAN", plan);
        }

        public int UpdatePlan(EAM_PLAN plan)
        {
            return DbHelper.Update("EAM_PLAN", plan, "PLAN_ID");
        }

        /// <summary>
        /// 删除计划及其计划项、关系
        /// </summary>
        public int DeletePlan(List<string> planIds)
        {
            int n = 0;
            foreach (string id in planIds)
            {
                // Relations go first, both those where this plan is the monthly plan and those
                // pointing at this plan's own items; the items follow, so no relation is left
                // pointing at a deleted item. Only the plan deletes are counted in n.
                DbHelper.Execute("delete from EAM_PLAN_RELATION where PLAN_ID=@ID or PLAN_DETAIL_ID in (select P_ID from EAM_PLAN_DETAIL where PLAN_ID=@ID); "
                    + "delete from EAM_PLAN_DETAIL where PLAN_ID=@ID", new { ID = id });
                n += DbHelper.Execute("delete from EAM_PLAN where PLAN_ID=@ID", new { ID = id });
            }
            return n;
        }

        #endregion

        #region 计划项

        /// <summary>
        /// 计划的计划项：属于该计划的，及经关系转入该（月度）计划的
        /// </summary>
        public List<EAM_PLAN_DETAIL_CUSTOM> GetPlanDetail(string planId)
        {
            // A monthly plan's items are its own rows plus items owned by other plans that a
            // relation row links to this plan.
            return DbHelper.ToList<EAM_PLAN_DETAIL_CUSTOM>(DbHelper.Query(DetailSelect
                + "where d.PLAN_ID=@ID or d.P_ID in (select PLAN_DETAIL_ID from EAM_PLAN_RELATION where PLAN_ID=@ID) order by d.PLAN_DATE, d.CREATE_DATE", new { ID = planId }));
        }

        /// <summary>
        /// 期间内（含首尾两日）未处理的计划项；设备分类、部门为空（或树根 100000）时不筛选，均含其下级
        /// </summary>
        public List<EAM_PLAN_DETAIL_CUSTOM> GetPlanDetail(string sortId, string deptId, DateTime start, DateTime end)
        {
            // A null STATUS counts as 0, meaning unprocessed. END is midnight of the day after end
            // and is compared with <, so an item at any time on the end day is still included.
            string sql = DetailSelect + "where ifnull(d.STATUS, 0)=0 and d.PLAN_DATE>=@START and d.PLAN_DATE<@END";
            if (!All(sortId))
            {
                // A plan item's DEVICE_ID is matched against DEVICE_NO; the fragment from
                // bllDeviceClassification reads the SORT_ID parameter passed below.
                sql += " and d.DEVICE_ID in (select DEVICE_NO from EAM_DEVICE_INFO where " + bllDeviceClassification.Sort.Descendants("SORT_ID") + ")";
            }
            if (!All(deptId))
            {
                sql += " and d.DEPT_ID in " + DeptTree;
            }
            return DbHelper.ToList<EAM_PLAN_DETAIL_CUSTOM>(DbHelper.Query(sql + " order by d.PLAN_DATE, d.DEVICE_ID",
                new { START = start.Date, END = end.Date.AddDays(1), SORT_ID = sortId, DEPT_ID = deptId }));
        }

        public int AddPlanDetail(EAM_PLAN_DETAIL detail, string planId)
        {
            detail.PLAN_ID = planId;
            return DbHelper.Insert("EAM_PLAN_DETAIL", detail);
        }

        /// <summary>
        /// 成批加入计划项；返回加入的条数
        /// </summary>
        public int AddPlanDetail(List<EAM_PLAN_DETAIL> details, string planId)
        {
            // Each item is inserted with the same planId and the insert counts are summed; an
            // empty list gives 0.
            return details.Sum(d => AddPlanDetail(d, planId));
        }

        public int UpdatePlanDetail(EAM_PLAN_DETAIL detail)
        {
            return DbHelper.Update("EAM_PLAN_DETAIL", detail, "P_ID");
        }

        public int DeletePlanDetail(List<string> pIds)
        {
            int n = 0;
            foreach (string id in pIds)
            {
                // Relation rows pointing at the item are removed first; only item deletes are
                // counted.
                DbHelper.Execute("delete from EAM_PLAN_RELATION where PLAN_DETAIL_ID=@ID", new { ID = id });
                n += DbHelper.Execute("delete from EAM_PLAN_DETAIL where P_ID=@ID", new { ID = id });
            }
            return n;
        }

        /// <summary>
        /// 日期在某月内（首尾两日为不补零的 yyyy-M-d）的计划项
        /// </summary>
        public List<EAM_PLAN_DETAIL> GetPlanDetailByMonth(string firstDay, string lastDay)
        {
            // Both strings go through DateTime.Parse with the current culture, so an unparsable
            // value throws FormatException. The upper bound is the day after lastDay and is
            // exclusive.
            return DbHelper.ToList<EAM_PLAN_DETAIL>(DbHelper.Query("select * from EAM_PLAN_DETAIL where PLAN_DATE>=@START and PLAN_DATE<@END order by PLAN_DATE",
                new { START = DateTime.Parse(firstDay), END = DateTime.Parse(lastDay).AddDays(1) }));
        }

        public int AddPlanRelation(EAM_PLAN_RELATION relation)
        {
            return DbHelper.Insert("EAM_PLAN_RELATION", relation);
        }

        #endregion

        #region 故障转入、季度换算

        /// <summary>
        /// 故障记录是否已转入检修计划（1 已转入，0 未转入）
        /// </summary>
        public int UpdatOverhaulFlag(string faultId, decimal flag)
        {
            return DbHelper.Execute("update EAM_FAULT_RECORD set OVERHAUL_FLAG=@FLAG where P_ID=@ID", new { ID = faultId, FLAG = flag });
        }

        /// <summary>
        /// 尚未转入检修计划的故障（故障分类 FAULT 及其下级；隐患不在其中），PLAN_DATE 为故障发生日期
        /// </summary>
        public List<EAM_FAULT_RECORD_CUSTOM> GetAllFault()
        {
            // PLAN_DATE is START_DATE, falling back to CREATE_DATE, and a null OVERHAUL_FLAG
            // counts as not transferred. The recursive CTE collects sort FAULT and all its
            // descendants.
            return DbHelper.ToList<EAM_FAULT_RECORD_CUSTOM>(DbHelper.Query("select P_ID, coalesce(START_DATE, CREATE_DATE) PLAN_DATE, DEVICE_ID, DEVICE_NAME, FAULTY_DSCR from EAM_FAULT_RECORD "
                + "where ifnull(OVERHAUL_FLAG, 0)=0 and SORT_ID in (with recursive s as (select SORT_ID from EAM_FAULT_SORT where SORT_ID='FAULT' "
                + "union all select c.SORT_ID from EAM_FAULT_SORT c join s on c.PARENT_ID=s.SORT_ID) select SORT_ID from s) order by PLAN_DATE desc"));
        }

        /// <summary>
        /// 季度（1-4）的第一个月
        /// </summary>
        public int ConvertQuarterToMonth(int quarter)
        {
            // Quarter 3 gives (3-1)*3+1 = 7. There is no range check, so 0 gives -2.
            return (quarter - 1) * 3 + 1;
        }

        /// <summary>
        /// 月份（1-12）所在的季度
        /// </summary>
        public int ConvertMonthToQuarter(int month)
        {
            // Integer division truncates: month 5 gives 4/3+1 = 2 and month 12 gives 11/3+1 = 4.
            // C# truncates toward zero, so month 0 gives (-1)/3+1 = 1.
            return (month - 1) / 3 + 1;
        }

        #endregion
    }
}
