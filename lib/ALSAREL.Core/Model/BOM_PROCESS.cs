/*
 * Describes one process step together with the department, by id and by name, that performs it.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 工序 BOM_PROCESS
    /// </summary>
    public partial class BOM_PROCESS
    {
        public string PROCESS_ID { get; set; }

        public string PROCESS_NAME { get; set; }

        public string PROCESS_DSCR { get; set; }

        public int? PROCESS_TYPE { get; set; }

        public string dept_id { get; set; }

        /// <summary>
        /// Kept next to dept_id rather than looked up from it.
        /// </summary>
        public string dept_name { get; set; }

        public string REMARK { get; set; }

        public string CREATE_USER { get; set; }

        public DateTime? CREATE_DATE { get; set; }

        public string MODIFY_USER { get; set; }

        public DateTime? MODIFY_DATE { get; set; }
    }
}
