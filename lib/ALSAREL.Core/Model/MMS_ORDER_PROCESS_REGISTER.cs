using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工序登记 MMS_ORDER_PROCESS_REGISTER
    /// </summary>
    public partial class MMS_ORDER_PROCESS_REGISTER
    {
        public string P_ID { get; set; }

        /// <summary>
        /// 工序ID（MMS_ORDER_PROCESS.P_ID）
        /// </summary>
        public string PROCESS_P_ID { get; set; }

        public string REGISTER_CONTENT { get; set; }

        public DateTime REGISTER_DATE { get; set; }

        /// <summary>
        /// 登记人姓名
        /// </summary>
        public string REGISTER_USER { get; set; }

        /// <summary>
        /// 1 工序完成
        /// </summary>
        public decimal STATUS { get; set; }
    }
}
