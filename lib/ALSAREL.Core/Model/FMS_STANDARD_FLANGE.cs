/*
 * Standard flange row identified by STD_ID. Pressure and nominal size are strings, and diameter,
 * thickness and FLANGE_MFMCC are nullable decimals.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 标准法兰 FMS_STANDARD_FLANGE
    /// </summary>
    public partial class FMS_STANDARD_FLANGE
    {
        public string STD_ID { get; set; }

        /// <summary>
        /// 密封面型式
        /// </summary>
        public string FLANGE_MFMXS { get; set; }

        public string FLANGE_TYPE { get; set; }

        /// <summary>
        /// Kept as text, so matching on it compares strings, not numbers.
        /// </summary>
        public string PRESSURE { get; set; }

        public string NOMINAL_SIZE { get; set; }

        public decimal? FLANGE_DIAMETER { get; set; }

        public decimal? FLANGE_THICKNESS { get; set; }

        public decimal? FLANGE_MFMCC { get; set; }
    }
}
