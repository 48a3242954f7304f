/*
 * Plain data holder for one production section: its ID, name, description and remark, plus creator
 * and modifier audit fields whose dates may be null.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工段 BOM_SECTION
    /// </summary>
    public partial class BOM_SECTION
    {
        public string SECTION_ID { get; set; }

        public string SECTION_NAME { get; set; }

        public string SECTION_DSCR { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }
    }
}
