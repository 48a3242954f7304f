/*
 * Reads and writes WMS_OUTBOUND detail rows, which are keyed by P_ID and grouped by ck_id. Reads
 * select the fixed Columns list and map the rows onto WMS_OUTBOUND. GetCkDetailData borrows
 * bllStorage.MaterialColumns to add material and warehouse descriptions. Save is an upsert, and
 * Save_1 and Save_2 both delegate to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 出库明细（WMS_OUTBOUND）
    /// </summary>
    public partial class bllOutbound
    {
        /// <summary>
        /// 明细实体的列（ROWID 不读回）
        /// </summary>
        private const string Columns = "P_ID, ORDER_ID, ck_id, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, APPOINT_NUM, OUTBOUND_DATE, OUTBOUND_USER, llm_id, create_user_id, create_user_name, parent_GUID";

        /// <summary>
        /// 出库单的明细及物料描述
        /// </summary>
        public DataTable GetCkDetailData(int ck_id)
        {
            // MaterialColumns supplies the rest of the select list plus the from clause, with {0}
            // replaced by WMS_OUTBOUND under the alias s. That alias is what lets the where clause
            // appended here refer to s.
            return DbHelper.Query("select s.P_ID, s.MATERIAL_ID, s.MATERIAL_NAME, s.OUTBOUND_NUM, " + string.Format(bllStorage.MaterialColumns, "WMS_OUTBOUND")
                + " where s.ck_id=@ID order by s.OUTBOUND_DATE, s.P_ID", new { ID = ck_id });
        }

        public void Delete(string P_ID)
        {
            DbHelper.Execute("delete from WMS_OUTBOUND where P_ID=@ID", new { ID = P_ID });
        }

        /// <summary>
        /// 出库单中该物料的明细，没有时为 null
        /// </summary>
        public WMS_OUTBOUND FindFromCk_id(int ck_id, string materialId)
        {
            return DbHelper.First<WMS_OUTBOUND>(DbHelper.Query("select " + Columns + " from WMS_OUTBOUND where ck_id=@CK and MATERIAL_ID=@MATERIAL", new { CK = ck_id, MATERIAL = materialId }));
        }

        /// <summary>
        /// 出库单的全部明细
        /// </summary>
        public List<WMS_OUTBOUND> FindAllFromCk_id(int ck_id)
        {
            return DbHelper.ToList<WMS_OUTBOUND>(DbHelper.Query("select " + Columns + " from WMS_OUTBOUND where ck_id=@CK", new { CK = ck_id }));
        }

        /// <summary>
        /// 保存明细（按 P_ID 新增或修改）；失败为 -1
        /// </summary>
        public int Save(WMS_OUTBOUND m)
        {
            // An unset OUTBOUND_DATE (DateTime.MinValue) is stored as the current time, and ROWID
            // is passed in its string form.
            try
            {
                // On an existing P_ID, only MATERIAL_NAME, the two quantities and the date are
                // overwritten. ORDER_ID, ck_id, MATERIAL_ID, the user fields, llm_id, parent_GUID
                // and ROWID keep their stored values.
                return DbHelper.Execute("insert into WMS_OUTBOUND (P_ID, ORDER_ID, ck_id, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM, APPOINT_NUM, OUTBOUND_DATE, OUTBOUND_USER, llm_id, "
                    + "create_user_id, create_user_name, parent_GUID, ROWID) values (@P_ID, @ORDER_ID, @ck_id, @MATERIAL_ID, @MATERIAL_NAME, @OUTBOUND_NUM, @APPOINT_NUM, @OUTBOUND_DATE, "
                    + "@OUTBOUND_USER, @llm_id, @create_user_id, @create_user_name, @parent_GUID, @ROWID) on duplicate key update MATERIAL_NAME=@MATERIAL_NAME, OUTBOUND_NUM=@OUTBOUND_NUM, "
                    + "APPOINT_NUM=@APPOINT_NUM, OUTBOUND_DATE=@OUTBOUND_DATE",
                    new { m.P_ID, m.ORDER_ID, m.ck_id, m.MATERIAL_ID, m.MATERIAL_NAME, m.OUTBOUND_NUM, m.APPOINT_NUM, OUTBOUND_DATE = m.OUTBOUND_DATE == DateTime.MinValue ? DateTime.Now : m.OUTBOUND_DATE,
                          m.OUTBOUND_USER, m.llm_id, m.create_user_id, m.create_user_name, m.parent_GUID, ROWID = m.ROWID.ToString() });
            }
            catch (Exception)
            {
                // Any exception from the statement is reported as -1 instead of being thrown, so
                // callers must check the result.
                return -1;
            }
        }

        /// <summary>
        /// 新增领料单的出库明细（llm_id 为领料申请明细，其已领数由出库明细合计）
        /// </summary>
        public int Save_1(WMS_OUTBOUND m)
        {
            // Runs the same upsert as Save, including returning -1 on an exception.
            return Save(m);
        }

        /// <summary>
        /// 新增领料出库明细，返回影响行数
        /// </summary>
        public int Save_2(WMS_OUTBOUND m)
        {
            return Save(m);
        }

        /// <summary>
        /// 记下明细在 WMS 中的单号
        /// </summary>
        public void UpdateSeqNT(string P_ID, string orderNo)
        {
            DbHelper.Execute("update WMS_OUTBOUND set WMS_ORDER_NO=@NO where P_ID=@ID", new { NO = orderNo, ID = P_ID });
        }
    }
}
