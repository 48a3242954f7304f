using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 订单明细（订单行）MKM_ORDER_DETAIL
    /// </summary>
    public partial class MKM_ORDER_DETAIL
    {
        /// <summary>
        /// 订单行ID
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 产品（物料）编号
        /// </summary>
        public string MATERIAL_ID { get; set; }

        /// <summary>
        /// 订购数量
        /// </summary>
        public double? MATERIAL_NUM { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string MATERIAL_NAME { get; set; }

        /// <summary>
        /// 产品描述
        /// </summary>
        public string MATERIAL_DSCR { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string MODIFY_USER { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
