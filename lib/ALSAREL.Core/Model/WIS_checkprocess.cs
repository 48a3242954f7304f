namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工序检验参数 WIS_checkprocess
    /// </summary>
    public class WIS_checkprocess
    {
        /// <summary>
        /// 参数ID（GUID）
        /// </summary>
        public string ckp_id { get; set; }

        /// <summary>
        /// 工序ID
        /// </summary>
        public int probill_id { get; set; }

        /// <summary>
        /// 检验项目
        /// </summary>
        public string typename { get; set; }

        public string typecode { get; set; }

        public string unit { get; set; }

        /// <summary>
        /// 上限
        /// </summary>
        public double? big { get; set; }

        /// <summary>
        /// 下限
        /// </summary>
        public double? small { get; set; }

        public string note { get; set; }

        /// <summary>
        /// 标准值
        /// </summary>
        public double? stdvalue { get; set; }
    }
}
