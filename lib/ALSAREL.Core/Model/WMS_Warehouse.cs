using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 仓库（WMS_WAREHOUSE）
    /// </summary>
    public partial class WMS_Warehouse
    {
        public int Warehouse_id { get; set; }

        public string Warehouse_name { get; set; }
    }
}
