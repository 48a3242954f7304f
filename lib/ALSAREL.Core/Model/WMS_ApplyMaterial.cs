/*
 * Material requisition header for a plan, batch and product, whose status shows whether issuing is
 * still in progress.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 领料申请 WMS_ApplyMaterial（status 0 领料中 1 已完成）
    /// </summary>
    public class WMS_ApplyMaterial
    {
        public string GUID { get; set; }

        /// <summary>
        /// status is an int, so values other than 0 and 1 are not rejected here.
        /// </summary>
        public int status { get; set; }

        public string pplan_code { get; set; }

        public string batch_code { get; set; }

        public string pg_material_id { get; set; }

        public string pg_material_name { get; set; }

        public int pg_num { get; set; }

        public DateTime create_time { get; set; }

        /// <summary>
        /// bom_version is a string copy of the version text.
        /// </summary>
        public string bom_version { get; set; }
    }
}
