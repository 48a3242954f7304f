/*
 * Material reservation for a task order that pairs the needed quantity with the reserved amount
 * and the shortfall. All three are non-nullable doubles, so unset values read as 0.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 任务物料预约 MMS_ORDER_APPOINT
    /// </summary>
    public partial class MMS_ORDER_APPOINT
    {
        public string P_ID { get; set; }

        public string ORDER_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string REMARK { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public string UNIT { get; set; }

        public string BATCH_CODE { get; set; }

        /// <summary>
        /// 预约人姓名
        /// </summary>
        public string APPOINT_USER { get; set; }

        public double MATERIAL_NUM { get; set; }

        public double APPOINT_NUM { get; set; }

        /// <summary>
        /// This value is stored, not computed, and nothing here keeps it equal to MATERIAL_NUM
        /// minus APPOINT_NUM.
        /// </summary>
        public double LACK_NUM { get; set; }

        public DateTime APPOINT_DATE { get; set; }
    }
}
