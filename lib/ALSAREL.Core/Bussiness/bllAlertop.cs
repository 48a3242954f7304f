/*
 * Tracks handling records for raised alerts. Each WIS_alertop row is one handler's step:
 * current_state is null while it waits, then started or being resolved, then resolved or
 * unresolved and passed on. getNextPerson builds the next step from the WIS_alertflow order and
 * reuses a waiting row if one exists. setStatus records progress, and the lists join the alert
 * type's text.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 异常处理记录业务类（WIS_alertop）
    /// </summary>
    public class bllAlertop
    {
        /// <summary>
        /// Includes select and from with a trailing space; callers append a where or an order by.
        /// </summary>
        private const string Columns = "select o.*, a.alert_type from WIS_alertop o left join WIS_alert a on a.alert_id=o.alert_id ";

        /// <summary>
        /// 待该处理人处理的异常（已启动或正在解决中）
        /// </summary>
        public DataTable getUnmanagedList(string username, string usernum)
        {
            // A record matches the handler by either user id or user name.
            return DbHelper.Query(Columns + "where o.current_state in ('已启动','正在解决中') and (o.flow_userid=@usernum or o.flow_username=@username) order by o.start_time",
                new { username, usernum });
        }

        /// <summary>
        /// 已处理的异常；dispos_num_str 留给页面填写处理用时
        /// </summary>
        public DataTable getManagedList()
        {
            // dispos_num_str is added as an empty string column on the returned table.
            DataTable dt = DbHelper.Query(Columns + "where o.current_state in ('已解决','未解决，报后续处理人') order by o.dispose_time desc");
            dt.Columns.Add("dispos_num_str", typeof(string));
            return dt;
        }

        public DataTable getData()
        {
            return DbHelper.Query(Columns + "order by o.alertop_id");
        }

        /// <summary>
        /// 下一处理人（流程中 flowNum+1 的处理人）的处理记录；尚无记录时按流程新建；流程已到最后一人时返回 null
        /// </summary>
        public WIS_alertop getNextPerson(int alertid, int flowNum)
        {
            // The next step is flowNum+1: a record at step 2 looks for the handler with flow_num
            // 3.
            WIS_alertflow flow = DbHelper.First<WIS_alertflow>(DbHelper.Query("select * from WIS_alertflow where alter_id=@alertid and flow_num=@next",
                new { alertid, next = flowNum + 1 }));
            // No such handler means the flow has ended.
            if (flow == null) return null;
            // Waiting rows are those with no current_state; the oldest one is taken.
            string waiting = "select * from WIS_alertop where alert_id=@alertid and flow_num=@next and current_state is null order by alertop_id limit 1";
            WIS_alertop op = DbHelper.First<WIS_alertop>(DbHelper.Query(waiting, new { alertid, next = flow.flow_num }));
            // Reusing a waiting row keeps repeated calls from creating a second record for the
            // same step.
            if (op != null) return op;
            // Copies the handler from the flow row and takes start_username from the latest record
            // at the current step; that value is null when there is none.
            DbHelper.Execute("insert into WIS_alertop (alert_id, flow_num, flow_username, flow_userid, flow_msg, start_username) "
                + "select f.alter_id, f.flow_num, f.flow_username, f.flow_userid, f.flow_msg, (select o.start_username from WIS_alertop o where o.alert_id=f.alter_id "
                + "and o.flow_num=@flowNum order by o.alertop_id desc limit 1) from WIS_alertflow f where f.flow_id=@flow_id", new { flowNum, flow.flow_id });
            // The row is read back so the caller gets its generated alertop_id.
            return DbHelper.First<WIS_alertop>(DbHelper.Query(waiting, new { alertid, next = flow.flow_num }));
        }

        /// <summary>
        /// 按 alertop_id 修改状态及已设置的启动时间、处理时间、处理用时
        /// </summary>
        public void setStatus(WIS_alertop m)
        {
            // DateTime.MinValue stands for an unset time and is sent as null, so ifnull keeps the
            // stored value.
            Func<DateTime, object> time = t => t == DateTime.MinValue ? null : (object)t;
            // A null dispos_num also keeps the old value, but current_state is always overwritten,
            // even with null.
            DbHelper.Execute("update WIS_alertop set current_state=@current_state, start_time=ifnull(@start_time,start_time), dispose_time=ifnull(@dispose_time,dispose_time), "
                + "dispos_num=ifnull(@dispos_num,dispos_num) where alertop_id=@alertop_id",
                new { m.alertop_id, m.current_state, start_time = time(m.start_time), dispose_time = time(m.dispose_time), m.dispos_num });
        }
    }
}
