using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 物料清单行（订单行的物料清单 MMS_ORDER_BILL 展开后的一行）
    /// </summary>
    public partial class BomMaterialBill
    {
        /// <summary>
        /// 清单行ID
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单行ID
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 上级清单行ID（根行为空）
        /// </summary>
        public string PARENT_ID { get; set; }

        /// <summary>
        /// 上级物料编号（根行为空）
        /// </summary>
        public string PARENT_MATERIAL_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// 单位用量（相对上级物料）
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// 每件产品的需求数量（单位用量沿上级逐级相乘）
        /// </summary>
        public double? Amount { get; set; }

        /// <summary>
        /// 单价（库存的平均单价）
        /// </summary>
        public decimal? PRICE_NUM { get; set; }

        /// <summary>
        /// 是否有效：1 有效
        /// </summary>
        public decimal? ACTIVE_FLAG { get; set; }

        /// <summary>
        /// 是否新增：1 新增
        /// </summary>
        public decimal? NEW_FLAG { get; set; }

        /// <summary>
        /// 是否入库物料：1 是
        /// </summary>
        public decimal? INSTOCK_FLAG { get; set; }

        public decimal? SEQ_NO { get; set; }

        /// <summary>
        /// 物料的默认工段（标准物料结构）
        /// </summary>
        public string SectionID { get; set; }

        public string SectionName { get; set; }
    }
}
