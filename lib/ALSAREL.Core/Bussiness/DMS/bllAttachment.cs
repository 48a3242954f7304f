using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.DMS
{
    /// <summary>
    /// 附件业务类（DMS_ATTACHMENT）
    /// </summary>
    public partial class bllAttachment
    {
        /// <summary>
        /// 新增附件记录
        /// </summary>
        public void Add(DMS_ATTACHMENT a)
        {
            DbHelper.Insert("DMS_ATTACHMENT", a);
        }

        /// <summary>
        /// 把一个对象的附件改挂到另一个对象
        /// </summary>
        public void MoveToObject(string fromObjectId, string toObjectId)
        {
            DbHelper.Execute("update DMS_ATTACHMENT set OBJECT_ID=@toObjectId where OBJECT_ID=@fromObjectId", new { fromObjectId, toObjectId });
        }

        /// <summary>
        /// 取得一个附件；没有时返回 null
        /// </summary>
        public DMS_ATTACHMENT GetOne(string fileId)
        {
            return DbHelper.First<DMS_ATTACHMENT>(DbHelper.Query("select * from DMS_ATTACHMENT where FILE_ID=@FILE_ID", new { FILE_ID = fileId }));
        }

        /// <summary>
        /// 删除附件记录（文件由调用方删除）
        /// </summary>
        public bool Delete(DMS_ATTACHMENT a)
        {
            return DbHelper.Execute("delete from DMS_ATTACHMENT where FILE_ID=@FILE_ID", new { a.FILE_ID }) > 0;
        }

        /// <summary>
        /// 某对象某类型的附件，按上传顺序（FILE_ID、FILE_NAME、FILE_PATH、SEQ_NO、UPLOAD_DATE、上传人姓名 UPLOAD_USER_NAME）
        /// </summary>
        public DataTable GetTables(string objectId, int type)
        {
            string sql = "select a.FILE_ID, a.OBJECT_ID, a.OBJECT_TYPE, a.FILE_NAME, a.FILE_PATH, a.UPLOAD_USER, a.UPLOAD_DATE, a.SEQ_NO, "
                + "ifnull(u.USER_NAME, a.UPLOAD_USER) UPLOAD_USER_NAME from DMS_ATTACHMENT a left join WELVALIA_USERINFO u on u.USER_ID=a.UPLOAD_USER "
                + "where a.OBJECT_ID=@OBJECT_ID and a.OBJECT_TYPE=@OBJECT_TYPE order by a.SEQ_NO";
            return DbHelper.Query(sql, new { OBJECT_ID = objectId, OBJECT_TYPE = type });
        }
    }
}
