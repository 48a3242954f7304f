/*
 * Maintains defect reasons in WIS_ngreason, each with an auto-increment ng_id and a code. GetCode
 * and GetNg support duplicate-code checks, the first for a new code and the second for an edited
 * one. Lists sort numerically by code.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 不良原因业务类（WIS_ngreason）
    /// </summary>
    public class bllNgReason
    {
        public DataTable GetAllNgReason()
        {
            // ngcode+0 makes MySQL compare codes as numbers, so 2 sorts before 10; text converts
            // by its leading digits, or to 0 if it has none.
            return DbHelper.Query("select ng_id, ngcode, ngreason from WIS_ngreason order by ngcode+0");
        }

        public int DeleteNgReasonByID(string ng_id)
        {
            return DbHelper.Execute("delete from WIS_ngreason where ng_id=@ng_id", new { ng_id });
        }

        /// <summary>
        /// 编号为 code 的不良原因
        /// </summary>
        public DataTable GetCode(string code)
        {
            return DbHelper.Query("select * from WIS_ngreason where ngcode=@code", new { code });
        }

        /// <summary>
        /// 新增，并取回自增的 ng_id
        /// </summary>
        public int SaveNgReason(WIS_ngreason m)
        {
            // The insert and last_insert_id() run in one batch, so the id read is the one just
            // generated; it is written back into m, and 1 means an id above 0 was obtained.
            object id = DbHelper.Scalar("insert into WIS_ngreason (ngcode, ngreason) values (@ngcode, @ngreason); select last_insert_id();", m);
            m.ng_id = Convert.ToInt32(id);
            return m.ng_id > 0 ? 1 : 0;
        }

        public WIS_ngreason GetNgReasonByID(string id)
        {
            return DbHelper.First<WIS_ngreason>(DbHelper.Query("select * from WIS_ngreason where ng_id=@id", new { id }));
        }

        /// <summary>
        /// 与 id 不同而编号为 code 的不良原因
        /// </summary>
        public DataTable GetNg(string id, string code)
        {
            // Leaving out the row's own id lets an edit keep its current code while still finding
            // a clash with any other row.
            return DbHelper.Query("select * from WIS_ngreason where ngcode=@code and ng_id<>@id", new { id, code });
        }

        public int EditNgReasonByID(WIS_ngreason m)
        {
            return DbHelper.Execute("update WIS_ngreason set ngcode=@ngcode, ngreason=@ngreason where ng_id=@ng_id", m);
        }
    }
}
