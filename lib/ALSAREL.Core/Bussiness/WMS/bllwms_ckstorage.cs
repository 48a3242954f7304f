/*
 * Outbound orders of every type: listing, loading, saving, deleting and confirming. Columns
 * already holds the from clause and user joins, so callers append only a where. Stock changes only
 * on confirmation: setCkStatus moves status from 0 to 1 and then posts each WMS_OUTBOUND line to
 * inventory as a negative amount through bllStorage.AddINVENTORY. Save chooses insert or update by
 * whether ck_id is 0.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 出库单（wms_ckstorage）：cktype 1 领料出库、2 产品出库、3 其他出库
    /// </summary>
    public partial class bllwms_ckstorage
    {
        /// <summary>
        /// Two user lookups, one for the creator and one for the recipient (ly_userid); each falls
        /// back to the raw id when no user row exists.
        /// </summary>
        private const string Columns = "c.ck_id, c.ckcode, c.cktype, c.status, c.pg_id, c.ll_id, c.createtime, c.createuser, ifnull(u.USER_NAME, c.createuser) as create_name, "
            + "c.note, c.custmer, c.ly_userid, ifnull(l.USER_NAME, c.ly_userid) as ly_username "
            + "from wms_ckstorage c left join WELVALIA_USERINFO u on u.USER_ID=c.createuser left join WELVALIA_USERINFO l on l.USER_ID=c.ly_userid";

        /// <summary>
        /// 用户在时间段内开的某类出库单
        /// </summary>
        public DataTable FindAll(string start, string end, string userId, int cktype)
        {
            // between includes both ends, so an end value with no time part stops at that day's
            // midnight.
            return DbHelper.Query("select " + Columns + " where c.createtime between @START and @END and c.createuser=@USER and c.cktype=@TYPE order by c.createtime desc, c.ck_id desc",
                new { START = start, END = end, USER = userId, TYPE = cktype });
        }

        /// <summary>
        /// 删除出库单（明细由调用方删除）
        /// </summary>
        public void Delete(int ck_id)
        {
            DbHelper.Execute("delete from wms_ckstorage where ck_id=@ID", new { ID = ck_id });
        }

        /// <summary>
        /// 确认出库：未确认的单据置为已确认，其明细数量从库存扣除；返回确认的单据数
        /// </summary>
        public int setCkStatus(int ck_id)
        {
            // Requiring status=0 makes confirmation happen once: a second call updates no row, and
            // stock is not deducted again.
            int result = DbHelper.Execute("update wms_ckstorage set status=1 where ck_id=@ID and status=0", new { ID = ck_id });
            if (result > 0)
            {
                bllStorage storage = new bllStorage();
                // The order's createuser is recorded as the user on each inventory change.
                wms_ckstorage ck = Find(ck_id);
                // Each line goes in negated, so an OUTBOUND_NUM of 5 reduces stock by 5. The
                // status update and the stock changes are separate statements.
                foreach (DataRow row in DbHelper.Query("select MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM from WMS_OUTBOUND where ck_id=@ID", new { ID = ck_id }).Rows)
                    storage.AddINVENTORY(row["MATERIAL_ID"].ToString(), row["MATERIAL_NAME"].ToString(), -Convert.ToDouble(row["OUTBOUND_NUM"]), ck.createuser);
            }
            // 1 when the order was confirmed by this call; 0 when it was already confirmed or does
            // not exist.
            return result;
        }

        /// <summary>
        /// 出库单；没有的备注、客户为空串（打印页直接取其文本）
        /// </summary>
        public wms_ckstorage Find(int ck_id)
        {
            return DbHelper.First<wms_ckstorage>(DbHelper.Query("select ck_id, ckcode, cktype, status, pg_id, ll_id, createuser, createtime, ifnull(custmer,'') as custmer, ly_userid, ifnull(note,'') as note from wms_ckstorage where ck_id=@ID", new { ID = ck_id }));
        }

        public wms_ckstorage FindFromCkcode(string ckcode)
        {
            // Unlike Find, select * leaves custmer and note null when they are unset.
            return DbHelper.First<wms_ckstorage>(DbHelper.Query("select * from wms_ckstorage where ckcode=@CODE", new { CODE = ckcode }));
        }

        public DataTable Findbyckcode(string ckcode)
        {
            return DbHelper.Query("select " + Columns + " where c.ckcode=@CODE", new { CODE = ckcode });
        }

        /// <summary>
        /// 保存出库单：ck_id 为 0 时新增，否则修改；返回影响行数
        /// </summary>
        public int Save(wms_ckstorage m)
        {
            // A new row is inserted with the fields m carries; m.ck_id is not updated afterwards.
            if (m.ck_id == 0)
                return DbHelper.Execute("insert into wms_ckstorage (ckcode, cktype, status, pg_id, ll_id, createuser, createtime, custmer, ly_userid, note) "
                    + "values (@ckcode, @cktype, @status, @pg_id, @ll_id, @createuser, @createtime, @custmer, @ly_userid, @note)", m);
            // cktype, status, pg_id and ll_id are not changed by an update.
            return DbHelper.Execute("update wms_ckstorage set ckcode=@ckcode, createuser=@createuser, createtime=@createtime, custmer=@custmer, ly_userid=@ly_userid, note=@note "
                + "where ck_id=@ck_id", m);
        }
    }
}
