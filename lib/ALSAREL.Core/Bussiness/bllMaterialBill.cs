/*
 * Reads and edits the standard material structure, where each BOM_MATERIAL_BILL line links a child
 * material to its parent material through PARENT_ID. Tree builds a whole structure: it starts with
 * a root row taken from BOM_MATERIAL, then asks GetMaterialSubBillListByParentMaterialID for each
 * level breadth-first. Three lookups find standard flanges, shims and studs by exact key. The
 * remaining methods read and write FMS_PARA_VALUE rows with code 'P_DQG' for one order line, and
 * SaveFPV chooses between update and insert depending on GetOneFPV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 物料结构（BOM）业务类（BOM_MATERIAL_BILL：PARENT_ID 为上级物料ID），及编码时查询的标准件、估算参数
    /// </summary>
    public partial class bllMaterialBill
    {
        /// <summary>
        /// Material name, spec, texture and unit come from BOM_MATERIAL through the join below; the
        /// trailing space keeps "from" separate.
        /// </summary>
        private const string BillColumns = "b.P_ID, b.PARENT_ID, b.MATERIAL_ID, m.MATERIAL_NAME, m.SPEC_DSCR, m.TEXTURE_DSCR, m.UNIT, b.FIGURE_NUMBER, "
            + "b.MATERIAL_NUM, b.ATTACHMENT_NUM, b.HEIRARCHY_TYPE, b.ACTIVE_FLAG, b.SEQ_NO, b.REMARK ";

        /// <summary>
        /// 直接子项
        /// </summary>
        public List<BomMaterialBill> GetMaterialSubBillListByParentMaterialID(string parentMaterialId)
        {
            // Returns one level only; rows whose material no longer exists still appear, with null
            // material fields, because of the left join.
            return DbHelper.ToList<BomMaterialBill>(DbHelper.Query("select " + BillColumns + "from BOM_MATERIAL_BILL b left join BOM_MATERIAL m on m.MATERIAL_ID=b.MATERIAL_ID "
                + "where b.PARENT_ID=@ID order by b.SEQ_NO", new { ID = parentMaterialId }));
        }

        /// <summary>
        /// 根行：物料本身（P_ID、PARENT_ID 为空），物料不存在时为 null
        /// </summary>
        public BomMaterialBill GetMaterialBillRoot(string materialId)
        {
            // The root has empty P_ID and PARENT_ID and is always active, so it can be told apart
            // from real structure lines.
            return DbHelper.First<BomMaterialBill>(DbHelper.Query("select '' as P_ID, '' as PARENT_ID, MATERIAL_ID, MATERIAL_NAME, 1 as ACTIVE_FLAG "
                + "from BOM_MATERIAL where MATERIAL_ID=@ID", new { ID = materialId }));
        }

        /// <summary>
        /// 整棵结构：根行加各级子项
        /// </summary>
        public List<BomMaterialBill> GetMaterialBillListByMaterialIDAll(string materialId)
        {
            return Tree(materialId, false);
        }

        /// <summary>
        /// 使用中（ACTIVE_FLAG=1）的各级子项及根行
        /// </summary>
        public List<BomMaterialBill> GetMaterialBillListByMaterialIDInStock(string materialId, string sectionId, string processId)
        {
            // Same as GetMaterialBillListByMaterialIDAll, except that inactive lines are dropped.
            return Tree(materialId, true);
        }

        /// <summary>
        /// 逐级展开（同一物料只展开一次，物料互为上级时不会无限循环）
        /// </summary>
        private List<BomMaterialBill> Tree(string materialId, bool activeOnly)
        {
            // An unknown material gives an empty list, not just a missing root row.
            List<BomMaterialBill> list = new List<BomMaterialBill>();
            BomMaterialBill root = GetMaterialBillRoot(materialId);
            if (root == null) return list;
            list.Add(root);
            // expanded holds the materials whose children were already asked for; the queue holds
            // the materials still waiting to be expanded.
            HashSet<string> expanded = new HashSet<string> { materialId };
            Queue<string> parents = new Queue<string>(expanded);
            while (parents.Count > 0)
            {
                // With activeOnly set, an inactive line is skipped and its material is not queued,
                // so its children are left out unless the same material also appears on an active
                // line.
                foreach (BomMaterialBill line in GetMaterialSubBillListByParentMaterialID(parents.Dequeue()).Where(x => !activeOnly || x.ACTIVE_FLAG == 1))
                {
                    list.Add(line);
                    // Every line is listed, but a material's children are fetched only the first
                    // time it is seen. Example: A has children B and C, and both have D, so D is
                    // listed twice but its children once; if A and B are each other's parent, the
                    // loop still ends.
                    if (expanded.Add(line.MATERIAL_ID)) parents.Enqueue(line.MATERIAL_ID);
                }
            }
            return list;
        }

        public BOM_MATERIAL_BILL GetMaterialBill(string pId)
        {
            // Returns the line with this P_ID, or null.
            return DbHelper.First<BOM_MATERIAL_BILL>(DbHelper.Query("select * from BOM_MATERIAL_BILL where P_ID=@ID", new { ID = pId }));
        }

        /// <summary>
        /// 保存结构行（无 P_ID 为新增，新增行为使用中），返回 P_ID，失败为 ""
        /// </summary>
        public string SaveMaterialBill(BOM_MATERIAL_BILL b)
        {
            int n;
            if (string.IsNullOrEmpty(b.P_ID))
            {
                // A new line gets a GUID in "N" format as its key; this happens before the insert,
                // so b carries the key back to the caller.
                b.P_ID = Guid.NewGuid().ToString("N");
                // The default applies only to inserts, and only when no flag was given; an
                // explicit 0 is kept.
                if (b.ACTIVE_FLAG == null) b.ACTIVE_FLAG = 1;
                n = DbHelper.Insert("BOM_MATERIAL_BILL", b);
            }
            else
            {
                n = DbHelper.Update("BOM_MATERIAL_BILL", b, "P_ID");
            }
            // Returns the key on success for both paths; "" means no row was written, for example
            // an update whose P_ID matched nothing.
            return n > 0 ? b.P_ID : "";
        }

        public void DeleteMaterialBill(string pId)
        {
            DbHelper.Execute("delete from BOM_MATERIAL_BILL where P_ID=@ID", new { ID = pId });
        }

        #region 标准件

        public FMS_STANDARD_FLANGE GetFMS_STANDARD_FLANGE(FMS_STANDARD_FLANGE key)
        {
            // Every key field must match exactly; returns the first such row, or null.
            return DbHelper.First<FMS_STANDARD_FLANGE>(DbHelper.Query("select * from FMS_STANDARD_FLANGE where STD_ID=@STD_ID and FLANGE_MFMXS=@FLANGE_MFMXS "
                + "and FLANGE_TYPE=@FLANGE_TYPE and PRESSURE=@PRESSURE and NOMINAL_SIZE=@NOMINAL_SIZE",
                new { key.STD_ID, key.FLANGE_MFMXS, key.FLANGE_TYPE, key.PRESSURE, key.NOMINAL_SIZE }));
        }

        public FMS_STANDARD_SHIM GetFMS_STANDARD_SHIM(FMS_STANDARD_SHIM key)
        {
            return DbHelper.First<FMS_STANDARD_SHIM>(DbHelper.Query("select * from FMS_STANDARD_SHIM where STD_ID=@STD_ID and SHIM_MFMXS=@SHIM_MFMXS "
                + "and SHIM_SORT=@SHIM_SORT and PRESSURE=@PRESSURE and NOMINAL_SIZE=@NOMINAL_SIZE",
                new { key.STD_ID, key.SHIM_MFMXS, key.SHIM_SORT, key.PRESSURE, key.NOMINAL_SIZE }));
        }

        public FMS_STANDARD_STUD GetFMS_STANDARD_STUD(FMS_STANDARD_STUD key)
        {
            return DbHelper.First<FMS_STANDARD_STUD>(DbHelper.Query("select * from FMS_STANDARD_STUD where STD_ID=@STD_ID and STUD_MFMXX=@STUD_MFMXX "
                + "and STUD_SORT=@STUD_SORT and FLANGE_TYPE=@FLANGE_TYPE and PRESSURE=@PRESSURE and NOMINAL_SIZE=@NOMINAL_SIZE",
                new { key.STD_ID, key.STUD_MFMXX, key.STUD_SORT, key.FLANGE_TYPE, key.PRESSURE, key.NOMINAL_SIZE }));
        }

        #endregion

        #region 估算参数

        /// <summary>
        /// 估算的一行（按行ID和订单行ID）
        /// </summary>
        public FMS_PARA_VALUE GetOneFPV(string pId, string orderPId)
        {
            // Only rows with PARA_CODE 'P_DQG' are seen; returns the row for this structure line
            // and order line, or null.
            return DbHelper.First<FMS_PARA_VALUE>(DbHelper.Query("select * from FMS_PARA_VALUE where PARA_P_ID=@P_ID and ORDER_P_ID=@ORDER and PARA_CODE='P_DQG'", new { P_ID = pId, ORDER = orderPId }));
        }

        /// <summary>
        /// 订单行的定签报（PARA_P_ID 为物料结构行）
        /// </summary>
        public List<FMS_PARA_VALUE> GetFPVList(string orderPid)
        {
            return DbHelper.ToList<FMS_PARA_VALUE>(DbHelper.Query("select * from FMS_PARA_VALUE where ORDER_P_ID=@orderPid and PARA_CODE='P_DQG'", new { orderPid }));
        }

        /// <summary>
        /// 各物料结构行最近一次的报价（code 如 "P_DQG"）
        /// </summary>
        public List<FMS_PARA_VALUE> GetLastDQG(string code)
        {
            // For each PARA_P_ID, keeps the rows whose CREATE_DATE equals that line's latest date
            // for this code. Example: dates 1-3 and 1-5 keep only the 1-5 row; two rows sharing
            // the latest date are both returned.
            return DbHelper.ToList<FMS_PARA_VALUE>(DbHelper.Query("select v.* from FMS_PARA_VALUE v where v.PARA_CODE=@code and v.CREATE_DATE="
                + "(select max(w.CREATE_DATE) from FMS_PARA_VALUE w where w.PARA_CODE=@code and w.PARA_P_ID=v.PARA_P_ID)", new { code }));
        }

        /// <summary>
        /// 保存订单行的一行定签报（按 ORDER_P_ID、PARA_P_ID，已有则更新；新行的规格、材质取自物料），返回影响行数
        /// </summary>
        public int SaveFPV(FMS_PARA_VALUE value)
        {
            // An existing row for the same structure line and order line is updated in place, and
            // its CREATE_DATE is set to now; no second row is added.
            if (GetOneFPV(value.PARA_P_ID, value.ORDER_P_ID) != null)
                return DbHelper.Execute("update FMS_PARA_VALUE set MATERIAL_NUM=@MATERIAL_NUM, PRICE_NUM=@PRICE_NUM, PARA_VALUE=@PARA_VALUE, CREATE_DATE=now() "
                    + "where PARA_P_ID=@PARA_P_ID and ORDER_P_ID=@ORDER_P_ID and PARA_CODE='P_DQG'", value);
            // This P_ID uses the default hyphenated GUID format, unlike the "N" keys used for
            // structure lines.
            value.P_ID = Guid.NewGuid().ToString();
            // Selecting from "(select 1) x" with left joins always yields exactly one row, so the
            // insert happens even when no structure line or material matches. Spec and texture
            // fall back to the material's only when the value's own fields are null. The material
            // is found through the structure line, or from PARA_P_ID itself used as a material ID
            // when no line has that P_ID.
            return DbHelper.Execute("insert into FMS_PARA_VALUE (P_ID, ORDER_P_ID, ORDER_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, MATERIAL_NUM, PRICE_NUM, PARA_P_ID, PARA_VALUE, PARA_CODE, CREATE_DATE) "
                + "select @P_ID, @ORDER_P_ID, @ORDER_ID, @MATERIAL_ID, @MATERIAL_NAME, ifnull(@SPEC_DSCR, m.SPEC_DSCR), ifnull(@TEXTURE_DSCR, m.TEXTURE_DSCR), @MATERIAL_NUM, @PRICE_NUM, @PARA_P_ID, @PARA_VALUE, 'P_DQG', now() "
                + "from (select 1) x left join BOM_MATERIAL_BILL b on b.P_ID=@PARA_P_ID left join BOM_MATERIAL m on m.MATERIAL_ID=ifnull(b.MATERIAL_ID, @PARA_P_ID)", value);
        }

        /// <summary>
        /// 删除订单行的一行定签报
        /// </summary>
        public void DeleteFPV(string paraPId, string orderPid)
        {
            DbHelper.Execute("delete from FMS_PARA_VALUE where PARA_P_ID=@paraPId and ORDER_P_ID=@orderPid and PARA_CODE='P_DQG'", new { paraPId, orderPid });
        }

        public void UpdateOneFPV(FMS_PARA_VALUE v)
        {
            // Writes the row keyed on its own P_ID, so the value must already carry the key of an
            // existing row.
            DbHelper.Update("FMS_PARA_VALUE", v, "P_ID");
        }

        #endregion
    }
}
