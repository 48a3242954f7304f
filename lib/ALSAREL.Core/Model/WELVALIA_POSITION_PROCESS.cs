/*
 * Link row mapping a position (inspection station) by POSITION_ID to one process it is responsible
 * for.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 岗位（质检站）负责的工序
    /// </summary>
    public partial class WELVALIA_POSITION_PROCESS
    {
        public string P_ID { get; set; }

        public string POSITION_ID { get; set; }

        public string PROCESS_ID { get; set; }
    }
}
