namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 新闻类型 WELVALIA_NEWS_TYPE（树，根为 100000）
    /// </summary>
    public class WELVALIA_NEWS_TYPE
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 上级类型ID
        /// </summary>
        public string PARENT_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        public string URL { get; set; }
    }
}
