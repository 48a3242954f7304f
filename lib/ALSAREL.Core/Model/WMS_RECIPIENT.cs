/*
 * Holds one record of a special part being handed out. It stores the material, a quantity kept as
 * a double so it may be fractional, the receiving user, a remark, and who created the record and
 * when.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 专用件领用 WMS_RECIPIENT
    /// </summary>
    public class WMS_RECIPIENT
    {
        public string P_ID { get; set; }
        public string MATERIAL_ID { get; set; }
        public double NUM { get; set; }
        /// <summary>
        /// 领用人
        /// </summary>
        public string RECIPIENT_USER { get; set; }
        public string REMARK { get; set; }
        public string CREATE_USER { get; set; }
        public DateTime CREATE_DATE { get; set; }
    }
}
