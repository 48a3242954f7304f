/*
 * Holds one outbound stock order header: numeric id, code, the cktype kind and the 0/1 status. It
 * also has creator and time, plus pg_id, ll_id, custmer, ly_userid and a note.
 */
using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 出库单（wms_ckstorage）：cktype 1 领料出库 LLCK、2 产品出库 CPCK、3 其他出库 QTCK
    /// </summary>
    public class wms_ckstorage
    {
        public int ck_id { get; set; }

        public string ckcode { get; set; }

        public int cktype { get; set; }

        /// <summary>0 未确认 1 已确认</summary>
        public int status { get; set; }

        /// <summary>
        /// pg_id is nullable, so rows without it read back as null rather than 0.
        /// </summary>
        public int? pg_id { get; set; }

        public string ll_id { get; set; }

        public string createuser { get; set; }

        public DateTime createtime { get; set; }

        public string custmer { get; set; }

        public string ly_userid { get; set; }

        public string note { get; set; }
    }
}
