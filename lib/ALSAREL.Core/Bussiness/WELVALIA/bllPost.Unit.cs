/*
 * Lists the users holding positions selected by a set of ids, where each id may be a department id
 * or a position id; the matching runs in one query over user-position links, positions and users.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    public partial class bllPost
    {
        /// <summary>
        /// 在所给部门（或岗位）任职的用户：USER_ID、USER_NAME、POSITION_ID、POSITION_NAME
        /// </summary>
        public DataTable GetWELVALIA_USER_POSITION_ByPOSITIONID(List<string> ids)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            // Each id gets its own named parameter, so ["a","b"] binds @ID0 and @ID1 and the
            // values never enter the SQL text.
            for (int i = 0; i < ids.Count; i++) param["ID" + i] = ids[i];
            // An empty list is replaced by '' so that both in clauses remain valid SQL.
            string inList = ids.Count == 0 ? "''" : string.Join(",", param.Keys.Select(k => "@" + k));
            // distinct keeps one row per user and position when several links would repeat it.
            return DbHelper.Query("select distinct u.USER_ID, u.USER_NAME, p.P_ID POSITION_ID, p.POSITION_NAME from WELVALIA_USER_POSITION up "
                + "join WELVALIA_POSITION p on p.P_ID=up.POSITION_ID join WELVALIA_USERINFO u on u.USER_ID=up.USER_ID "
                + "where p.DEPT_ID in (" + inList + ") or p.P_ID in (" + inList + ") order by u.USER_NAME", param);
        }
    }
}
