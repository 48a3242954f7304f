/*
 * Holds the parts of bllStorage that are shared. These are CRUD for WMS_STORAGE details (keyed by
 * P_ID and grouped by rk_id), per-key document counters in WMS_SYSID, and a direct stock
 * adjustment. Reads use the fixed Columns list. MaterialColumns is a fragment made of a select
 * list plus a from clause, reused here and by bllOutbound to show material and warehouse
 * descriptions. Save upserts on P_ID in the same way as the outbound detail save.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 入库明细（WMS_STORAGE）、单据流水号（WMS_SYSID）、库存增减（WMS_INVENTORY）
    /// </summary>
    public partial class bllStorage
    {
        /// <summary>
        /// 明细实体的列（ROWID 不读回）
        /// </summary>
        private const string Columns = "P_ID, ORDER_ID, rk_id, MATERIAL_ID, MATERIAL_NAME, APPOINT_NUM, STORAGE_NUM, STORAGE_DATE, STORAGE_USER, remark, create_user_id, create_user_name, parent_GUID";

        /// <summary>
        /// 明细的物料描述列（s 为明细表，m 为物料表）
        /// </summary>
        internal const string MaterialColumns = "m.MATERIAL_DSCR, m.TEXTURE_DSCR, m.SPEC_DSCR, m.MATERIAL_RESOURCE_DSCR, m.MATERIAL_TYPE_DSCR, m.UNIT, w.WAREHOUSE_NAME as Warehouse_name "
            + "from {0} s left join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID left join WMS_WAREHOUSE w on w.WAREHOUSE_ID=cast(m.Warehouse_id as char)";

        /// <summary>
        /// 下一个流水号（CKDJID、PRKDJID、WLTKID、RKDJID）
        /// </summary>
        public string GetSysID(string key)
        {
            // The increment and the read run in one transaction on one connection, so the read
            // sees this call's increment. A new key starts at 1, each later call returns the
            // previous value plus one, and the value comes back as text.
            using (var conn = DbHelper.Open())
            using (var tx = conn.BeginTransaction())
            {
                var cmd = conn.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = "insert into WMS_SYSID (SYS_KEY, SYS_VALUE) values (@KEY, 1) on duplicate key update SYS_VALUE=SYS_VALUE+1";
                cmd.Parameters.AddWithValue("@KEY", key);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select SYS_VALUE from WMS_SYSID where SYS_KEY=@KEY";
                string value = Convert.ToString(cmd.ExecuteScalar());
                // The commit must come before the return. Leaving the using blocks without
                // committing disposes the transaction, which rolls the increment back.
                tx.Commit();
                return value;
            }
        }

        /// <summary>
        /// 入库单的明细及物料描述
        /// </summary>
        public DataTable GetRkDetailData(int rk_id)
        {
            return DbHelper.Query("select s.P_ID, s.MATERIAL_ID, s.MATERIAL_NAME, s.STORAGE_NUM, s.remark as REMARK1, " + string.Format(MaterialColumns, "WMS_STORAGE")
                + " where s.rk_id=@ID order by s.STORAGE_DATE, s.P_ID", new { ID = rk_id });
        }

        /// <summary>
        /// 入库单中该物料的明细，没有时为 null
        /// </summary>
        public WMS_STORAGE findByMaterialId(string materialId, string rk_id)
        {
            // rk_id arrives as a string and is converted with Utility.ToInt before it is bound.
            return DbHelper.First<WMS_STORAGE>(DbHelper.Query("select " + Columns + " from WMS_STORAGE where MATERIAL_ID=@MATERIAL and rk_id=@RK", new { MATERIAL = materialId, RK = Utility.ToInt(rk_id) }));
        }

        /// <summary>
        /// 入库单号的（首条）明细，没有时为 null
        /// </summary>
        public WMS_STORAGE FindByOrderid(string orderId)
        {
            return DbHelper.First<WMS_STORAGE>(DbHelper.Query("select " + Columns + " from WMS_STORAGE where ORDER_ID=@ID", new { ID = orderId }));
        }

        /// <summary>
        /// 保存明细（按 P_ID 新增或修改），返回影响行数
        /// </summary>
        public int Save(WMS_STORAGE m)
        {
            // An unset STORAGE_DATE is stored as the current time. On an existing P_ID, the
            // material, quantities, date and remark are overwritten, while ORDER_ID, rk_id, the
            // user fields, parent_GUID and ROWID keep their stored values. Unlike the outbound
            // Save, exceptions here are not caught.
            return DbHelper.Execute("insert into WMS_STORAGE (P_ID, ORDER_ID, rk_id, MATERIAL_ID, MATERIAL_NAME, APPOINT_NUM, STORAGE_NUM, STORAGE_DATE, STORAGE_USER, remark, "
                + "create_user_id, create_user_name, parent_GUID, ROWID) values (@P_ID, @ORDER_ID, @rk_id, @MATERIAL_ID, @MATERIAL_NAME, @APPOINT_NUM, @STORAGE_NUM, @STORAGE_DATE, "
                + "@STORAGE_USER, @remark, @create_user_id, @create_user_name, @parent_GUID, @ROWID) on duplicate key update MATERIAL_ID=@MATERIAL_ID, MATERIAL_NAME=@MATERIAL_NAME, "
                + "APPOINT_NUM=@APPOINT_NUM, STORAGE_NUM=@STORAGE_NUM, STORAGE_DATE=@STORAGE_DATE, remark=@remark",
                new { m.P_ID, m.ORDER_ID, m.rk_id, m.MATERIAL_ID, m.MATERIAL_NAME, m.APPOINT_NUM, m.STORAGE_NUM, STORAGE_DATE = (DateTime?)(m.STORAGE_DATE == DateTime.MinValue ? DateTime.Now : m.STORAGE_DATE),
                      m.STORAGE_USER, m.remark, m.create_user_id, m.create_user_name, m.parent_GUID, ROWID = m.ROWID.ToString() });
        }

        /// <summary>
        /// 删除一条明细
        /// </summary>
        public void Delete(string P_ID, string userId)
        {
            DbHelper.Execute("delete from WMS_STORAGE where P_ID=@ID", new { ID = P_ID });
        }

        /// <summary>
        /// 删除入库单（单头及明细）
        /// </summary>
        public void deleteRK(string rkcode)
        {
            // Details are deleted first, then the wms_rkstorage header with the same code. Neither
            // delete touches stock.
            DbHelper.Execute("delete from WMS_STORAGE where ORDER_ID=@CODE", new { CODE = rkcode });
            DbHelper.Execute("delete from wms_rkstorage where rkcode=@CODE", new { CODE = rkcode });
        }

        /// <summary>
        /// 记下明细在 WMS 中的单号
        /// </summary>
        public void UpdateSeqNT(string P_ID, string orderNo)
        {
            DbHelper.Execute("update WMS_STORAGE set WMS_ORDER_NO=@NO where P_ID=@ID", new { NO = orderNo, ID = P_ID });
        }

        /// <summary>
        /// 增减物料库存（num 为负时减少）；物料没有库存行时新建
        /// </summary>
        public void AddINVENTORY(string materialId, string materialName, double num, string userId)
        {
            // Adjusts only the first inventory row of the material in P_ID order, whatever its
            // warehouse. For example, with rows A and B and num -2, only A drops by 2. The
            // adjustment is applied even if AMOUNT goes below zero.
            if (DbHelper.Execute("update WMS_INVENTORY set AMOUNT=AMOUNT+@NUM where MATERIAL_ID=@ID order by P_ID limit 1", new { NUM = num, ID = materialId }) == 0)
            {
                // The one-row derived table makes the select return a row even when BOM_MATERIAL
                // has no match. In that case the code falls back to materialId, the name falls
                // back to materialName, and the warehouse is null. The new row's AMOUNT is num,
                // negative values included.
                DbHelper.Execute("insert into WMS_INVENTORY (P_ID, MATERIAL_ID, MATERIAL_CODE, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, WAREHOUSE_ID, AMOUNT) "
                    + "select @PID, @ID, ifnull(m.MATERIAL_CODE, @ID), ifnull(m.MATERIAL_NAME, @NAME), m.SPEC_DSCR, m.TEXTURE_DSCR, cast(m.Warehouse_id as char), @NUM "
                    + "from (select 1) x left join BOM_MATERIAL m on m.MATERIAL_ID=@ID", new { PID = Guid.NewGuid().ToString(), ID = materialId, NAME = materialName, NUM = num });
            }
        }
    }
}
