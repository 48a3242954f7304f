using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 入库单（wms_rkstorage）：rktype 1 采购入库 CGRK、2 生产入库 SCRK、3 物料退库 WLTK、4 其他入库 QTRK
    /// </summary>
    public class wms_rkstorage
    {
        public int rk_id { get; set; }

        public string rkcode { get; set; }

        public int rktype { get; set; }

        /// <summary>0 未确认 1 已确认</summary>
        public int status { get; set; }

        public int? pg_id { get; set; }

        public string createuser_id { get; set; }

        public DateTime createtime { get; set; }

        public string custmer { get; set; }

        public string cg_userid { get; set; }

        public DateTime? cgtime { get; set; }

        public string rk_userid { get; set; }

        public string note { get; set; }
    }
}
