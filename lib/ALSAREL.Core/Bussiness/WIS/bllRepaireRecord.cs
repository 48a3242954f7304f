/*
 * Manages rework records in WIS_repaireRecord, where status 0 means waiting for a rework order and
 * 1 means dispatched. Both lists share one query, joined to the source WIS_bg row for its codes,
 * and setStatus moves a record to 1.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WIS
{
    /// <summary>
    /// 返修单业务类（WIS_repaireRecord）
    /// </summary>
    public class bllRepaireRecord
    {
        /// <summary>
        /// The inner join drops records whose source_bg_id has no WIS_bg row; lists are oldest
        /// first by record_time.
        /// </summary>
        private const string List = "select r.guid, r.repaire_code, r.source_batch_code, r.repaire_num, r.status, r.new_batch_code, r.check_time, b.bg_code, b.pg_code, b.process_code, b.process_name, b.pg_material_name "
            + "from WIS_repaireRecord r join WIS_bg b on b.bg_id=r.source_bg_id where r.status=@status order by r.record_time";

        /// <summary>
        /// 待派返工单的返修单
        /// </summary>
        public DataTable getUnreleasedRecord()
        {
            return DbHelper.Query(List, new { status = 0 });
        }

        /// <summary>
        /// 已派返工单的返修单
        /// </summary>
        public DataTable getReleasedRecord()
        {
            return DbHelper.Query(List, new { status = 1 });
        }

        /// <summary>
        /// 返修单已派工：记下返工批次与派工人
        /// </summary>
        public void setStatus(string guid, string newBatchCode, string pgUserId)
        {
            // Sets status 1 whatever the current status, matching the record by guid.
            DbHelper.Execute("update WIS_repaireRecord set status=1, new_batch_code=@newBatchCode, pg_user_id=@pgUserId where guid=@guid", new { guid, newBatchCode, pgUserId });
        }

        public int Add(WIS_repaireRecord m)
        {
            // Returns whatever DbHelper.Insert returns for the new row.
            return DbHelper.Insert("WIS_repaireRecord", m);
        }
    }
}
