namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 附加属性值 WELVALIA_APPENDPROPERTY_INSTANCE（每条记录每个属性一行）
    /// </summary>
    public class WELVALIA_APPENDPROPERTY_INSTANCE
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string PROPERTYINSTANCE_ID { get; set; }

        /// <summary>
        /// 属性ID
        /// </summary>
        public string PROPERTY_ID { get; set; }

        /// <summary>
        /// 记录主键（如用户ID）
        /// </summary>
        public string PROPERTYINSTANCE_KEY { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        public string PROPERTYINSTANCE_VALUE { get; set; }
    }
}
