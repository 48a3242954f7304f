/*
 * Manages lubrication points and their records; OPERATE_TYPE 1 is an oil add and 2 is an oil
 * change. PointColumns is a shared select list that adds the standard oil name and dictionary
 * names. Due times are derived in SQL from the latest record of each type, with cycles and advance
 * counts in hours. Deleting a point also deletes its records.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备润滑业务类：润滑点（EAM_LUBRICATION_POINT）与润滑记录（EAM_LUBRICATION_RECORD，OPERATE_TYPE 1 加油 2 换油）。
    /// 润滑点的周期与提前量以小时计：最近一次加油（换油）后经过“周期 − 提前量”小时即提醒。
    /// </summary>
    public class bllLubrication
    {
        /// <summary>
        /// Expects the point table aliased p and EAM_OIL aliased o. Each dictionary subquery yields
        /// null when no code matches.
        /// </summary>
        private const string PointColumns = "p.*, o.OIL_NAME STANDARD_OIL_NAME, "
            + "(select NAME from WELVALIA_DICTIONARY where TABLE_ID='EAM_LUBRICATION_POINT' and COL_ID='LUBRICATION_TYPE' and CODE=p.LUBRICATION_TYPE) LUBRICATION_TYPE_DSCR, "
            + "(select NAME from WELVALIA_DICTIONARY where TABLE_ID='EAM_LUBRICATION_POINT' and COL_ID='LUBRICATION_WAY' and CODE=p.LUBRICATION_WAY) LUBRICATION_WAY_DSCR, "
            + "(select NAME from WELVALIA_DICTIONARY where TABLE_ID='EAM_LUBRICATION_POINT' and COL_ID='METER_UNIT' and CODE=p.METER_UNIT) METER_UNIT_DSCR";

        #region 润滑点
        /// <summary>
        /// 设备的润滑点
        /// </summary>
        public DataTable GetLubricationPointsByDeviceID(string deviceId)
        {
            return DbHelper.Query("select " + PointColumns + " from EAM_LUBRICATION_POINT p left join EAM_OIL o on o.OIL_ID=p.STANDARD_OIL_ID where p.DEVICE_ID=@deviceId order by p.SEQ_NO", new { deviceId });
        }

        /// <summary>
        /// 设备的润滑点及其提醒：最近加油、换油时间，下次时间，ADD_ALERT、CHANGE_ALERT（1 到期）
        /// </summary>
        public DataTable GetLubricationPointsWithAlertByDeviceID(string deviceId, string userId)
        {
            // Example: last add at 08:00 with ADD_CYCLE 100 and ADD_ADVANCE_HOUR 10 gives
            // NEXT_ADD_TIME 100 hours later. ADD_ALERT turns 1 from 90 hours after the add. With
            // no record or no cycle, ADD_ALERT is 0 and the next time is null. A null advance
            // counts as 0. CHANGE_* follow the same rule for type 2.
            string sql = "select t.*, date_add(t.RECENT_ADD_TIME, interval t.ADD_CYCLE hour) NEXT_ADD_TIME, date_add(t.RECENT_CHANGE_TIME, interval t.CHANGE_CYCLE hour) NEXT_CHANGE_TIME, "
                + "case when t.RECENT_ADD_TIME is not null and t.ADD_CYCLE is not null and date_add(t.RECENT_ADD_TIME, interval t.ADD_CYCLE - ifnull(t.ADD_ADVANCE_HOUR,0) hour) <= now() then 1 else 0 end ADD_ALERT, "
                + "case when t.RECENT_CHANGE_TIME is not null and t.CHANGE_CYCLE is not null and date_add(t.RECENT_CHANGE_TIME, interval t.CHANGE_CYCLE - ifnull(t.CHANGE_ADVANCE_HOUR,0) hour) <= now() then 1 else 0 end CHANGE_ALERT "
                + "from (select " + PointColumns + ", "
                + "(select max(LUBRICATE_DATE) from EAM_LUBRICATION_RECORD r where r.POINT_ID=p.P_ID and r.OPERATE_TYPE=1) RECENT_ADD_TIME, "
                + "(select max(LUBRICATE_DATE) from EAM_LUBRICATION_RECORD r where r.POINT_ID=p.P_ID and r.OPERATE_TYPE=2) RECENT_CHANGE_TIME "
                + "from EAM_LUBRICATION_POINT p left join EAM_OIL o on o.OIL_ID=p.STANDARD_OIL_ID where p.DEVICE_ID=@deviceId) t order by t.SEQ_NO";
            return DbHelper.Query(sql, new { deviceId });
        }

        public void DeleteLubricationPoint(EAM_LUBRICATION_POINT point)
        {
            // Records go first, then the point, in one Execute call.
            DbHelper.Execute("delete from EAM_LUBRICATION_RECORD where POINT_ID=@P_ID; delete from EAM_LUBRICATION_POINT where P_ID=@P_ID", new { point.P_ID });
        }

        /// <summary>
        /// 下拉选项（字典 CODE、NAME）
        /// </summary>
        public DataTable GetOptions(string table, string field)
        {
            // Options come from the dictionary business class for the given table and field.
            return new WELVALIA.bllDictionary().GetDictionary(table, field);
        }

        public decimal GetLubricationPointNewSeqNo()
        {
            // Unlike the other sequence queries here, this returns max+1, and 1 for an empty
            // table.
            return Convert.ToDecimal(DbHelper.Scalar("select ifnull(max(SEQ_NO),0)+1 from EAM_LUBRICATION_POINT"));
        }

        public EAM_LUBRICATION_POINT GetLubricationPointByPID(string pid)
        {
            return DbHelper.First<EAM_LUBRICATION_POINT>(DbHelper.Query("select * from EAM_LUBRICATION_POINT where P_ID=@pid", new { pid }));
        }

        public bool AddLubricationPoint(EAM_LUBRICATION_POINT point)
        {
            // True when at least one row was inserted.
            return DbHelper.Insert("EAM_LUBRICATION_POINT", point) > 0;
        }

        public bool UpdateLubricationPoint(EAM_LUBRICATION_POINT point)
        {
            return DbHelper.Update("EAM_LUBRICATION_POINT", point, "P_ID") > 0;
        }

        /// <summary>
        /// 润滑点编号是否已用
        /// </summary>
        public bool IsLubricationPointExist(string pointNo)
        {
            // Checks POINT_NO across all devices, not just one.
            return DbHelper.Scalar("select 1 from EAM_LUBRICATION_POINT where POINT_NO=@pointNo", new { pointNo }) != null;
        }
        #endregion

        #region 查询
        public EAM_OIL GetLubricationOilByID(string oilId)
        {
            return DbHelper.First<EAM_OIL>(DbHelper.Query("select * from EAM_OIL where OIL_ID=@oilId", new { oilId }));
        }

        /// <summary>
        /// 设备所属部门的岗位及其人员：POSITION_ID、POSITION_NAME、USERID、USERNAME
        /// </summary>
        public DataTable GetUsersByDeviceID(string deviceId)
        {
            string sql = "select p.P_ID POSITION_ID, p.POSITION_NAME, u.USER_ID USERID, u.USER_NAME USERNAME from EAM_DEVICE_INFO d "
                + "join WELVALIA_POSITION p on p.DEPT_ID=d.DEPT_ID join WELVALIA_USER_POSITION up on up.POSITION_ID=p.P_ID "
                + "join WELVALIA_USERINFO u on u.USER_ID=up.USER_ID where d.P_ID=@deviceId order by p.SEQ_NO, u.USER_NAME";
            return DbHelper.Query(sql, new { deviceId });
        }

        /// <summary>
        /// 润滑点及其设备、字典名称
        /// </summary>
        public DataTable GetLubricationPointInfo(string pointId)
        {
            return DbHelper.Query("select d.DEVICE_NO, d.DEVICE_NAME, " + PointColumns + " from EAM_LUBRICATION_POINT p left join EAM_OIL o on o.OIL_ID=p.STANDARD_OIL_ID "
                + "left join EAM_DEVICE_INFO d on d.P_ID=p.DEVICE_ID where p.P_ID=@pointId", new { pointId });
        }

        /// <summary>
        /// 最近一次加油（1）或换油（2）的时间
        /// </summary>
        public DateTime? GetRecentLubricationDate(string pointId, int operateType)
        {
            object o = DbHelper.Scalar("select max(LUBRICATE_DATE) from EAM_LUBRICATION_RECORD where POINT_ID=@pointId and OPERATE_TYPE=@operateType", new { pointId, operateType });
            // Null when Scalar returns null; otherwise the value is converted to DateTime.
            return o == null ? (DateTime?)null : Convert.ToDateTime(o);
        }
        #endregion

        #region 润滑记录
        /// <summary>
        /// 润滑点在时间段内的记录；操作类型 0 为全部
        /// </summary>
        public DataTable GetLubricationRecordsByPointID(string pointId, int operateType, DateTime start, DateTime end)
        {
            // An operateType of 0 disables the type filter. end is exclusive, start inclusive;
            // newest first.
            return DbHelper.Query("select * from EAM_LUBRICATION_RECORD where POINT_ID=@pointId and (@operateType=0 or OPERATE_TYPE=@operateType) "
                + "and LUBRICATE_DATE>=@start and LUBRICATE_DATE<@end order by LUBRICATE_DATE desc", new { pointId, operateType, start, end });
        }

        public void DeleteLubricationRecord(EAM_LUBRICATION_RECORD record)
        {
            DbHelper.Execute("delete from EAM_LUBRICATION_RECORD where P_ID=@P_ID", new { record.P_ID });
        }

        public EAM_LUBRICATION_RECORD GetLubricationRecordByPID(string pid)
        {
            return DbHelper.First<EAM_LUBRICATION_RECORD>(DbHelper.Query("select * from EAM_LUBRICATION_RECORD where P_ID=@pid", new { pid }));
        }

        public bool AddLubricationRecord(EAM_LUBRICATION_RECORD record)
        {
            // True when at least one row was inserted.
            return DbHelper.Insert("EAM_LUBRICATION_RECORD", record) > 0;
        }

        public bool UpdateLubricationRecord(EAM_LUBRICATION_RECORD record)
        {
            // True when at least one row matched P_ID.
            return DbHelper.Update("EAM_LUBRICATION_RECORD", record, "P_ID") > 0;
        }
        #endregion
    }
}
