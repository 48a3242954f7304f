using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工单（WIS_pg）
    /// </summary>
    public partial class bllpgdbg
    {
        /// <summary>
        /// 按工单号取工单：pg_id、pg_time、pplan_code、process_code
        /// </summary>
        public DataTable GetpgidByPgCode(string pgCode)
        {
            return DbHelper.Query("select pg_id, pg_time, pplan_code, process_code, pg_material_id, pg_material_name, pg_num from WIS_pg where pg_code=@CODE", new { CODE = pgCode });
        }

        /// <summary>
        /// 生产计划的最后工序号（maxprocess_code）
        /// </summary>
        public DataTable GetpgidByPplanCode(string pplanCode)
        {
            return DbHelper.Query("select ifnull(max(cast(process_code as signed)),0) as maxprocess_code from WIS_pg where pplan_code=@CODE", new { CODE = pplanCode });
        }
    }
}
