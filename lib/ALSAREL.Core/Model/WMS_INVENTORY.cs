using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 库存 WMS_INVENTORY
    /// </summary>
    public partial class WMS_INVENTORY
    {
        public string MATERIAL_ID { get; set; }

        /// <summary>
        /// 已分配（预约）量
        /// </summary>
        public double? DISTRIBUTE_NUM { get; set; }
    }
}
