/*
 * Handles material requisitions (领料申请) and their lines. It lists open and finished requests,
 * completes them, proposes quantities for a number of sets, and records issues and returns per
 * line. It also shows the outbound and storage records tied to a request through parent_GUID.
 * Lines track current_num (still requestable) and applied_num (already drawn), which
 * updateBomDetail moves in opposite directions.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 领料申请（WMS_ApplyMaterial）及其明细（WMS_ApplyMaterialList）
    /// </summary>
    public partial class bllApplyMaterial
    {
        /// <summary>
        /// Shared select ending in a space. Status 0 marks requests still in progress and status 1
        /// marks finished ones.
        /// </summary>
        private const string ApplyColumns = "select a.GUID, a.status, a.pplan_code, a.batch_code, a.pg_material_id, a.pg_material_name, a.pg_num, a.create_time, bm.MATERIAL_TYPE_DSCR "
            + "from WMS_ApplyMaterial a left join BOM_MATERIAL bm on bm.MATERIAL_ID=a.pg_material_id ";

        /// <summary>
        /// 领料中的申请；where 为调用方给定的条件（以 " and " 开头，别名 a、bm）
        /// </summary>
        public DataTable getApplyList(string where)
        {
            // where is concatenated as raw SQL text, so it must start with " and " and may use
            // only the aliases a and bm. An empty string lists all open requests.
            return DbHelper.Query(ApplyColumns + "where a.status=0" + where + " order by a.create_time desc");
        }

        /// <summary>
        /// 已完成的申请
        /// </summary>
        public DataTable getApplyList2(string where)
        {
            return DbHelper.Query(ApplyColumns + "where a.status=1" + where + " order by a.create_time desc");
        }

        /// <summary>
        /// 申请置为已完成
        /// </summary>
        public int setComplete(string guid)
        {
            return DbHelper.Execute("update WMS_ApplyMaterial set status=1 where GUID=@ID", new { ID = guid });
        }

        /// <summary>
        /// 申请的明细及库存；setNum 套时建议领料数 apply_num 为每套用量 × 套数（不超过尚可领数）
        /// </summary>
        public DataTable getBomDetail(string parentGuid, int setNum, int pgNum)
        {
            // apply_num is total_num / pgNum × setNum, rounded and capped by current_num; a pgNum
            // below 1 is treated as 1. Example: total 100, pgNum 10 and setNum 3 give 30, cut to
            // 25 if current_num is 25. INVENTORY_NUM sums every inventory row of the material,
            // whatever its in-stock flag.
            return DbHelper.Query("select l.Guid, l.material_id, l.material_name, l.total_num, l.current_num, l.applied_num, "
                + "ifnull((select sum(i.AMOUNT) from WMS_INVENTORY i where i.MATERIAL_ID=l.material_id),0) as INVENTORY_NUM, "
                + "least(l.current_num, round(l.total_num / greatest(@PG,1) * @SETS)) as apply_num from WMS_ApplyMaterialList l where l.Parent_Guid=@PARENT order by l.material_id",
                new { PARENT = parentGuid, SETS = setNum, PG = pgNum });
        }

        /// <summary>
        /// 记下领料（kind 1：尚可领数减、已领数加）或退料（kind 2：相反）
        /// </summary>
        public int updateBomDetail(string guid, int num, int kind)
        {
            // Any kind other than 1 flips the sign. Example: num 5 with kind 1 takes current_num
            // down 5 and applied_num up 5; kind 2 does the reverse.
            int sign = kind == 1 ? 1 : -1;
            return DbHelper.Execute("update WMS_ApplyMaterialList set current_num=current_num-@NUM, applied_num=applied_num+@NUM where Guid=@ID", new { NUM = sign * num, ID = guid });
        }

        /// <summary>
        /// 申请的领料出库（单号含 LLCK）与退料入库（LLRK）记录
        /// </summary>
        public DataTable getOutboundRecord(string parentGuid)
        {
            // Rows from both tables are unioned under common column names and sorted together by
            // date. A missing WMS_ORDER_NO becomes an empty string.
            return DbHelper.Query("select * from (select o.P_ID, ifnull(o.WMS_ORDER_NO,'') as rkcode, '领料' as kind, o.MATERIAL_ID, o.MATERIAL_NAME, o.OUTBOUND_NUM as num, "
                + "o.OUTBOUND_DATE as record_date, o.create_user_name, o.SYNC_STATUS from WMS_OUTBOUND o where o.parent_GUID=@PARENT "
                + "union all select s.P_ID, ifnull(s.WMS_ORDER_NO,''), '退料', s.MATERIAL_ID, s.MATERIAL_NAME, s.STORAGE_NUM, s.STORAGE_DATE, s.create_user_name, s.SYNC_STATUS "
                + "from WMS_STORAGE s where s.parent_GUID=@PARENT) r order by r.record_date", new { PARENT = parentGuid });
        }

        /// <summary>
        /// 新增领料申请；≤0 失败
        /// </summary>
        public int addBomApply(ALSAREL.Core.Model.WMS_ApplyMaterial m)
        {
            return DbHelper.Insert("WMS_ApplyMaterial", m);
        }

        public int addBomDetail(ALSAREL.Core.Model.WMS_ApplyMaterialList m)
        {
            return DbHelper.Insert("WMS_ApplyMaterialList", m);
        }
    }
}
