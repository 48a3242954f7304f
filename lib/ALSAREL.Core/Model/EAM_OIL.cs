using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 油品 EAM_OIL
    /// </summary>
    public class EAM_OIL
    {
        /// <summary>
        /// 油品编号
        /// </summary>
        public string OIL_ID { get; set; }

        /// <summary>
        /// 油品名称
        /// </summary>
        public string OIL_NAME { get; set; }

        /// <summary>
        /// 油品类型
        /// </summary>
        public int OIL_TYPE { get; set; }

        /// <summary>
        /// 用途
        /// </summary>
        public int OIL_USEWAY { get; set; }

        /// <summary>
        /// 牌号
        /// </summary>
        public string OIL_RANK { get; set; }

        /// <summary>
        /// 生产厂家
        /// </summary>
        public string MANUFACTURER { get; set; }

        /// <summary>
        /// 供应商
        /// </summary>
        public string SUPPLIER { get; set; }

        /// <summary>
        /// 出厂编号
        /// </summary>
        public string MANUFACTURING_NO { get; set; }

        /// <summary>
        /// 出厂日期
        /// </summary>
        public DateTime PRODUCTION_DATE { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string OIL_SPEC { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal OIL_PRICE { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CREATE_DATE { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int OIL_SEQ { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string OIL_DESC { get; set; }
    }
}
