/*
 * Inspection-plan row holding plain data only.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 检验方案
    /// </summary>
    public partial class QMS_ANALYSIS
    {
        public string P_ID { get; set; }

        public string ANALYSIS_ID { get; set; }

        public string ANALYSIS_NAME { get; set; }

        /// <summary>
        /// ANALYSIS_TYPE is nullable and its codes are not defined here, so null means unset.
        /// </summary>
        public int? ANALYSIS_TYPE { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }
    }
}
