namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工单（派工单）WIS_pg
    /// </summary>
    public class WIS_pg
    {
        public int pg_id { get; set; }

        public string pg_code { get; set; }
    }
}
