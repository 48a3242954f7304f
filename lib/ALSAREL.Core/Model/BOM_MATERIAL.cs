/*
 * Carries one BOM_MATERIAL row as settable properties. Several code fields have a _DSCR twin that
 * holds their text, and nullable types let empty values stay null.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料 BOM_MATERIAL
    /// </summary>
    public partial class BOM_MATERIAL
    {
        public string MATERIAL_ID { get; set; }

        public string MATERIAL_CODE { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string MATERIAL_DSCR { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string PARENT_MATERIAL_ID { get; set; }

        /// <summary>
        /// 物料来源：1 采购，3 自制
        /// </summary>
        public string MATERIAL_RESOURCE { get; set; }

        /// <summary>
        /// Getwismaterial filters on this text ('自制') rather than on the MATERIAL_RESOURCE code.
        /// </summary>
        public string MATERIAL_RESOURCE_DSCR { get; set; }

        /// <summary>
        /// 物料类型：1 原材料，2 半成品
        /// </summary>
        public string MATERIAL_TYPE { get; set; }

        /// <summary>
        /// Returned by Getwismaterial as the readable type.
        /// </summary>
        public string MATERIAL_TYPE_DSCR { get; set; }

        /// <summary>
        /// 物料分类（BOM_MATERIAL_SORT.SORT_ID）
        /// </summary>
        public string MATERIAL_SORT { get; set; }

        public string MATERIAL_SORT_DSCR { get; set; }

        public string MATERIAL_STATUS { get; set; }

        public string MATERIAL_STATUS_DSCR { get; set; }

        /// <summary>
        /// Read by the requisition queries together with MATERIAL_NAME and SPEC_DSCR.
        /// </summary>
        public string UNIT { get; set; }

        public string MATERIAL_LENGTH { get; set; }

        /// <summary>
        /// 是否入库物料：1 是，0 否
        /// </summary>
        public double? INSTOCK_FLAG { get; set; }

        public decimal? SEQ_NO { get; set; }

        public decimal? ABILITY_NUM { get; set; }

        /// <summary>
        /// 默认仓库
        /// </summary>
        public int Warehouse_id { get; set; }

        public double Inventory_min { get; set; }

        public double Inventory_max { get; set; }

        /// <summary>
        /// 同步到 WMS 的状态：2 成功，-1 失败
        /// </summary>
        public string SYNC_STATUS { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }
    }
}
