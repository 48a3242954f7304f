namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 附加属性功能 WELVALIA_APPEND_FUNCTION（一个功能一组附加属性）
    /// </summary>
    public class WELVALIA_APPEND_FUNCTION
    {
        /// <summary>
        /// 功能ID（页面上 wucAppendProperty 的 PROPERTY_FUNCTION_ID）
        /// </summary>
        public string PROPERTY_FUNCTION_ID { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string PROPERTY_FUCTION_NAME { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string PROPERTY_FUCTION_REMARK { get; set; }
    }
}
