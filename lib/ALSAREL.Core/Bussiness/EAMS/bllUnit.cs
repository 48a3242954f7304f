/*
 * Manages maintenance units in EAM_UNIT, the devices linked to each unit in EAM_UNIT_DEVICE, and
 * the unit records in EAM_UNIT_RECORD. Units are filtered by owning department, and device links
 * are listed by joining to EAM_DEVICE_INFO with a fixed column list. Records are plain insert,
 * update and delete by P_ID. Deleting a unit also removes its device links, but the delete is
 * refused while records still reference the unit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 特护机组业务类：机组（EAM_UNIT，SUBSIDIARY_UNIT 为所属部门ID）、机组设备（EAM_UNIT_DEVICE）、特护记录（EAM_UNIT_RECORD）
    /// </summary>
    public class bllUnit
    {
        /// <summary>
        /// Holds 37 device columns at positions 0 to 36. getDeviceInfobyUnitId appends UNIT_ID at
        /// 37 and the link P_ID at 38, so adding or removing a column here shifts those documented
        /// positions.
        /// </summary>
        private const string DeviceColumns = "d.P_ID, d.DEVICE_NO, d.DEVICE_NAME, d.DEVICE_DSCR, d.MAJOR_ID, d.MAJOR_NAME, d.SORT_ID, d.SORT_NAME, d.STATUS_ID, d.STATUS_NAME, "
            + "d.RUNNING_STATUS, d.RUNNINGSTATUS_NAME, d.EQ_ID, d.EQ_NAME, d.DEPT_ID, d.DEPT_NAME, d.MANAGER, d.SPEC, d.MANUFACTURER, d.SUPPLIER, d.MANUFACTURING_NO, "
            + "d.PRODUCTION_DATE, d.INSTALLATION_DATE, d.ENABLE_DATE, d.ASSET_CODE, d.DEVICE_TAG, d.DEVICE_WEIGHT, d.PURCHASE_PRICE, d.INSPECTION_CYCLE, d.REMARK, "
            + "d.SEQ_NO, d.POSITION, d.DEVICE_CARE_TYPE, d.CREATE_USER, d.CREATE_DATE, d.MODIFY_USER, d.MODIFY_DATE";

        #region 机组
        /// <summary>
        /// 部门的机组（含所属单位名称）；部门为根节点 100000 时全部
        /// </summary>
        public DataTable getEAM_UNIT(string userId, string deptId)
        {
            // The root ID '100000' makes the first condition true for every row; any other ID
            // keeps only units with that SUBSIDIARY_UNIT. The left join keeps units whose
            // organization row is missing, with a null name.
            return DbHelper.Query("select u.*, o.ORGANIZATION_NAME SUBSIDIARY_UNIT_NAME from EAM_UNIT u left join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=u.SUBSIDIARY_UNIT "
                + "where @deptId='100000' or u.SUBSIDIARY_UNIT=@deptId order by u.UNIT_ID", new { deptId });
        }

        public List<EAM_UNIT> getEAM_UNITByID(string unitId)
        {
            return DbHelper.ToList<EAM_UNIT>(DbHelper.Query("select * from EAM_UNIT where UNIT_ID=@unitId", new { unitId }));
        }

        public List<EAM_UNIT> getAllEAM_UNIT()
        {
            return DbHelper.ToList<EAM_UNIT>(DbHelper.Query("select * from EAM_UNIT order by UNIT_ID"));
        }

        /// <returns>大于 0 成功；编码重复时 -1</returns>
        public int addEAM_UNIT(EAM_UNIT unit)
        {
            try
            {
                // Any exception from the insert, not only a duplicate code, is turned into -1.
                return DbHelper.Insert("EAM_UNIT", unit);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int updateEAM_UNIT(EAM_UNIT unit)
        {
            // Rows are matched on UNIT_ID.
            return DbHelper.Update("EAM_UNIT", unit, "UNIT_ID");
        }

        /// <summary>
        /// 删除机组及其设备；有特护记录的机组删除时抛出异常
        /// </summary>
        public int delEAM_UNITByID(List<string> unitIds)
        {
            int count = 0;
            foreach (string unitId in unitIds)
            {
                // Each unit is checked just before its own deletion. When a later unit in the list
                // has records, the units before it are already deleted by the time the exception
                // is thrown.
                if (DbHelper.Scalar("select 1 from EAM_UNIT_RECORD where UNIT_ID=@unitId", new { unitId }) != null)
                {
                    throw new InvalidOperationException("机组 " + unitId + " 有特护记录");
                }
                // Device links go first so none is left for a removed unit; the count covers only
                // EAM_UNIT rows.
                DbHelper.Execute("delete from EAM_UNIT_DEVICE where UNIT_ID=@unitId", new { unitId });
                count += DbHelper.Execute("delete from EAM_UNIT where UNIT_ID=@unitId", new { unitId });
            }
            return count;
        }
        #endregion

        #region 机组设备
        /// <summary>
        /// 机组的设备：第 0 列为设备 P_ID，第 37 列为机组编码，第 38 列为机组设备的 P_ID
        /// </summary>
        public DataTable getDeviceInfobyUnitId(string unitId)
        {
            // u.P_ID is aliased because d.P_ID already takes the P_ID name in the result.
            return DbHelper.Query("select " + DeviceColumns + ", u.UNIT_ID, u.P_ID UNIT_DEVICE_ID from EAM_UNIT_DEVICE u join EAM_DEVICE_INFO d on d.P_ID=u.DEVICE_ID "
                + "where u.UNIT_ID=@unitId order by d.DEVICE_NO", new { unitId });
        }

        public int addEAM_UNIT_DEVICE(List<EAM_UNIT_DEVICE> list)
        {
            int count = 0;
            foreach (EAM_UNIT_DEVICE link in list)
            {
                // No duplicate check is made; the result is the sum of the Insert results.
                count += DbHelper.Insert("EAM_UNIT_DEVICE", link);
            }
            return count;
        }

        public int delEAM_UNIT_DEVICEByID(List<string> linkIds)
        {
            int count = 0;
            foreach (string linkId in linkIds)
            {
                // The IDs here are link P_IDs (UNIT_DEVICE_ID), not device IDs.
                count += DbHelper.Execute("delete from EAM_UNIT_DEVICE where P_ID=@linkId", new { linkId });
            }
            return count;
        }
        #endregion

        #region 特护记录
        /// <summary>
        /// 全部特护记录（含机组名称）
        /// </summary>
        public DataTable getAllEAM_UNIT_RECORD()
        {
            // The left join keeps records whose unit no longer exists, with a null UNIT_NAME.
            return DbHelper.Query("select r.*, u.UNIT_NAME from EAM_UNIT_RECORD r left join EAM_UNIT u on u.UNIT_ID=r.UNIT_ID order by r.CREATE_DATE desc");
        }

        public EAM_UNIT_RECORD getEAM_UNIT_RECORDBYID(string pid)
        {
            return DbHelper.First<EAM_UNIT_RECORD>(DbHelper.Query("select * from EAM_UNIT_RECORD where P_ID=@pid", new { pid }));
        }

        public int addEAM_UNIT_RECORD(EAM_UNIT_RECORD record)
        {
            return DbHelper.Insert("EAM_UNIT_RECORD", record);
        }

        public int updateEAM_UNIT_RECORD(EAM_UNIT_RECORD record)
        {
            // Rows are matched on P_ID.
            return DbHelper.Update("EAM_UNIT_RECORD", record, "P_ID");
        }

        public int delEAM_UNIT_RECORDByID(List<string> pids)
        {
            int count = 0;
            foreach (string pid in pids)
            {
                count += DbHelper.Execute("delete from EAM_UNIT_RECORD where P_ID=@pid", new { pid });
            }
            return count;
        }
        #endregion
    }
}
