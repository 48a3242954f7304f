using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 报工单（WIS_bg）
    /// </summary>
    public class bllbg
    {
        /// <summary>
        /// 用户的报工记录
        /// </summary>
        public DataTable Getwisvbg(string userId)
        {
            return DbHelper.Query("select b.*, case b.ischecked when 1 then '已检验' else '待检验' end as check_state from WIS_bg b where b.bg_userid=@USERID order by b.bg_id desc", new { USERID = userId });
        }
    }
}
