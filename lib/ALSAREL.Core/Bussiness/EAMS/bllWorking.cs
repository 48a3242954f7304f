/*
 * Keeps device start/stop records, status-change applications, installation test records, and
 * start/stop records for EQ entries, returning most lists as a one-table DataSet through Set.
 * Saving or deleting a start/stop record always recomputes the owner's current status from its
 * newest remaining record. UpdateRunningStatus writes EAM_DEVICE_INFO.RUNNING_STATUS and
 * UpdateEquipStatus writes EAM_EQUIP_INFO.STATUS, so those columns follow the records instead of
 * being edited directly. An application is a header row plus detail rows tied by APPLY_ID, and the
 * two are saved and deleted together. Save methods insert when no row has the given key and update
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备运行业务类：设备开停机（EAM_DEVICE_RUNNING_RECORD）、安装调试（EAM_DEVICE_INSTALL_TEST）、
    /// 装置及其开停（EAM_EQUIP_INFO、EAM_EQUIP_RUNNING_RECORD）
    /// </summary>
    public partial class bllWorking
    {
        /// <summary>
        /// Wraps a table as table 0 of a new DataSet.
        /// </summary>
        private static DataSet Set(DataTable dt)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        #region 设备开停机

        /// <summary>
        /// 设备（P_ID）的开停机记录：表 0 为 TYPE（0 停工）、REASON、START_DATE、END_DATE、REMARK 及计划、实际日期
        /// </summary>
        public DataSet InitEquipDetail(string devicePid)
        {
            // DEVICE_ID is matched both against the P_ID itself and against the device's
            // DEVICE_NO, so records stored under either key are listed. A record without
            // ACTUAL_DATE is placed by its START_DATE.
            return Set(DbHelper.Query("select r.TYPE, r.REASON, r.START_DATE, r.END_DATE, r.REMARK, r.P_ID, r.DEVICE_ID, r.DEVICE_NAME, r.PLAN_DATE, r.ACTUAL_DATE, r.CREATE_USER "
                + "from EAM_DEVICE_RUNNING_RECORD r where r.DEVICE_ID=@ID or r.DEVICE_ID=(select DEVICE_NO from EAM_DEVICE_INFO where P_ID=@ID) "
                + "order by coalesce(r.ACTUAL_DATE, r.START_DATE) desc, r.CREATE_DATE desc", new { ID = devicePid }));
        }

        /// <summary>
        /// 设备及其运行状态（DEPT_ID、EQ_ID、DEVICE_NO、DEVICE_NAME、RUNNING_STATUS）；分类、部门为空时不筛选
        /// </summary>
        public DataSet InitEquip(string classId, string deptId)
        {
            // Columns are untyped, and their order must match the positional values given to
            // Rows.Add below.
            DataTable dt = new DataTable();
            dt.Columns.Add("P_ID");
            foreach (string col in new[] { "DEPT_ID", "DEPT_NAME", "EQ_ID", "DEVICE_NO", "DEVICE_NAME", "RUNNING_STATUS" })
            {
                dt.Columns.Add(col);
            }
            // Class and department filtering is left to bllDevice.GetDeviceLedger.
            foreach (EAM_DEVICE_INFO d in new bllDevice().GetDeviceLedger(classId, deptId))
            {
                dt.Rows.Add(d.P_ID, d.DEPT_ID, d.DEPT_NAME, d.EQ_ID, d.DEVICE_NO, d.DEVICE_NAME, d.RUNNING_STATUS);
            }
            return Set(dt);
        }

        /// <summary>
        /// 保存开停机记录（新增或修改），并以设备最近一条记录更新设备运行状态
        /// </summary>
        public bool SaveDeviceRunning(EAM_DEVICE_RUNNING_RECORD record)
        {
            int n;
            // The record's P_ID decides between insert and update, so the caller supplies it in
            // both cases.
            if (DbHelper.Scalar("select P_ID from EAM_DEVICE_RUNNING_RECORD where P_ID=@P_ID", new { record.P_ID }) == null)
            {
                // Creation time is set only on insert; an update writes whatever CREATE_DATE the
                // record carries.
                record.CREATE_DATE = DateTime.Now;
                n = DbHelper.Insert("EAM_DEVICE_RUNNING_RECORD", record);
            }
            else
            {
                n = DbHelper.Update("EAM_DEVICE_RUNNING_RECORD", record, "P_ID");
            }
            // Runs after the write so that the newest record, possibly this one, sets the status.
            // It matches EAM_DEVICE_INFO by DEVICE_NO, so it reaches the device only when
            // DEVICE_ID holds the device number.
            UpdateRunningStatus(record.DEVICE_ID);
            return n > 0;
        }

        /// <summary>
        /// 删除开停机记录；devicePid 为设备 P_ID
        /// </summary>
        public bool DeleteDeviceRunning(string pId, string devicePid)
        {
            // The device key is read before deleting because the row is gone afterwards. When no
            // record has this P_ID, nothing is deleted and the status is left alone.
            object deviceNo = DbHelper.Scalar("select DEVICE_ID from EAM_DEVICE_RUNNING_RECORD where P_ID=@P_ID", new { P_ID = pId });
            int n = DbHelper.Execute("delete from EAM_DEVICE_RUNNING_RECORD where P_ID=@P_ID", new { P_ID = pId });
            if (deviceNo != null)
            {
                UpdateRunningStatus(deviceNo.ToString());
            }
            return n > 0;
        }

        private static void UpdateRunningStatus(string deviceNo)
        {
            // The newest record by ACTUAL_DATE, then CREATE_DATE, supplies its TYPE as text; for
            // example, a newest TYPE of 0 sets RUNNING_STATUS to '0'. When no record remains, the
            // subquery is empty and the status becomes NULL. In MySQL, a null ACTUAL_DATE sorts
            // after dated records in this descending order.
            DbHelper.Execute("update EAM_DEVICE_INFO set RUNNING_STATUS=(select cast(TYPE as char) from EAM_DEVICE_RUNNING_RECORD where DEVICE_ID=@NO "
                + "order by ACTUAL_DATE desc, CREATE_DATE desc limit 1) where DEVICE_NO=@NO", new { NO = deviceNo });
        }

        #endregion

        #region 状态变更申请

        /// <summary>
        /// 新增或修改申请及其明细（明细按 P_ID）
        /// </summary>
        public bool AddDeviceSelect(string applyId, EAM_DEVICE_STATUS_APPLY apply, List<EAM_DEVICE_STATUS_RECORD> records)
        {
            // The explicit applyId overrides whatever the header and each detail carry, keeping
            // them tied together.
            apply.APPLY_ID = applyId;
            if (DbHelper.Scalar("select APPLY_ID from EAM_DEVICE_STATUS_APPLY where APPLY_ID=@APPLY_ID", new { APPLY_ID = applyId }) == null)
            {
                apply.CREATE_DATE = DateTime.Now;
                // A new application without an operation date is dated today; an existing one
                // keeps whatever the caller passes.
                apply.OPERATE_DATE = apply.OPERATE_DATE ?? DateTime.Today;
                DbHelper.Insert("EAM_DEVICE_STATUS_APPLY", apply);
            }
            else
            {
                DbHelper.Update("EAM_DEVICE_STATUS_APPLY", apply, "APPLY_ID");
            }
            // Details are saved one by one. Details missing from the list are not removed;
            // DeleteApplyDevice does that.
            foreach (EAM_DEVICE_STATUS_RECORD record in records)
            {
                record.APPLY_ID = applyId;
                if (DbHelper.Scalar("select P_ID from EAM_DEVICE_STATUS_RECORD where P_ID=@P_ID", new { record.P_ID }) == null)
                {
                    DbHelper.Insert("EAM_DEVICE_STATUS_RECORD", record);
                }
                else
                {
                    DbHelper.Update("EAM_DEVICE_STATUS_RECORD", record, "P_ID");
                }
            }
            // Always true; errors arrive only as exceptions.
            return true;
        }

        /// <summary>
        /// 未提交的申请
        /// </summary>
        public DataSet InitgpnlStatusChangeApply()
        {
            // A null STATUS counts as not submitted, the same as 0.
            return Set(DbHelper.Query("select * from EAM_DEVICE_STATUS_APPLY where ifnull(STATUS, 0)=0 order by CREATE_DATE desc"));
        }

        /// <summary>
        /// 经办日期在期间内（含首尾两日）的已提交申请
        /// </summary>
        public DataSet InitgpnlStatusChangeApplySubmit(string startYmd, string endYmd)
        {
            // The end date is moved to midnight of the following day and compared with <, so
            // entries at any time on the end day are included. DateTime.Parse throws on text it
            // cannot read.
            return Set(DbHelper.Query("select * from EAM_DEVICE_STATUS_APPLY where STATUS=1 and OPERATE_DATE>=@START and OPERATE_DATE<@END order by OPERATE_DATE desc",
                new { START = DateTime.Parse(startYmd), END = DateTime.Parse(endYmd).AddDays(1) }));
        }

        public DataSet GetApplyData(string applyId)
        {
            return Set(DbHelper.Query("select * from EAM_DEVICE_STATUS_APPLY where APPLY_ID=@APPLY_ID", new { APPLY_ID = applyId }));
        }

        /// <summary>
        /// 删除申请及其明细
        /// </summary>
        public bool DeleteStatusChangeApply(List<EAM_DEVICE_STATUS_APPLY> applys)
        {
            int n = 0;
            foreach (EAM_DEVICE_STATUS_APPLY apply in applys)
            {
                // Details are deleted before the header; the result is true when at least one
                // header was deleted.
                DbHelper.Execute("delete from EAM_DEVICE_STATUS_RECORD where APPLY_ID=@APPLY_ID", new { apply.APPLY_ID });
                n += DbHelper.Execute("delete from EAM_DEVICE_STATUS_APPLY where APPLY_ID=@APPLY_ID", new { apply.APPLY_ID });
            }
            return n > 0;
        }

        public DataSet InitgpnlStatusChangeApplyDetail(string applyId)
        {
            return Set(DbHelper.Query("select * from EAM_DEVICE_STATUS_RECORD where APPLY_ID=@APPLY_ID order by DEVICE_ID", new { APPLY_ID = applyId }));
        }

        public bool DeleteApplyDevice(List<EAM_DEVICE_STATUS_RECORD> records)
        {
            // Sum enumerates every record, so all the deletes run; the result is true when any row
            // was removed.
            return records.Sum(r => DbHelper.Execute("delete from EAM_DEVICE_STATUS_RECORD where P_ID=@P_ID", new { r.P_ID })) > 0;
        }

        #endregion

        #region 安装调试

        /// <summary>
        /// 设备（P_ID）的安装调试记录；记录的 DEVICE_ID 为设备编号
        /// </summary>
        public DataSet InitInstallTest(string devicePid)
        {
            // The test record's DEVICE_ID holds the DEVICE_NO, so the device P_ID is resolved
            // through the join.
            return Set(DbHelper.Query("select t.* from EAM_DEVICE_INSTALL_TEST t join EAM_DEVICE_INFO d on d.DEVICE_NO=t.DEVICE_ID where d.P_ID=@ID order by t.START_DATE desc, t.CREATE_DATE desc",
                new { ID = devicePid }));
        }

        public bool DeleteInstallTest(string pId)
        {
            return DbHelper.Execute("delete from EAM_DEVICE_INSTALL_TEST where P_ID=@P_ID", new { P_ID = pId }) > 0;
        }

        public bool SaveDeviceInstallTest(EAM_DEVICE_INSTALL_TEST test)
        {
            // Uses the same insert-or-update by P_ID as SaveDeviceRunning, without any status
            // refresh.
            if (DbHelper.Scalar("select P_ID from EAM_DEVICE_INSTALL_TEST where P_ID=@P_ID", new { test.P_ID }) == null)
            {
                test.CREATE_DATE = DateTime.Now;
                return DbHelper.Insert("EAM_DEVICE_INSTALL_TEST", test) > 0;
            }
            return DbHelper.Update("EAM_DEVICE_INSTALL_TEST", test, "P_ID") > 0;
        }

        #endregion

        #region 装置及其开停

        public DataSet InitEquipInfo()
        {
            return Set(DbHelper.Query("select EQ_ID, EQ_NAME, STATUS from EAM_EQUIP_INFO order by EQ_ID"));
        }

        /// <summary>
        /// 删除装置及其开停记录
        /// </summary>
        public bool DeleteEquip(string eqId)
        {
            // Running records are removed before the EQ row; the result reflects only the
            // EAM_EQUIP_INFO delete.
            DbHelper.Execute("delete from EAM_EQUIP_RUNNING_RECORD where EQ_ID=@EQ_ID", new { EQ_ID = eqId });
            return DbHelper.Execute("delete from EAM_EQUIP_INFO where EQ_ID=@EQ_ID", new { EQ_ID = eqId }) > 0;
        }

        /// <summary>
        /// 按 EQ_ID 新增或修改装置
        /// </summary>
        public bool AddEditEquip(EAM_EQUIP_INFO equip)
        {
            // Without an EQ_ID nothing is written and false is returned.
            if (string.IsNullOrEmpty(equip.EQ_ID))
            {
                return false;
            }
            // A new EQ_ID inserts a row; one that collides with an existing key only sets EQ_NAME.
            // STATUS is not touched here because UpdateEquipStatus maintains it.
            return DbHelper.Execute("insert into EAM_EQUIP_INFO (EQ_ID, EQ_NAME) values (@EQ_ID, @EQ_NAME) on duplicate key update EQ_NAME=@EQ_NAME", equip) > 0;
        }

        public DataSet InitEquipStartStopDetail(string eqId)
        {
            return Set(DbHelper.Query("select * from EAM_EQUIP_RUNNING_RECORD where EQ_ID=@EQ_ID order by ACTUAL_DATE desc, CREATE_DATE desc", new { EQ_ID = eqId }));
        }

        /// <summary>
        /// 装置及其最近的开停状态；没有该装置时为 null
        /// </summary>
        public EAM_EQUIP_INFO GetEqMaxStatus(string eqId)
        {
            // STATUS here is the value last written by UpdateEquipStatus, which is the TYPE of the
            // newest start/stop record.
            return DbHelper.First<EAM_EQUIP_INFO>(DbHelper.Query("select EQ_ID, EQ_NAME, STATUS from EAM_EQUIP_INFO where EQ_ID=@EQ_ID", new { EQ_ID = eqId }));
        }

        public bool SaveEquipStartStop(EAM_EQUIP_RUNNING_RECORD record)
        {
            int n;
            if (DbHelper.Scalar("select P_ID from EAM_EQUIP_RUNNING_RECORD where P_ID=@P_ID", new { record.P_ID }) == null)
            {
                record.CREATE_DATE = DateTime.Now;
                n = DbHelper.Insert("EAM_EQUIP_RUNNING_RECORD", record);
            }
            else
            {
                n = DbHelper.Update("EAM_EQUIP_RUNNING_RECORD", record, "P_ID");
            }
            // Recomputes STATUS from the newest record after this write.
            UpdateEquipStatus(record.EQ_ID);
            return n > 0;
        }

        public bool DeleteEquipStartStop(string pId, string eqId)
        {
            int n = DbHelper.Execute("delete from EAM_EQUIP_RUNNING_RECORD where P_ID=@P_ID", new { P_ID = pId });
            // Uses the caller's eqId rather than the deleted record's, so it must be the EQ_ID the
            // record belonged to.
            UpdateEquipStatus(eqId);
            return n > 0;
        }

        private static void UpdateEquipStatus(string eqId)
        {
            // Follows the same newest-record rule as UpdateRunningStatus; with no records left,
            // STATUS becomes NULL.
            DbHelper.Execute("update EAM_EQUIP_INFO set STATUS=(select cast(TYPE as char) from EAM_EQUIP_RUNNING_RECORD where EQ_ID=@EQ_ID "
                + "order by ACTUAL_DATE desc, CREATE_DATE desc limit 1) where EQ_ID=@EQ_ID", new { EQ_ID = eqId });
        }

        #endregion
    }
}
