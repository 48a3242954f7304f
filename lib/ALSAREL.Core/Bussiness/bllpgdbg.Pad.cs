/*
 * Tablet lookups for a dispatch order's process documents and their attachments.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工单：平板检验查看工序文件
    /// </summary>
    public partial class bllpgdbg
    {
        /// <summary>
        /// 工单的物料、工序与该类工序文件（type：1 工艺图档 2 操作说明 3 检验说明，默认的优先；无文件时 prof_id 为 0）
        /// </summary>
        public DataTable Getwisprocess(string pgid, string type)
        {
            // The left join keeps the order row when no file of that type exists, giving prof_id
            // 0. Among several files the default one wins, then the highest prof_id, and limit 1
            // keeps only that one. An unknown pg_id returns no row.
            return DbHelper.Query("select g.pg_material_id, g.probill_id, ifnull(f.prof_id,0) as prof_id from WIS_pg g "
                + "left join WIS_processfile f on f.probill_id=g.probill_id and f.typeid=@type where g.pg_id=@pgid order by f.isdefault desc, f.prof_id desc limit 1", new { pgid, type });
        }

        /// <summary>
        /// 工序文件的附件（最后上传的）
        /// </summary>
        public DataTable Getwisproductfile(string objectId)
        {
            // All attachments are returned with the highest SEQ_NO first, so row 0 is the latest
            // upload.
            return DbHelper.Query("select FILE_PATH as file_path, FILE_ID as file_id, FILE_NAME as file_name from DMS_ATTACHMENT where OBJECT_ID=@objectId order by SEQ_NO desc", new { objectId });
        }
    }
}
