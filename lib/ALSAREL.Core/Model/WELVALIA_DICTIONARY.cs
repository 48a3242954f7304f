namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 数据字典 WELVALIA_DICTIONARY（按 表、字段 分组的 编码/名称）
    /// </summary>
    public class WELVALIA_DICTIONARY
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 表编码（如 EAM_FAULT）
        /// </summary>
        public string TABLE_ID { get; set; }

        /// <summary>
        /// 表名称
        /// </summary>
        public string TABLE_NAME { get; set; }

        /// <summary>
        /// 字段编码（如 FAULT_LEVEL）
        /// </summary>
        public string COL_ID { get; set; }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string COL_NAME { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string CODE { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string NAME { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int? SEQ_NO { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }
    }
}
