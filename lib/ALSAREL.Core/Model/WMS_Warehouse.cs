/*
 * Holds one warehouse row: numeric id, code, name and remark. It also has the enable flag, where 0
 * means in use and 1 stopped, and who created and last updated the row, with the times.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 仓库（WMS_WAREHOUSE）
    /// </summary>
    public partial class WMS_Warehouse
    {
        public int Warehouse_id { get; set; }

        public string Warehouse_code { get; set; }

        public string Warehouse_name { get; set; }

        public string Warehouse_remark { get; set; }

        /// <summary>0 启用 1 停用</summary>
        public int enable { get; set; }

        public string create_user { get; set; }

        public DateTime create_date { get; set; }

        public string update_user { get; set; }

        public DateTime update_date { get; set; }
    }
}
