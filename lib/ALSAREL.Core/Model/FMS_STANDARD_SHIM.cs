/*
 * Standard shim row identified by STD_ID. Every column is a string, including the sizes, so any
 * numeric use needs parsing.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 标准垫片 FMS_STANDARD_SHIM
    /// </summary>
    public partial class FMS_STANDARD_SHIM
    {
        public string STD_ID { get; set; }

        public string SHIM_MFMXS { get; set; }

        public string SHIM_SORT { get; set; }

        public string PRESSURE { get; set; }

        public string NOMINAL_SIZE { get; set; }

        public string PRESSURE_BM { get; set; }

        /// <summary>
        /// NOMINAL_D2 to NOMINAL_D4 and SHIM_D1 are text like the rest.
        /// </summary>
        public string NOMINAL_D2 { get; set; }

        public string NOMINAL_D3 { get; set; }

        public string NOMINAL_D4 { get; set; }

        public string SHIM_D1 { get; set; }
    }
}
