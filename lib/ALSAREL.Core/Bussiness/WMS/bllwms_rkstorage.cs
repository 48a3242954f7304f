/*
 * Inbound orders of every type and their WMS_STORAGE lines: listing, loading, saving, deleting and
 * confirming. Columns carries the from clause and user joins, so callers add only a where. Stock
 * changes only on confirmation: setRkStatus moves status from 0 to 1 and posts each line's
 * STORAGE_NUM to inventory through bllStorage.AddINVENTORY. Save inserts when rk_id is 0 and then
 * reads the new id back by rkcode, so later line inserts can use m.rk_id.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 入库单（wms_rkstorage）：rktype 1 采购入库、2 生产入库、3 物料退库、4 其他入库
    /// </summary>
    public partial class bllwms_rkstorage
    {
        /// <summary>
        /// Creator and purchaser (cg_userid) are looked up separately; each falls back to the raw
        /// id when no user row exists.
        /// </summary>
        private const string Columns = "r.rk_id, r.rkcode, r.rktype, r.status, r.pg_id, r.createtime, r.createuser_id, ifnull(u.USER_NAME, r.createuser_id) as create_name, "
            + "r.note, r.custmer, r.cgtime, r.cg_userid, ifnull(c.USER_NAME, r.cg_userid) as cg_username, r.rk_userid, r.SYNC_STATUS "
            + "from wms_rkstorage r left join WELVALIA_USERINFO u on u.USER_ID=r.createuser_id left join WELVALIA_USERINFO c on c.USER_ID=r.cg_userid";

        /// <summary>
        /// 用户在时间段内开的某类入库单
        /// </summary>
        public DataTable FindAll(string start, string end, string userId, int rktype)
        {
            // between includes both ends.
            return DbHelper.Query("select " + Columns + " where r.createtime between @START and @END and r.createuser_id=@USER and r.rktype=@TYPE order by r.createtime desc, r.rk_id desc",
                new { START = start, END = end, USER = userId, TYPE = rktype });
        }

        /// <summary>
        /// 用户在时间段内的生产入库单及其物料（end 为次日零点）
        /// </summary>
        public DataTable FindAllN(string start, string end, string userId)
        {
            // The left join returns one row per material line; a receipt with no lines appears
            // once with null material fields. end is trimmed because it is compared with < as an
            // exact bound.
            return DbHelper.Query("select r.rk_id, r.rkcode, r.pg_id, r.createtime, r.SYNC_STATUS, s.MATERIAL_ID, s.MATERIAL_NAME, s.STORAGE_NUM "
                + "from wms_rkstorage r left join WMS_STORAGE s on s.rk_id=r.rk_id where r.rktype=2 and r.createtime>=@START and r.createtime<@END and r.createuser_id=@USER "
                + "order by r.createtime desc", new { START = start, END = end.Trim(), USER = userId });
        }

        /// <summary>
        /// 删除入库单及其明细
        /// </summary>
        public void Delete(int rk_id)
        {
            // Lines are removed first, then the header, so no line is left pointing at a deleted
            // rk_id.
            DbHelper.Execute("delete from WMS_STORAGE where rk_id=@ID", new { ID = rk_id });
            DbHelper.Execute("delete from wms_rkstorage where rk_id=@ID", new { ID = rk_id });
        }

        /// <summary>
        /// 确认入库：未确认的单据置为已确认，其明细数量计入库存；返回确认的单据数
        /// </summary>
        public int setRkStatus(int rk_id)
        {
            // Requiring status=0 makes confirmation happen once; a repeat call updates nothing and
            // adds no stock.
            int result = DbHelper.Execute("update wms_rkstorage set status=1 where rk_id=@ID and status=0", new { ID = rk_id });
            if (result > 0)
            {
                bllStorage storage = new bllStorage();
                wms_rkstorage rk = Find(rk_id);
                // Quantities are added as positive amounts under the receipt's createuser_id; the
                // status update and the stock changes are separate statements.
                foreach (DataRow row in DbHelper.Query("select MATERIAL_ID, MATERIAL_NAME, STORAGE_NUM from WMS_STORAGE where rk_id=@ID", new { ID = rk_id }).Rows)
                    storage.AddINVENTORY(row["MATERIAL_ID"].ToString(), row["MATERIAL_NAME"].ToString(), Convert.ToDouble(row["STORAGE_NUM"]), rk.createuser_id);
            }
            // 1 when confirmed by this call, 0 when already confirmed or missing.
            return result;
        }

        public wms_rkstorage Find(int rk_id)
        {
            return DbHelper.First<wms_rkstorage>(DbHelper.Query("select * from wms_rkstorage where rk_id=@ID", new { ID = rk_id }));
        }

        /// <summary>
        /// 按单号取入库单（含开单人、采购员姓名）
        /// </summary>
        public DataTable Findbyrkcode(string rkcode)
        {
            return DbHelper.Query("select " + Columns + " where r.rkcode=@CODE", new { CODE = rkcode });
        }

        /// <summary>
        /// 保存入库单：rk_id 为 0 时新增并写回新编号，否则修改；返回影响行数
        /// </summary>
        public int Save(wms_rkstorage m)
        {
            if (m.rk_id == 0)
            {
                // The insert does not write rk_id; the next statement recovers it.
                int count = DbHelper.Execute("insert into wms_rkstorage (rkcode, rktype, status, pg_id, createuser_id, createtime, custmer, cg_userid, cgtime, rk_userid, note) "
                    + "values (@rkcode, @rktype, @status, @pg_id, @createuser_id, @createtime, @custmer, @cg_userid, @cgtime, @rk_userid, @note)", m);
                // Reading the id back by rkcode relies on the code naming only the new row.
                m.rk_id = Convert.ToInt32(DbHelper.Scalar("select rk_id from wms_rkstorage where rkcode=@CODE", new { CODE = m.rkcode }));
                return count;
            }
            // rktype, status, pg_id and rk_userid are not changed by an update.
            return DbHelper.Execute("update wms_rkstorage set rkcode=@rkcode, createuser_id=@createuser_id, createtime=@createtime, custmer=@custmer, cg_userid=@cg_userid, "
                + "cgtime=@cgtime, note=@note where rk_id=@rk_id", m);
        }
    }
}
