using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 发货资料传递记录 MKM_FILE_TRANSFER_RECORD
    /// </summary>
    public class MKM_FILE_TRANSFER_RECORD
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
        /// 资料名称
        /// </summary>
        public string FILE_NAME { get; set; }

        /// <summary>
        /// 接收人
        /// </summary>
        public string RECEIVER { get; set; }

        /// <summary>
        /// 传递日期
        /// </summary>
        public DateTime? TRANSFER_DATE { get; set; }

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
        public DateTime CREATE_DATE { get; set; }
    }
}
