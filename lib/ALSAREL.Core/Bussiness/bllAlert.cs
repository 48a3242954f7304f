/*
 * Maintains the list of alert types in WIS_alert: listing, loading one, deleting, and saving by
 * insert or update.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 异常（安灯）类型业务类（WIS_alert）
    /// </summary>
    public class bllAlert
    {
        /// <summary>
        /// 全部异常类型
        /// </summary>
        public DataTable getData()
        {
            return DbHelper.Query("select alert_id, alert_type from WIS_alert order by alert_id");
        }

        public WIS_alert getOne(int alertid)
        {
            // The anonymous member alertid supplies the @alertid parameter by name.
            return DbHelper.First<WIS_alert>(DbHelper.Query("select * from WIS_alert where alert_id=@alertid", new { alertid }));
        }

        public void delete(int alertid)
        {
            // Only the WIS_alert row is removed; its WIS_alertflow handlers, keyed by alter_id,
            // are deleted through bllAlertFlow.delete.
            DbHelper.Execute("delete from WIS_alert where alert_id=@alertid", new { alertid });
        }

        /// <summary>
        /// 保存：alert_id 未设置时新增，否则修改；返回影响行数
        /// </summary>
        public int save(WIS_alert m)
        {
            // An alert_id of 0 marks a new type; an update changes only alert_type.
            if (m.alert_id == 0)
                return DbHelper.Insert("WIS_alert", m);
            return DbHelper.Execute("update WIS_alert set alert_type=@alert_type where alert_id=@alert_id", m);
        }
    }
}
