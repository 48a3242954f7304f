namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 日志类型 WELVALIA_LOG_TYPE（树，根为 100000）
    /// </summary>
    public class WELVALIA_LOG_TYPE
    {
        /// <summary>
        /// 类型编码（如 101）
        /// </summary>
        public decimal TYPE_ID { get; set; }

        /// <summary>
        /// 上级类型编码
        /// </summary>
        public decimal PARENT_TYPE_ID { get; set; }

        /// <summary>
        /// 类型名称
        /// </summary>
        public string TYPE_NAME { get; set; }
    }
}
