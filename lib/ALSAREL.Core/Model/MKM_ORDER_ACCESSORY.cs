using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单备件 MKM_ORDER_ACCESSORY
    /// </summary>
    public class MKM_ORDER_ACCESSORY
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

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
        /// 数量
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 发货状态：0 未发 1 已下出货指示
        /// </summary>
        public int? STATUS { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }
    }
}
