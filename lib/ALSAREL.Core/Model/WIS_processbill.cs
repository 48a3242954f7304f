namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工艺路线工序 WIS_processbill
    /// </summary>
    public partial class WIS_processbill
    {
        /// <summary>
        /// 工序ID（自增）
        /// </summary>
        public int probill_id { get; set; }

        public int bomver_id { get; set; }

        public string material_id { get; set; }

        /// <summary>
        /// 工序（BOM_PROCESS）
        /// </summary>
        public string process_id { get; set; }

        /// <summary>
        /// 工序号
        /// </summary>
        public string process_code { get; set; }

        public string process_name { get; set; }

        public string process_dscr { get; set; }

        public string dept_id { get; set; }

        public string dept_name { get; set; }

        /// <summary>
        /// 单位工时
        /// </summary>
        public string hour { get; set; }

        /// <summary>
        /// 工时单位：小时、分钟、秒
        /// </summary>
        public string hourunit { get; set; }

        /// <summary>
        /// 标准工时（秒）
        /// </summary>
        public double standhour { get; set; }

        /// <summary>
        /// 是否必检：1 是
        /// </summary>
        public int ischeck { get; set; }

        /// <summary>
        /// 是否准备工序：1 是
        /// </summary>
        public int isprepare { get; set; }
    }
}
