/*
 * Keeps the per-order design copy of a material structure in MMS_ORDER_BILL, plus each line's
 * processes in MMS_ORDER_PROCESS. SaveMaterialBillDesign copies the standard structure once per
 * order line; the other methods then add, replace, flag or delete single lines. New or cancelled
 * lines are marked with NEW_FLAG (1 or -1), and ActiveAndNotActiveBillDesign turns those marks
 * into ACTIVE_FLAG. Rows point up the tree in two ways: PARENT_ID holds the parent row's P_ID and
 * PARENT_MATERIAL_ID holds the parent's material. Replacing or adding a line keeps both in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 订单物料清单设计（设计BOM：订单行的物料清单 MMS_ORDER_BILL）
    /// </summary>
    public partial class bllMaterialBillDesign
    {
        /// <summary>
        /// 订单行（或生产任务）某清单行的工序
        /// </summary>
        public DataTable GetMmsOrderProcess(string orderPID, object x, string billPID)
        {
            // Compares ORDER_ID with the order-line key orderPID and returns the processes in
            // SEQ_NO order.
            return DbHelper.Query("select * from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID and BILL_P_ID=@BILL_P_ID order by SEQ_NO",
                new { ORDER_ID = orderPID, BILL_P_ID = billPID });
        }

        public MMS_ORDER_BILL GetMaterialBillDesign(string pId)
        {
            return DbHelper.First<MMS_ORDER_BILL>(DbHelper.Query("select * from MMS_ORDER_BILL where P_ID=@ID", new { ID = pId }));
        }

        public void UpdateOneBill(MMS_ORDER_BILL bill)
        {
            DbHelper.Update("MMS_ORDER_BILL", bill, "P_ID");
        }

        /// <summary>
        /// 行的物料替换后：其下级行的上级物料改为新物料
        /// </summary>
        public void UpdateBillAfterReplace(string materialId, string materialName, string billPId, string orderId)
        {
            // Only direct child rows (PARENT_ID equal to the replaced row's key) get the new
            // parent material; their own children keep pointing to the old one.
            DbHelper.Execute("update MMS_ORDER_BILL set PARENT_MATERIAL_ID=@MATERIAL where PARENT_ID=@P_ID", new { MATERIAL = materialId, P_ID = billPId });
        }

        /// <summary>
        /// 清单行换成另一物料（名称、规格、材质取自物料主数据），其下级行的上级物料随之改
        /// </summary>
        /// <returns>更新的行数，物料不存在时为 0</returns>
        public int ReplaceOneBill(string billID, string materialID)
        {
            // The join with BOM_MATERIAL on the new ID gives no rows when that material does not
            // exist, so nothing is updated and 0 is returned.
            int count = DbHelper.Execute("update MMS_ORDER_BILL b join BOM_MATERIAL m on m.MATERIAL_ID=@MATERIAL set b.MATERIAL_ID=m.MATERIAL_ID, b.MATERIAL_NAME=m.MATERIAL_NAME,"
                + " b.SPEC_DSCR=m.SPEC_DSCR, b.TEXTURE_DSCR=m.TEXTURE_DSCR where b.P_ID=@P_ID", new { MATERIAL = materialID, P_ID = billID });
            // Children are updated only when the row itself changed.
            if (count > 0) UpdateBillAfterReplace(materialID, null, billID, null);
            return count;
        }

        /// <summary>
        /// 订单行料单的根行
        /// </summary>
        public BomMaterialBill GetMaterialBillDesignRoot(string orderPID)
        {
            // The root row is the one with an empty or null PARENT_ID; with several, the lowest
            // SEQ_NO wins.
            return DbHelper.First<BomMaterialBill>(DbHelper.Query("select * from MMS_ORDER_BILL where ORDER_ID=@ORDER_ID and ifnull(PARENT_ID,'')='' order by SEQ_NO limit 1", new { ORDER_ID = orderPID }));
        }

        /// <summary>
        /// 订单行还没有料单时，由产品的标准物料结构生成（根行有效，其余行为待选）
        /// </summary>
        /// <returns>生成的行数</returns>
        public int SaveMaterialBillDesign(string rootMaterialID, string orderID)
        {
            // Does nothing once the order line has a root row, so calling it again never creates a
            // second copy.
            if (GetMaterialBillDesignRoot(orderID) != null) return 0;
            List<BomMaterialBill> source = new bllMaterialProduce(rootMaterialID, false, null, "不计算").MaterialBillList;
            // Maps a source material ID to the P_ID of the first design row made for it; a child's
            // PARENT_ID is looked up here to get its parent row's key.
            Dictionary<string, string> linePID = new Dictionary<string, string>();
            foreach (BomMaterialBill item in source)
            {
                // A child whose parent material has no row yet is skipped, so the source list must
                // list parents before children; the skipped row's own children are skipped as
                // well.
                if (item.PARENT_ID != null && !linePID.ContainsKey(item.PARENT_ID)) continue;
                // Only the root row (null PARENT_ID) starts as active; every other row starts as 0
                // and becomes active later through its flags.
                string pid = AddMaterialBillDesign(new MMS_ORDER_BILL
                {
                    ORDER_ID = orderID, PARENT_ID = item.PARENT_ID == null ? null : linePID[item.PARENT_ID], PARENT_MATERIAL_ID = item.PARENT_MATERIAL_ID,
                    MATERIAL_ID = item.MATERIAL_ID, MATERIAL_NAME = item.MATERIAL_NAME, SPEC_DSCR = item.SPEC_DSCR, TEXTURE_DSCR = item.TEXTURE_DSCR,
                    UNIT = item.UNIT, REMARK = item.REMARK, FIGURE_NUMBER = item.FIGURE_NUMBER, MATERIAL_NUM = item.MATERIAL_NUM, ATTACHMENT_NUM = item.ATTACHMENT_NUM,
                    INSTOCK_FLAG = item.INSTOCK_FLAG, SEQ_NO = item.SEQ_NO, ACTIVE_FLAG = item.PARENT_ID == null ? 1 : 0, NEW_FLAG = 0, BILL_CONFIRM_FLAG = 0
                });
                // A material that appears again gets a new row but keeps its first key in the map,
                // so children of any repeat attach under the first occurrence.
                if (!linePID.ContainsKey(item.MATERIAL_ID)) linePID[item.MATERIAL_ID] = pid;
            }
            // Counts distinct materials, not inserted rows. Example: root R with A and B, and A
            // again under B, inserts four rows but returns 3.
            return linePID.Count;
        }

        /// <summary>
        /// 新增清单行（新行有自己的 P_ID，复制的行也是）
        /// </summary>
        /// <returns>新行的 P_ID</returns>
        public string AddMaterialBillDesign(MMS_ORDER_BILL bill)
        {
            // Any P_ID already on the object is overwritten, so a copied row never shares its key
            // with the source; the insert's result is not checked.
            bill.P_ID = Guid.NewGuid().ToString();
            DbHelper.Insert("MMS_ORDER_BILL", bill);
            return bill.P_ID;
        }

        /// <summary>
        /// 标准物料结构树上选中的物料：订单料单中同一上级物料下的该物料行（没有时在上级物料行下新增）
        /// </summary>
        /// <returns>清单行的 P_ID</returns>
        public string AddMaterialBillDesign(string rootMaterialID, string parentMaterialID, string currentMaterialID, string orderPID)
        {
            // An existing row with the same order, material and parent material is reused; a null
            // parent is compared as "", the same way the column's null is.
            object pid = DbHelper.Scalar("select P_ID from MMS_ORDER_BILL where ORDER_ID=@ORDER_ID and MATERIAL_ID=@MATERIAL_ID and ifnull(PARENT_MATERIAL_ID,'')=@PARENT order by SEQ_NO limit 1",
                new { ORDER_ID = orderPID, MATERIAL_ID = currentMaterialID, PARENT = parentMaterialID ?? "" });
            if (pid != null) return pid.ToString();
            object parentPID = DbHelper.Scalar("select P_ID from MMS_ORDER_BILL where ORDER_ID=@ORDER_ID and MATERIAL_ID=@MATERIAL_ID order by SEQ_NO limit 1", new { ORDER_ID = orderPID, MATERIAL_ID = parentMaterialID });
            // When no row holds the parent material, the new row goes under the root, so the order
            // line must already have a root row because its P_ID is read without a null check.
            return AddMaterialBillDesign(currentMaterialID, parentMaterialID, orderPID, parentPID == null ? GetMaterialBillDesignRoot(orderPID).P_ID : parentPID.ToString(), rootMaterialID);
        }

        /// <summary>
        /// 在上级清单行下新增一行物料（名称、规格、材质、单位取自物料主数据，用量 1）
        /// </summary>
        /// <returns>新行的 P_ID</returns>
        public string AddMaterialBillDesign(string materialID, string parentMaterialID, string orderPID, string parentPID, string rootMaterialID)
        {
            // The material must exist, since its fields are read without a null check.
            BOM_MATERIAL m = new bllMaterial().GetMaterial(materialID);
            // New rows start inactive with quantity 1 and SEQ_NO 0; INSTOCK_FLAG is converted to
            // decimal, and null stays null.
            return AddMaterialBillDesign(new MMS_ORDER_BILL
            {
                ORDER_ID = orderPID, PARENT_ID = parentPID, PARENT_MATERIAL_ID = parentMaterialID, MATERIAL_ID = materialID, MATERIAL_NAME = m.MATERIAL_NAME,
                SPEC_DSCR = m.SPEC_DSCR, TEXTURE_DSCR = m.TEXTURE_DSCR, UNIT = m.UNIT, MATERIAL_NUM = 1, ACTIVE_FLAG = 0, NEW_FLAG = 0, BILL_CONFIRM_FLAG = 0,
                INSTOCK_FLAG = m.INSTOCK_FLAG == null ? (decimal?)null : (decimal)m.INSTOCK_FLAG.Value, SEQ_NO = 0
            });
        }

        /// <summary>
        /// 只改有效/新增标记与序号
        /// </summary>
        public int OnlyUpdateBill(MMS_ORDER_BILL bill)
        {
            // Writes only these three columns; other fields on the object are ignored.
            return DbHelper.Execute("update MMS_ORDER_BILL set ACTIVE_FLAG=@ACTIVE_FLAG, NEW_FLAG=@NEW_FLAG, SEQ_NO=@SEQ_NO where P_ID=@P_ID",
                new { bill.ACTIVE_FLAG, bill.NEW_FLAG, bill.SEQ_NO, bill.P_ID });
        }

        /// <summary>
        /// 修改清单行（给出的字段）
        /// </summary>
        /// <returns>1 成功</returns>
        public int UpdateBill(MMS_ORDER_BILL bill)
        {
            return DbHelper.Update("MMS_ORDER_BILL", bill, "P_ID");
        }

        /// <summary>
        /// 提交设计：新增的行生效，取消的行失效
        /// </summary>
        public void ActiveAndNotActiveBillDesign(string orderPID)
        {
            // Only marked rows change: NEW_FLAG 1 becomes active and NEW_FLAG -1 becomes inactive,
            // and both marks are cleared to 0. Example: rows marked 1, -1 and 0 end up with
            // ACTIVE_FLAG 1, 0 and unchanged.
            DbHelper.Execute("update MMS_ORDER_BILL set ACTIVE_FLAG=case when NEW_FLAG=1 then 1 else 0 end, NEW_FLAG=0 where ORDER_ID=@ORDER_ID and NEW_FLAG in (1,-1)", new { ORDER_ID = orderPID });
        }

        /// <summary>
        /// 删除清单行及其各级下级行和它们的工序
        /// </summary>
        public void DeleteMaterialBillDesign(string pID, string orderID)
        {
            List<string> ids = new List<string> { pID };
            // ids grows while the loop runs, so each level's children are queried in turn until no
            // new rows come back, collecting every descendant breadth-first.
            for (int i = 0; i < ids.Count; i++)
            {
                foreach (DataRow row in DbHelper.Query("select P_ID from MMS_ORDER_BILL where PARENT_ID=@P_ID", new { P_ID = ids[i] }).Rows) ids.Add(row["P_ID"].ToString());
            }
            foreach (string id in ids)
            {
                // A row's processes are deleted before the row itself; each statement runs on its
                // own.
                DbHelper.Execute("delete from MMS_ORDER_PROCESS where BILL_P_ID=@P_ID", new { P_ID = id });
                DbHelper.Execute("delete from MMS_ORDER_BILL where P_ID=@P_ID", new { P_ID = id });
            }
        }

        /// <summary>
        /// 清单行加上所选工段（SectionID）的各道工序
        /// </summary>
        public void AddMmsOrderProcess(List<BomMaterialBill> bills, string orderPID)
        {
            foreach (BomMaterialBill bill in bills)
            {
                // For each line, inserts one process row for every process set up for its
                // SectionID, with keys from the database's uuid() and 0 for a missing order, hour
                // or cost. A section with no processes adds nothing, and a second call adds the
                // same processes again.
                DbHelper.Execute("insert into MMS_ORDER_PROCESS (P_ID, ORDER_ID, BILL_P_ID, SECTION_NAME, PROCESS_NAME, SEQ_NO, HOUR, HOUR_COST, REMARK)"
                    + " select uuid(), @ORDER_ID, @BILL_P_ID, s.SECTION_NAME, p.PROCESS_NAME, ifnull(sp.SEQ_NO,0), ifnull(sp.HOUR,0), ifnull(sp.HOUR_COST,0), sp.REMARK"
                    + " from BOM_SECTION_PROCESS sp join BOM_SECTION s on s.SECTION_ID=sp.SECTION_ID join BOM_PROCESS p on p.PROCESS_ID=sp.PROCESS_ID where sp.SECTION_ID=@SECTION_ID",
                    new { ORDER_ID = orderPID, BILL_P_ID = bill.P_ID, SECTION_ID = bill.SectionID });
            }
        }

        public void DeleteMmsOrderProcessDesign(string pID)
        {
            // Deletes one process row by its own key, not by the line it belongs to.
            DbHelper.Execute("delete from MMS_ORDER_PROCESS where P_ID=@P_ID", new { P_ID = pID });
        }

        /// <summary>
        /// 修改工序（给出的字段）
        /// </summary>
        /// <returns>1 成功</returns>
        public int UpdateProcess(MMS_ORDER_PROCESS process)
        {
            // Updates the process row keyed on P_ID and returns the affected row count.
            return DbHelper.Update("MMS_ORDER_PROCESS", process, "P_ID");
        }
    }
}
