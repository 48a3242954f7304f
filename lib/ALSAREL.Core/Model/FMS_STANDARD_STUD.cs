/*
 * Standard stud row identified by STD_ID. Only STUD_NUMBER is numeric, as a nullable decimal, and
 * the other fields are strings.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 标准螺柱 FMS_STANDARD_STUD
    /// </summary>
    public partial class FMS_STANDARD_STUD
    {
        public string STD_ID { get; set; }

        public string STUD_MFMXX { get; set; }

        public string STUD_SORT { get; set; }

        /// <summary>
        /// Has the same name and string type as FMS_STANDARD_FLANGE.FLANGE_TYPE.
        /// </summary>
        public string FLANGE_TYPE { get; set; }

        public string PRESSURE { get; set; }

        public string NOMINAL_SIZE { get; set; }

        public string STUD_DIAMETER { get; set; }

        public string STUD_LANG { get; set; }

        public decimal? STUD_NUMBER { get; set; }
    }
}
