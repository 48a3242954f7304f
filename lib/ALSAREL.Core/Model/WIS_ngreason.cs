namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 不良原因 WIS_ngreason
    /// </summary>
    public class WIS_ngreason
    {
        /// <summary>
        /// 不良原因ID（自增）
        /// </summary>
        public int ng_id { get; set; }

        /// <summary>
        /// 编号（数字）
        /// </summary>
        public string ngcode { get; set; }

        /// <summary>
        /// 不良原因
        /// </summary>
        public string ngreason { get; set; }
    }
}
