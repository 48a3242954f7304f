/*
 * Lets a workshop terminal rework dispatch orders it received. It can reassign a whole order,
 * reduce the quantity left on the original order after a split, and list the orders a user
 * dispatched within an optional date range.
 */
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 车间终端二次派工：改派或拆分收到的工单
    /// </summary>
    public partial class bllTaskDispatching
    {
        /// <summary>
        /// 整单改派：加工人、设备（未给出的不变）、派工数量与派工时间
        /// </summary>
        public void updatepg_1(WIS_pg pg)
        {
            // Each ifnull(@x, column) keeps the stored value when the caller leaves that field
            // null, so only the worker and device fields that are given get replaced. pg_num and
            // pg_time are written from pg on every call.
            DbHelper.Execute("update WIS_pg set bg_userid=ifnull(@bg_userid,bg_userid), bg_user_num=ifnull(@bg_user_num,bg_user_num), bg_username=ifnull(@bg_username,bg_username), "
                + "pg_device_id=ifnull(@pg_device_id,pg_device_id), pg_device_no=ifnull(@pg_device_no,pg_device_no), pg_device_name=ifnull(@pg_device_name,pg_device_name), "
                + "pg_num=@pg_num, pg_time=@pg_time where pg_id=@pg_id",
                new { pg.bg_userid, pg.bg_user_num, pg.bg_username, pg.pg_device_id, pg.pg_device_no, pg.pg_device_name, pg.pg_num, pg.pg_time, pg.pg_id });
        }

        /// <summary>
        /// 拆分后原工单留下的派工数量
        /// </summary>
        public void updatepg_2(WIS_pg pg)
        {
            // Only pg_num changes, and the row is matched by pg_id.
            DbHelper.Execute("update WIS_pg set pg_num=@pg_num where pg_id=@pg_id", new { pg.pg_num, pg.pg_id });
        }

        /// <summary>
        /// 用户派出的工单（派工时间在 startDate 至 endDate 之间，空串不限）
        /// </summary>
        public DataTable GetTaskPPlanInfo_1(string userId, string startDate, string endDate)
        {
            // An empty startDate or endDate removes that bound. date(pg_time) drops the time, so
            // an endDate of some day still includes orders dispatched late that day. The newest
            // orders come first, and pg_time is returned as text formatted to the minute.
            return DbHelper.Query("select pg_id, pg_code, batch_code, pplan_code, pg_material_id, pg_material_name, process_code, process_name, pg_num, bg_username, pg_device_name, "
                + "date_format(pg_time,'%Y-%m-%d %H:%i') as pg_time from WIS_pg where pg_user_id=@USERID and (@S='' or date(pg_time)>=@S) and (@E='' or date(pg_time)<=@E) order by pg_id desc",
                new { USERID = userId, S = startDate, E = endDate });
        }
    }
}
