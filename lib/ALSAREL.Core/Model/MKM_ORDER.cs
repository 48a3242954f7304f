using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 销售订单 MKM_ORDER
    /// </summary>
    public class MKM_ORDER
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string ORDER_ID { get; set; }

        /// <summary>
        /// 批次号（发行生产通知单时生成）
        /// </summary>
        public string BATCH_CODE { get; set; }

        /// <summary>
        /// 项目编号
        /// </summary>
        public string PROJECT_ID { get; set; }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string PROJECT_NAME { get; set; }

        /// <summary>
        /// 状态：1 有效 0 作废
        /// </summary>
        public string STATUS { get; set; }

        /// <summary>
        /// 包装方式
        /// </summary>
        public string PACKING_TYPE { get; set; }

        /// <summary>
        /// 运输方式
        /// </summary>
        public string TRANSPORT_TYPE { get; set; }

        /// <summary>
        /// 客户
        /// </summary>
        public string CUSTOMER { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string CONTACTOR { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string TELPHONE { get; set; }

        /// <summary>
        /// 合同
        /// </summary>
        public string CONTRACT_ID { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }

        /// <summary>
        /// 产品备注
        /// </summary>
        public string PRODUCT_REMARK { get; set; }

        /// <summary>
        /// 流程实例
        /// </summary>
        public string APPINSTANCE_ID { get; set; }

        /// <summary>
        /// 设计人
        /// </summary>
        public string DESIGN_USER { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? ORDER_AMOUNT { get; set; }

        /// <summary>
        /// 设计类型：1 方案 2 标书
        /// </summary>
        public decimal? DESIGN_TYPE { get; set; }

        /// <summary>
        /// 计划交货日期
        /// </summary>
        public DateTime? PLAN_DELIVERY_DATE { get; set; }

        /// <summary>
        /// 发行标志：0 新建 1 已发行设计通知单 2 已发行生产通知单 4 直接发货
        /// </summary>
        public int? START_FLAG { get; set; }
    }
}
