/*
 * Link row mapping a position (inspection station) by POSITION_ID to one material category it
 * covers.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 岗位（质检站）负责的物料分类
    /// </summary>
    public partial class WELVALIA_POSITION_MATERIAL_SORT
    {
        public string P_ID { get; set; }

        public string POSITION_ID { get; set; }

        public string MATERIAL_SORT { get; set; }
    }
}
