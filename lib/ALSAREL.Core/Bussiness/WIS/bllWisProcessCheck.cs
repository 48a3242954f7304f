/*
 * Reads, adds and deletes the inspection records of a work report (报工单) in WIS_processCheck, and
 * closes the report by writing the totals back to WIS_bg.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 报工检验业务类（WIS_processCheck，完成时写回 WIS_bg）
    /// </summary>
    public class bllWisProcessCheck
    {
        /// <summary>
        /// 报工单的检验记录
        /// </summary>
        public DataTable getListByBgid(int bgid)
        {
            // ng_type 1 reads as 良品 and 2 as 报废; any other value, null included, is shown as 返修.
            return DbHelper.Query("select guid, bg_id, bg_code, ng_type, case ng_type when 1 then '良品' when 2 then '报废' else '返修' end as ng_type_name, ng_reason, ng_num, check_user_name, check_time from WIS_processCheck where bg_id=@bgid order by check_time", new { bgid });
        }

        public int save(WIS_processCheck m)
        {
            return DbHelper.Insert("WIS_processCheck", m);
        }

        /// <summary>
        /// 检验完成：报工单记入良品、报废（bg_num）、返修数，置为已检验（检验人记在各条检验记录上）；已检验的报工单不再改
        /// </summary>
        public int setComplete(int bg_id, int bg_num, int good_num, int repaire_num, string userId, string userName)
        {
            // bg_num is stored in process_dust. The ischecked=0 guard makes a second call affect 0
            // rows, so the result tells whether this call closed the report.
            return DbHelper.Execute("update WIS_bg set good_num=@good_num, process_dust=@bg_num, fix_num=@repaire_num, ischecked=1 where bg_id=@bg_id and ischecked=0",
                new { bg_id, bg_num, good_num, repaire_num });
        }

        public int delete(string guid)
        {
            return DbHelper.Execute("delete from WIS_processCheck where guid=@guid", new { guid });
        }
    }
}
