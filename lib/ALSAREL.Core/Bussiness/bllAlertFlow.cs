/*
 * Keeps each alert type's handlers in WIS_alertflow, where flow_num gives the order in which they
 * act. The link column is spelled alter_id.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 异常处理流程业务类（WIS_alertflow）
    /// </summary>
    public class bllAlertFlow
    {
        /// <summary>
        /// 删除某异常类型的全部处理人
        /// </summary>
        public void delete(int alertid)
        {
            // Removes every handler of the type at once.
            DbHelper.Execute("delete from WIS_alertflow where alter_id=@alertid", new { alertid });
        }

        /// <summary>
        /// 某异常类型的处理人，按处理顺序
        /// </summary>
        public DataTable getDataByAlertID(int alertid)
        {
            return DbHelper.Query("select flow_id, flow_num, flow_username, flow_userid, flow_msg, permission_time from WIS_alertflow where alter_id=@alertid order by flow_num", new { alertid });
        }

        /// <summary>
        /// 保存：flow_id 为 -1 时新增，否则修改
        /// </summary>
        public void save(WIS_alertflow m)
        {
            // -1 marks a new handler; flow_id is set to 0 before the insert, so the marker is not
            // what is written.
            if (m.flow_id == -1)
            {
                m.flow_id = 0;
                DbHelper.Insert("WIS_alertflow", m);
            }
            else
                DbHelper.Update("WIS_alertflow", m, "flow_id");
        }
    }
}
