/*
 * Manages the spare-part lines of an after-sales task: listing them with stock figures, adding,
 * editing, deleting, and recording the stock check. Edits of the part itself (updateMaterialByID)
 * and the stock confirmation (UpdatePtmBillInstock) write separate column sets, so neither
 * overwrites the other's fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PTM
{
    /// <summary>
    /// 售后备件物料（PTM_MATERIAL_BILL）
    /// </summary>
    public class bllHandleMaterial
    {
        /// <summary>
        /// 任务单的备件，带库存量、已分配量（decimal）
        /// </summary>
        public DataTable getWMS_MATERIAL(string taskID)
        {
            // Stock and allocated amounts are summed over all WMS_INVENTORY rows for the material;
            // a material with no inventory rows gets null, not 0. Quantities are cast to
            // decimal(18,4) so all the number columns share one type.
            DataTable dt = DbHelper.Query("select m.P_ID, m.TASK_ID, m.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, cast(m.MATERIAL_NUM as decimal(18,4)) MATERIAL_NUM, "
                + "m.MATERIAL_PRICE, m.INVENTORY_STATUS, cast(m.PURCHASE_NUM as decimal(18,4)) PURCHASE_NUM, m.BILL_CONFIRM_FLAG, m.REMARK, m.REMARK2, m.CREATE_USER, m.CREATE_DATE, "
                + "cast((select sum(AMOUNT) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID) as decimal(18,4)) INVENTORY_NUM, "
                + "cast((select sum(DISTRIBUTE_NUM) from WMS_INVENTORY i where i.MATERIAL_ID=m.MATERIAL_ID) as decimal(18,4)) DISTRIBUTE_NUM "
                + "from PTM_MATERIAL_BILL m where m.TASK_ID=@taskID order by m.CREATE_DATE", new { taskID });
            // Clears ReadOnly on every column so callers can write into any cell of the returned
            // table, the computed stock columns included.
            foreach (DataColumn c in dt.Columns) c.ReadOnly = false;
            return dt;
        }

        /// <summary>
        /// 备件发货：任务单的备件
        /// </summary>
        public DataTable getWMS_MATERIALForDelivery(string taskID)
        {
            return DbHelper.Query("select TASK_ID, P_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, MATERIAL_NUM from PTM_MATERIAL_BILL where TASK_ID=@taskID order by CREATE_DATE", new { taskID });
        }

        public int addMaterial(List<PTM_MATERIAL_BILL> list)
        {
            int n = 0;
            foreach (PTM_MATERIAL_BILL m in list)
                n += DbHelper.Insert("PTM_MATERIAL_BILL", m);
            return n;
        }

        public int delMaterialByID(List<string> pIDs)
        {
            int n = 0;
            foreach (string id in pIDs)
                n += DbHelper.Execute("delete from PTM_MATERIAL_BILL where P_ID=@id", new { id });
            return n;
        }

        public DataTable getMaterialById(string pID)
        {
            return DbHelper.Query("select * from PTM_MATERIAL_BILL where P_ID=@pID", new { pID });
        }

        public int updateMaterialByID(PTM_MATERIAL_BILL model)
        {
            // INVENTORY_STATUS, PURCHASE_NUM, BILL_CONFIRM_FLAG and REMARK2 are not touched here,
            // so editing a part keeps its stock check.
            return DbHelper.Execute("update PTM_MATERIAL_BILL set MATERIAL_ID=@MATERIAL_ID, MATERIAL_NAME=@MATERIAL_NAME, SPEC_DSCR=@SPEC_DSCR, TEXTURE_DSCR=@TEXTURE_DSCR, "
                + "MATERIAL_NUM=@MATERIAL_NUM, MATERIAL_PRICE=@MATERIAL_PRICE, REMARK=@REMARK, MODIFY_USER=@MODIFY_USER, MODIFY_DATE=@MODIFY_DATE where P_ID=@P_ID",
                new { model.MATERIAL_ID, model.MATERIAL_NAME, model.SPEC_DSCR, model.TEXTURE_DSCR, model.MATERIAL_NUM, model.MATERIAL_PRICE, model.REMARK, model.MODIFY_USER, model.MODIFY_DATE, model.P_ID });
        }

        /// <summary>
        /// 库存确认：是否足量、采购数量、确认标志、交货日期
        /// </summary>
        public int UpdatePtmBillInstock(List<PTM_MATERIAL_BILL> list)
        {
            int n = 0;
            foreach (PTM_MATERIAL_BILL m in list)
                n += DbHelper.Execute("update PTM_MATERIAL_BILL set INVENTORY_STATUS=@INVENTORY_STATUS, PURCHASE_NUM=@PURCHASE_NUM, BILL_CONFIRM_FLAG=@BILL_CONFIRM_FLAG, REMARK2=@REMARK2 where P_ID=@P_ID",
                    new { m.INVENTORY_STATUS, m.PURCHASE_NUM, m.BILL_CONFIRM_FLAG, m.REMARK2, m.P_ID });
            return n;
        }
    }
}
