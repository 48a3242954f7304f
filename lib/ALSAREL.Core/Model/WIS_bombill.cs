namespace ALSAREL.Core.Model
{
    /// <summary>
    /// BOM 组成 WIS_bombill（版本 bomver_id 下父物料 parent_id 的子物料）
    /// </summary>
    public class WIS_bombill
    {
        /// <summary>
        /// 组成ID（自增）
        /// </summary>
        public int bombill_id { get; set; }

        public int bomver_id { get; set; }

        /// <summary>
        /// 父物料
        /// </summary>
        public string parent_id { get; set; }

        /// <summary>
        /// 子物料
        /// </summary>
        public string material_id { get; set; }

        /// <summary>
        /// 组成数量
        /// </summary>
        public double single_num { get; set; }
    }
}
