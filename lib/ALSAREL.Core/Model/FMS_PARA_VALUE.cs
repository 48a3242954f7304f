/*
 * Estimation parameter value row that links an order line (ORDER_P_ID) and a parameter (PARA_P_ID)
 * to an entered value, with material details carried alongside.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 估算参数值 FMS_PARA_VALUE
    /// </summary>
    public partial class FMS_PARA_VALUE
    {
        public string P_ID { get; set; }

        public string ORDER_P_ID { get; set; }

        public string MATERIAL_NAME { get; set; }

        public string SPEC_DSCR { get; set; }

        public string TEXTURE_DSCR { get; set; }

        public double? MATERIAL_NUM { get; set; }

        public string ORDER_ID { get; set; }

        public string MATERIAL_ID { get; set; }

        public string PARA_P_ID { get; set; }

        /// <summary>
        /// The value is kept as text whatever the parameter is, so callers parse numbers
        /// themselves.
        /// </summary>
        public string PARA_VALUE { get; set; }

        public decimal? PRICE_NUM { get; set; }
    }
}
