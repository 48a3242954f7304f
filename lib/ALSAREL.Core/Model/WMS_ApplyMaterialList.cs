/*
 * Requisition detail line for one material, holding a total and the amount still drawable.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 领料申请明细 WMS_ApplyMaterialList（current_num 尚可领数量）
    /// </summary>
    public class WMS_ApplyMaterialList
    {
        public string Guid { get; set; }

        /// <summary>
        /// current_num is what may still be drawn, so with a total_num of 10 and 4 already issued
        /// it would read 6.
        /// </summary>
        public double current_num { get; set; }

        public string Parent_Guid { get; set; }

        public string material_id { get; set; }

        public string material_name { get; set; }

        public double total_num { get; set; }
    }
}
