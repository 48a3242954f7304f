/*
 * Device repair and maintenance operations. Categories and the ledger are delegated to the EAMS
 * device and classification classes, while repair types, repair applications and records, care
 * types, plans, tasks and records use direct SQL. Inserts and updates go through private wrappers
 * that turn any exception into -1, while deletes run plain statements and let exceptions pass.
 * Maintenance runs in a cycle: AddDeviceCareTask turns plans into tasks, and a finished task gets
 * a record, has its dates cleared and is then rescheduled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.FendeVelEAMS
{
    /// <summary>
    /// 设备维修与保养业务类：设备分类（平铺）与台账（与 EAMS.bllDevice 共用 EAM_DEVICE_SORT、EAM_DEVICE_INFO），
    /// 维修类型、维修申请与记录，保养类型、计划、任务与记录
    /// </summary>
    public class bllDevice
    {
        /// <summary>
        /// Shared ledger and parameter logic; each bllDevice instance creates its own pair of
        /// helpers.
        /// </summary>
        private readonly EAMS.bllDevice device = new EAMS.bllDevice();
        private readonly EAMS.bllDeviceClassification classification = new EAMS.bllDeviceClassification();

        /// <summary>
        /// Returns DbHelper's count on success and -1 for any exception, so callers cannot tell
        /// failure reasons apart.
        /// </summary>
        private static int Insert(string table, object entity)
        {
            try
            {
                return DbHelper.Insert(table, entity);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private static int Update(string table, object entity, string key)
        {
            try
            {
                return DbHelper.Update(table, entity, key);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// The table and key are spliced into the SQL text, so callers pass fixed names; only the
        /// value is bound as a parameter. Returns rows deleted, 0 when nothing matches.
        /// </summary>
        private static int Delete(string table, string key, string value)
        {
            return DbHelper.Execute("delete from " + table + " where " + key + "=@value", new { value });
        }

        #region 设备分类

        public DataTable GetDeviceSort()
        {
            return DbHelper.Query("select * from EAM_DEVICE_SORT");
        }

        /// <summary>
        /// 新增分类；未给上级时挂在根分类（100000）下
        /// </summary>
        /// <returns>-1 失败</returns>
        public int AddDeviceSort(EAM_DEVICE_SORT sort)
        {
            // An empty or null parent both fall back to the root ID.
            sort.PARENT_ID = string.IsNullOrEmpty(sort.PARENT_ID) ? "100000" : sort.PARENT_ID;
            // The classification helper returns bool, mapped to 1 or -1 to match the other int
            // results of this class.
            return classification.InsertClassification(sort, sort.CREATE_USER) ? 1 : -1;
        }

        public EAM_DEVICE_SORT GetDeviceSortSORTID(string sortId)
        {
            return DbHelper.First<EAM_DEVICE_SORT>(DbHelper.Query("select * from EAM_DEVICE_SORT where SORT_ID=@sortId", new { sortId }));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceSort(EAM_DEVICE_SORT sort)
        {
            return classification.UpdateClassification(sort, sort.MODIFY_USER) ? 1 : -1;
        }

        /// <summary>
        /// 除根分类外的全部分类（平铺）
        /// </summary>
        public List<EAM_DEVICE_SORT> GetDeviceClassification()
        {
            // Rows whose parent is 'SYSTEM' are excluded from the list.
            return DbHelper.ToList<EAM_DEVICE_SORT>(DbHelper.Query("select * from EAM_DEVICE_SORT where PARENT_ID<>'SYSTEM' order by SORT_ID"));
        }

        /// <summary>
        /// 删除分类；有子分类、设备或参数时不删除
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteDeviceClassifications(string sortId)
        {
            return classification.DeleteDeviceClassification(sortId);
        }

        public List<EAM_DEVICE_SORT> GetDeviceSortList()
        {
            return GetDeviceClassification();
        }

        #endregion

        #region 设备台账

        public List<EAM_DEVICE_INFO> GetDeviceLedger(string sortId, string deptId)
        {
            return device.GetDeviceLedger(sortId, deptId);
        }

        /// <summary>
        /// 删除设备编码为 deviceNo 的设备及其参数值
        /// </summary>
        public int DeleteDevices(string deviceNo)
        {
            int n = 0;
            // Every ledger row with this device number is removed, so duplicate numbers are all
            // deleted. Math.Max turns a negative failure code into 0, so n counts successes only:
            // three rows returning 1, -1 and 1 give 2.
            foreach (DataRow row in device.GetDeviceByNo(deviceNo).Rows)
            {
                n += Math.Max(device.DeleteDevice(row["P_ID"].ToString()), 0);
            }
            return n;
        }

        /// <summary>
        /// 已有设备的序号（seq_no）与编码（新增时查重）
        /// </summary>
        public DataTable GetAddForm()
        {
            // The result column is named with the lowercase alias seq_no, so readers must use that
            // spelling.
            return DbHelper.Query("select SEQ_NO as seq_no, DEVICE_NO from EAM_DEVICE_INFO");
        }

        public int AddDeviceInfo(EAM_DEVICE_INFO info)
        {
            return device.AddDeviceInfo(info);
        }

        public EAM_DEVICE_INFO GetDeviceInfoByPID(string pid)
        {
            return device.GetDeviceInfoByPID(pid);
        }

        public int UpdateDeviceInfo(EAM_DEVICE_INFO info)
        {
            return device.UpdateDeviceInfo(info);
        }

        public bool SaveDeviceParaValue(List<EAM_DEVICE_PARA_VALUE> list, int flag)
        {
            return device.SaveDeviceParaValue(list, flag);
        }

        #endregion

        #region 维修类型

        public List<EAMS_DEVICE_REPAIR_TYE> GetDeviceRepairType()
        {
            return DbHelper.ToList<EAMS_DEVICE_REPAIR_TYE>(DbHelper.Query("select * from EAMS_DEVICE_REPAIR_TYE order by REPAIR_ID"));
        }

        public List<EAMS_DEVICE_REPAIR_TYE> GetDeviceRepairTypeList()
        {
            return GetDeviceRepairType();
        }

        public int DeleteDeviceRepairTypes(string repairId)
        {
            return Delete("EAMS_DEVICE_REPAIR_TYE", "REPAIR_ID", repairId);
        }

        public EAMS_DEVICE_REPAIR_TYE GetDeviceRepairTpeRepairID(string repairId)
        {
            return DbHelper.First<EAMS_DEVICE_REPAIR_TYE>(DbHelper.Query("select * from EAMS_DEVICE_REPAIR_TYE where REPAIR_ID=@repairId", new { repairId }));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceRepairType(EAMS_DEVICE_REPAIR_TYE type)
        {
            return Update("EAMS_DEVICE_REPAIR_TYE", type, "REPAIR_ID");
        }

        public DataTable GetDeiceRepairAddForm()
        {
            // Only IDs are returned, enough for a duplicate check before AddDeviceRepairType.
            return DbHelper.Query("select REPAIR_ID from EAMS_DEVICE_REPAIR_TYE");
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceRepairType(EAMS_DEVICE_REPAIR_TYE type)
        {
            return Insert("EAMS_DEVICE_REPAIR_TYE", type);
        }

        public DataTable GetDeviceAddForm()
        {
            return DbHelper.Query("select * from EAM_DEVICE_INFO");
        }

        #endregion

        #region 维修申请与记录

        /// <summary>
        /// 可申请维修的设备
        /// </summary>
        public List<EAM_DEVICE_INFO> GetDeviceRepairApplyList()
        {
            // Calls the ledger with no filters, so every device is offered.
            return device.GetDeviceLedger();
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceRepairApply(EAMS_DEVICE_REPAIR_APPLY apply)
        {
            return Insert("EAMS_DEVICE_REPAIR_APPLY", apply);
        }

        public EAMS_DEVICE_REPAIR_APPLY GetDeviceRepairApplyGuidID(string guid)
        {
            // Reuses the fixed-column query below, so the entity is filled from those eleven
            // columns only.
            return DbHelper.First<EAMS_DEVICE_REPAIR_APPLY>(GetDeviceRepairApply(guid));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceRepairApply(EAMS_DEVICE_REPAIR_APPLY apply)
        {
            return Update("EAMS_DEVICE_REPAIR_APPLY", apply, "GUID_ID");
        }

        /// <summary>
        /// 未完成的维修申请
        /// </summary>
        public List<EAMS_DEVICE_REPAIR_APPLY> GetDeviceRepairApply()
        {
            // Returns every application row, newest first, without filtering by status.
            return DbHelper.ToList<EAMS_DEVICE_REPAIR_APPLY>(DbHelper.Query("select * from EAMS_DEVICE_REPAIR_APPLY order by CREATE_DATE desc"));
        }

        /// <summary>
        /// 一条维修申请，列依次为 GUID_ID、DEVICE_NO、DEVICE_NAME、REPAIR_TYPE、REPAIR_LEVEL、REMARK、CREATE_USER、CREATE_DATE、MODIFY_USER、MODIFY_DATE、ENABLE
        /// </summary>
        public DataTable GetDeviceRepairApply(string guid)
        {
            return DbHelper.Query("select GUID_ID, DEVICE_NO, DEVICE_NAME, REPAIR_TYPE, REPAIR_LEVEL, REMARK, CREATE_USER, CREATE_DATE, MODIFY_USER, MODIFY_DATE, ENABLE "
                + "from EAMS_DEVICE_REPAIR_APPLY where GUID_ID=@guid", new { guid });
        }

        public int DeleteDeviceRepairApplys(string guid)
        {
            return Delete("EAMS_DEVICE_REPAIR_APPLY", "GUID_ID", guid);
        }

        /// <summary>
        /// 维修完成：写入维修记录
        /// </summary>
        /// <returns>-1 失败</returns>
        public int CompleteDeviceRepairPerson(EAMS_DEVICE_REPAIR_RECORD record)
        {
            // Only a record row is inserted; the application itself stays in place and is deleted
            // or updated separately.
            return Insert("EAMS_DEVICE_REPAIR_RECORD", record);
        }

        public List<EAMS_DEVICE_REPAIR_RECORD> GetDeviceRepairRecord()
        {
            return DbHelper.ToList<EAMS_DEVICE_REPAIR_RECORD>(DbHelper.Query("select * from EAMS_DEVICE_REPAIR_RECORD order by MODIFY_DATE desc"));
        }

        #endregion

        #region 保养类型

        public List<EAMS_DEVICE_CARE_TYPE> GetDeviceCareClassify()
        {
            return DbHelper.ToList<EAMS_DEVICE_CARE_TYPE>(GetDeviceCARE_TYPE());
        }

        public List<EAMS_DEVICE_CARE_TYPE> GetDeviceCareTypeList()
        {
            return GetDeviceCareClassify();
        }

        public DataTable GetDeviceCARE_TYPE()
        {
            return DbHelper.Query("select * from EAMS_DEVICE_CARE_TYPE order by CARE_ID");
        }

        public int DeleteDeviceCareClassifys(string careId)
        {
            return Delete("EAMS_DEVICE_CARE_TYPE", "CARE_ID", careId);
        }

        public DataTable GetCareClassifyAddForm()
        {
            return DbHelper.Query("select CARE_ID from EAMS_DEVICE_CARE_TYPE");
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceCareClassifyType(EAMS_DEVICE_CARE_TYPE type)
        {
            return Insert("EAMS_DEVICE_CARE_TYPE", type);
        }

        public EAMS_DEVICE_CARE_TYPE GetDeviceCareClassifyByCAREID(string careId)
        {
            return DbHelper.First<EAMS_DEVICE_CARE_TYPE>(DbHelper.Query("select * from EAMS_DEVICE_CARE_TYPE where CARE_ID=@careId", new { careId }));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceCareClassify(EAMS_DEVICE_CARE_TYPE type)
        {
            return Update("EAMS_DEVICE_CARE_TYPE", type, "CARE_ID");
        }

        #endregion

        #region 保养计划

        public List<EAMS_DEVICE_CARE_PLAN> GetDeviceCarePlan()
        {
            return DbHelper.ToList<EAMS_DEVICE_CARE_PLAN>(DbHelper.Query("select * from EAMS_DEVICE_CARE_PLAN order by DEVICE_NO, CARE_TYPE"));
        }

        public int DeleteDeviceCarePlans(string guid)
        {
            return Delete("EAMS_DEVICE_CARE_PLAN", "GUID_ID", guid);
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceCarePlan(EAMS_DEVICE_CARE_PLAN plan)
        {
            return Insert("EAMS_DEVICE_CARE_PLAN", plan);
        }

        public EAMS_DEVICE_CARE_PLAN GetDeviceCarePlanByCAREID(string guid)
        {
            return DbHelper.First<EAMS_DEVICE_CARE_PLAN>(DbHelper.Query("select * from EAMS_DEVICE_CARE_PLAN where GUID_ID=@guid", new { guid }));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceCarePlan(EAMS_DEVICE_CARE_PLAN plan)
        {
            return Update("EAMS_DEVICE_CARE_PLAN", plan, "GUID_ID");
        }

        #endregion

        #region 保养任务与记录

        /// <returns>-1 失败</returns>
        public int AddDeviceCareTask(EAMS_DEVICE_CARE_TASK task)
        {
            return Insert("EAMS_DEVICE_CARE_TASK", task);
        }

        /// <summary>
        /// 由保养计划生成任务：还没有同一设备、同一保养类型任务的计划各生成一条，周期为计划两次保养日期相差的天数
        /// </summary>
        /// <returns>生成的任务数</returns>
        public int AddDeviceCareTask()
        {
            // Each plan with both dates set yields one task unless a task for the same device and
            // care type already exists, so rerunning creates nothing new and the count returned is
            // rows inserted. DEVICE_TYPE is the SORT_NAME of the first ledger row with that
            // number, or null if there is none. The cycle is datediff in days, so dates 30 days
            // apart give 30. A task is kept even after its dates are cleared, so a plan never
            // spawns a second task for the same pair.
            return DbHelper.Execute("insert into EAMS_DEVICE_CARE_TASK (GUID_ID, DEVICE_NO, DEVICE_NAME, DEVICE_TYPE, DEVICE_CARE_TYPE, DEVICE_CARE_CYCLE, LAST_DATE, NEXT_DATE, ENABLE) "
                + "select uuid(), p.DEVICE_NO, p.DEVICE_NAME, (select d.SORT_NAME from EAM_DEVICE_INFO d where d.DEVICE_NO=p.DEVICE_NO limit 1), p.CARE_TYPE, "
                + "datediff(p.NEXT_DATE, p.LAST_DATE), p.LAST_DATE, p.NEXT_DATE, '1' from EAMS_DEVICE_CARE_PLAN p where p.LAST_DATE is not null and p.NEXT_DATE is not null "
                + "and not exists (select 1 from EAMS_DEVICE_CARE_TASK t where t.DEVICE_NO=p.DEVICE_NO and t.DEVICE_CARE_TYPE=p.CARE_TYPE)");
        }

        /// <summary>
        /// 保养任务，按下次保养日期
        /// </summary>
        public DataTable GetDeviceCareTasks()
        {
            // Only ENABLE '1' tasks are shown, which includes every generated one. MySQL sorts a
            // null NEXT_DATE first in ascending order, so tasks whose dates were cleared come to
            // the top.
            return DbHelper.Query("select * from EAMS_DEVICE_CARE_TASK where ENABLE='1' order by NEXT_DATE, DEVICE_NO");
        }

        public int DeleteDeviceCareTasks(string guid)
        {
            return Delete("EAMS_DEVICE_CARE_TASK", "GUID_ID", guid);
        }

        public DataTable GetDeviceTasks(string guid)
        {
            return DbHelper.Query("select * from EAMS_DEVICE_CARE_TASK where GUID_ID=@guid", new { guid });
        }

        /// <returns>-1 失败</returns>
        public int CompleteDeviceCareTask(EAMS_DEVICE_CARE_RECORD record)
        {
            // Only the record is written; task dates change only through DeleteDeviceTask and
            // UpdateDeviceCareTaskInfo.
            return Insert("EAMS_DEVICE_CARE_RECORD", record);
        }

        /// <summary>
        /// 完成后清空任务的保养日期（随后由 UpdateDeviceCareTaskInfo 排下一次）
        /// </summary>
        public int DeleteDeviceTask(string guid)
        {
            // The task row is kept rather than deleted, so AddDeviceCareTask will not regenerate
            // it from the plan.
            return DbHelper.Execute("update EAMS_DEVICE_CARE_TASK set LAST_DATE=null, NEXT_DATE=null where GUID_ID=@guid", new { guid });
        }

        public int UpdateDeviceCareTaskInfo(string guid, DateTime lastDate, DateTime nextDate)
        {
            // Sets both dates as given; DEVICE_CARE_CYCLE is not recalculated here.
            return DbHelper.Execute("update EAMS_DEVICE_CARE_TASK set LAST_DATE=@lastDate, NEXT_DATE=@nextDate where GUID_ID=@guid", new { guid, lastDate, nextDate });
        }

        public EAMS_DEVICE_CARE_TASK GetDeviceCARE_TASK(string guid)
        {
            // Takes the first row of GetDeviceTasks, with GUID_ID as the lookup key.
            return DbHelper.First<EAMS_DEVICE_CARE_TASK>(GetDeviceTasks(guid));
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceCareTask(EAMS_DEVICE_CARE_TASK task)
        {
            return Update("EAMS_DEVICE_CARE_TASK", task, "GUID_ID");
        }

        public DataTable GetDeviceCareRecord()
        {
            // Records come newest created first.
            return DbHelper.Query("select * from EAMS_DEVICE_CARE_RECORD order by CREATE_DATE desc");
        }

        #endregion
    }
}
