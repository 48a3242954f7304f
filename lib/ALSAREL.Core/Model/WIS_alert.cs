namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 异常（安灯）类型 WIS_alert
    /// </summary>
    public class WIS_alert
    {
        /// <summary>
        /// 异常类型ID（自增）
        /// </summary>
        public int alert_id { get; set; }

        /// <summary>
        /// 异常名称
        /// </summary>
        public string alert_type { get; set; }
    }
}
