/*
 * Saves and lists repair records, their cost lines, and repair orders raised from fault records,
 * all through DbHelper. A record's REPAIR_ID links it to its costs, which GetDeviceRepair totals
 * in SQL and DeleteDeviceRepair removes first. Inserts and saves return -1 on any exception, while
 * deletes and queries do not catch.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备维修业务类：维修记录（EAM_REPAIR_RECORD，DEVICE_ID 为设备编号）与维修费用（EAM_REPAIR_COST），故障记录申请的维修单（EAM_REPAIR_ORDER）
    /// </summary>
    public class bllRepair
    {
        /// <summary>
        /// 保存维修记录：无 REPAIR_ID 时新增
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveDeviceRepair(EAM_REPAIR_RECORD record)
        {
            try
            {
                if (string.IsNullOrEmpty(record.REPAIR_ID))
                {
                    // New records get a GUID key; a record that already has a REPAIR_ID is always
                    // treated as an update.
                    record.REPAIR_ID = Guid.NewGuid().ToString();
                    return DbHelper.Insert("EAM_REPAIR_RECORD", record);
                }
                return DbHelper.Update("EAM_REPAIR_RECORD", record, "REPAIR_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 维修记录及费用合计；设备分类、部门为空或根节点时不筛选
        /// </summary>
        public DataTable GetDeviceRepair(string sortId, string orgId)
        {
            // COST_TOTAL is 0 when no cost rows exist. Devices are joined by DEVICE_NO with an
            // outer join. A record with no matching device appears when both filters are empty or
            // root, but fails any real filter because its SORT_ID and DEPT_ID are null.
            string sql = "select r.*, (select ifnull(sum(COST_NUM),0) from EAM_REPAIR_COST c where c.REPAIR_ID=r.REPAIR_ID) COST_TOTAL "
                + "from EAM_REPAIR_RECORD r left join EAM_DEVICE_INFO d on d.DEVICE_NO=r.DEVICE_ID "
                + "where (@sortId='' or @sortId='100000' or d.SORT_ID=@sortId) and (@orgId='' or @orgId='100000' or d.DEPT_ID=@orgId) order by r.CREATE_DATE desc";
            return DbHelper.Query(sql, new { sortId = sortId ?? "", orgId = orgId ?? "" });
        }

        public DataTable GetRepairCostById(string repairId)
        {
            return DbHelper.Query("select * from EAM_REPAIR_COST where REPAIR_ID=@repairId order by CREATE_DATE", new { repairId });
        }

        /// <returns>-1 失败</returns>
        public int InsertRepairCost(EAM_REPAIR_COST cost)
        {
            try
            {
                return DbHelper.Insert("EAM_REPAIR_COST", cost);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int DeleteRepairCost(string costId)
        {
            return DbHelper.Execute("delete from EAM_REPAIR_COST where COST_ID=@costId", new { costId });
        }

        /// <summary>
        /// 删除维修记录及其费用
        /// </summary>
        public int DeleteDeviceRepair(string repairId)
        {
            // Costs are deleted first so none are left without a record; only the record delete
            // count is returned.
            DbHelper.Execute("delete from EAM_REPAIR_COST where REPAIR_ID=@repairId", new { repairId });
            return DbHelper.Execute("delete from EAM_REPAIR_RECORD where REPAIR_ID=@repairId", new { repairId });
        }

        /// <summary>
        /// 新建维修单
        /// </summary>
        /// <returns>-1 失败</returns>
        public int InsertDeviceRepairOrder(EAM_REPAIR_ORDER order)
        {
            try
            {
                return DbHelper.Insert("EAM_REPAIR_ORDER", order);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
