/*
 * Holds one line of a stock receipt, filed under the receipt number in ORDER_ID. It carries the
 * material and its name, the two double quantities APPOINT_NUM and STORAGE_NUM, and when and by
 * whom the line was stored. It also has creator fields, a parent_GUID kept as a string and a ROWID
 * kept as a Guid, with no rules of its own.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 入库明细（WMS_STORAGE）：ORDER_ID 为入库单号
    /// </summary>
    public class WMS_STORAGE
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public int rk_id { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public double APPOINT_NUM { get; set; }

        public double STORAGE_NUM { get; set; }

        public DateTime STORAGE_DATE { get; set; }

        public string STORAGE_USER { get; set; }

        public string remark { get; set; }

        public string create_user_id { get; set; }

        public string create_user_name { get; set; }

        public string parent_GUID { get; set; }

        public Guid ROWID { get; set; }
    }
}
