using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 成本项参数 FMS_PARA（PARA_TYPE 1 文本 2 选项 3 字段值 4 固定值）
    /// </summary>
    public partial class FMS_PARA
    {
        public string P_ID { get; set; }

        /// <summary>成本项</summary>
        public string ITEM_ID { get; set; }

        public string PARA_NAME { get; set; }

        public string PARA_TYPE { get; set; }

        /// <summary>选项 SQL 或存储过程 PROC(:A,:B)</summary>
        public string DATASOURCE { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }
    }
}
