namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检验项目类型 WIS_checktype
    /// </summary>
    public class WIS_checktype
    {
        /// <summary>
        /// 检验项目ID（GUID）
        /// </summary>
        public string checktype_id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string typecode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string typename { get; set; }
    }
}
