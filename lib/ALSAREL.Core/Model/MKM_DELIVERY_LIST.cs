using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 出货指示明细 MKM_DELIVERY_LIST（同一出货单号为一次指示）
    /// </summary>
    public class MKM_DELIVERY_LIST
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 出货单号
        /// </summary>
        public string DELIVERY_NO { get; set; }

        /// <summary>
        /// 销售订单号
        /// </summary>
        public string MKM_ORDER_ID { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
        public string BATCH_CODE { get; set; }

        /// <summary>
        /// 物料编码
        /// </summary>
        public string MATERIAL_ID { get; set; }

        /// <summary>
        /// 物料名称
        /// </summary>
        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// 规格型号
        /// </summary>
        public string SPEC_DSCR { get; set; }

        /// <summary>
        /// 材质
        /// </summary>
        public string TEXTURE_DSCR { get; set; }

        /// <summary>
        /// 来源行（订单行或备件）P_ID
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public double DELIVERY_NUM { get; set; }

        /// <summary>
        /// 类别：1 产品 2 备件 100 售后备件
        /// </summary>
        public int DELIVERY_TYPE { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        /// <summary>
        /// 指示人
        /// </summary>
        public string INSTRUCT_USER { get; set; }

        /// <summary>
        /// 指示时间
        /// </summary>
        public DateTime INTRUCT_DATE { get; set; }
    }
}
