/*
 * Queries for material picking (cktype 1): finding work orders that have requisitions, listing
 * issued picking orders, showing requisition lines with stock and remaining amounts, and feeding
 * the print pages. PgColumns and PgJoin are shared fragments. Because PgJoin is an inner join,
 * only work orders with at least one WIS_ll requisition appear, one row per requisition. The print
 * methods take lists that are already quoted, and InList turns an empty list into '' so each IN
 * clause stays valid.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 领料出库（cktype 1）：工单（WIS_pg）的领料申请（车间终端填写的 WIS_ll 及其明细 WIS_llm）
    /// </summary>
    public partial class bllwms_ckstorage
    {
        /// <summary>
        /// Ends in a space so PgJoin can follow directly; userinfo_username is filled from the
        /// order's pg_username.
        /// </summary>
        private const string PgColumns = "p.pg_id, p.pg_code, p.pg_time, p.pplan_code, p.batch_code, p.process_name, p.pg_material_id, p.pg_material_name, p.pg_num, "
            + "a.ll_id, a.ll_code, a.ll_userid, a.ll_date, p.pg_username as userinfo_username ";
        private const string PgJoin = "from WIS_pg p join WIS_ll a on a.pg_id=p.pg_id ";

        /// <summary>
        /// 有领料申请的工单；工单号、派工日期为空时不筛选
        /// </summary>
        public DataTable FindAllByPG(string pgCode, string date1, string date2)
        {
            // Null filters become "", and each "@X=''" test then turns that condition off. The
            // upper bound is the next midnight after D2, so orders dispatched at any time on the
            // D2 day are included.
            return DbHelper.Query("select " + PgColumns + PgJoin + "where (@CODE='' or p.pg_code like concat('%',@CODE,'%')) "
                + "and (@D1='' or p.pg_time>=@D1) and (@D2='' or p.pg_time<date_add(@D2, interval 1 day)) order by p.pg_time desc, p.pg_id desc",
                new { CODE = pgCode ?? "", D1 = date1 ?? "", D2 = date2 ?? "" });
        }

        /// <summary>
        /// 开单日期（及派工日期，空时不筛选）在范围内的领料出库单
        /// </summary>
        public DataTable FindCKByDate(string startBegin, string startEnd, string endBegin, string endEnd, string userId)
        {
            // The createtime range is inclusive at both ends and has no empty-value default. E2
            // uses <=, unlike FindAllByPG, so a bare date stops at that day's midnight. kgy falls
            // back to the raw user id when no user row matches.
            return DbHelper.Query("select c.ck_id, c.ckcode, c.createtime, ifnull(u.USER_NAME, c.createuser) as kgy, " + PgColumns + PgJoin
                + "join wms_ckstorage c on c.pg_id=p.pg_id and c.ll_id=a.ll_id left join WELVALIA_USERINFO u on u.USER_ID=c.createuser "
                + "where c.cktype=1 and c.createtime between @S1 and @S2 and (@E1='' or p.pg_time>=@E1) and (@E2='' or p.pg_time<=@E2) order by c.createtime desc",
                new { S1 = startBegin, S2 = startEnd, E1 = endBegin ?? "", E2 = endEnd ?? "" });
        }

        /// <summary>
        /// 工单
        /// </summary>
        public DataTable FindAllByPGDetail(string pg_id)
        {
            // Reads the single work order row, with no requisition join.
            return DbHelper.Query("select pg_id, pg_code, pplan_code, process_code, process_name, pg_material_id, pg_material_name, pg_num, pg_time, dept_name, pg_username "
                + "from WIS_pg where pg_id=@ID", new { ID = Utility.ToInt(pg_id) });
        }

        /// <summary>
        /// 领料申请的明细：申请数 sqnum、库存 invertnum、已领 out_num、尚可领 current_num
        /// </summary>
        public DataTable FindCKMaterialDetail(string ll_id, string userId)
        {
            // out_num adds up every WMS_OUTBOUND line for the requisition line, and invertnum adds
            // up every inventory row of the material. With ll_num 50 and 20 already issued,
            // current_num is 30.
            return DbHelper.Query("select l.llm_id, l.material_id as MATERIAL_ID, m.MATERIAL_NAME, l.ll_num as sqnum, "
                + "ifnull((select sum(i.AMOUNT) from WMS_INVENTORY i where i.MATERIAL_ID=l.material_id),0) as invertnum, l.out_num, l.ll_num-l.out_num as current_num "
                + "from (select l.*, ifnull((select sum(o.OUTBOUND_NUM) from WMS_OUTBOUND o where o.llm_id=l.llm_id),0) as out_num from WIS_llm l where l.ll_id=@ID) l "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=l.material_id order by l.seq", new { ID = ll_id });
        }

        /// <summary>
        /// 领料出库单的物料（本次出库 bcck）
        /// </summary>
        public DataTable FindCKMaterialDetail_2(string ck_id, string userId)
        {
            // bcck is the amount issued on this one order, which reads apart from the running
            // total in FindCKMaterialDetail.
            return DbHelper.Query("select llm_id, MATERIAL_ID, MATERIAL_NAME, OUTBOUND_NUM as bcck from WMS_OUTBOUND where ck_id=@ID order by MATERIAL_ID", new { ID = Utility.ToInt(ck_id) });
        }

        /// <summary>
        /// 打印：工单及其领料出库单；参数为页面拼好的 SQL IN 列表（'A','B'）
        /// </summary>
        public DataTable FindAllByPGPrint(string pgCodes, string ckCodes)
        {
            // The ckcode test sits in the ON clause, so work orders with no listed picking order
            // still print, with ckcode null.
            return DbHelper.Query("select c.ckcode, c.createtime, " + PgColumns + PgJoin + "left join wms_ckstorage c on c.pg_id=p.pg_id and c.ll_id=a.ll_id and c.ckcode in (" + InList(ckCodes) + ") "
                + "where p.pg_code in (" + InList(pgCodes) + ") order by p.pg_code");
        }

        public DataTable FindAllByPGDetailPrint(string pgCodes)
        {
            return DbHelper.Query("select pg_id, pg_code, pplan_code, process_name, pg_material_id, pg_material_name, pg_num, pg_time from WIS_pg where pg_code in (" + InList(pgCodes) + ") order by pg_code");
        }

        public DataTable FindCKMaterialDetailPrint(string ckCodes, string userId)
        {
            // ORDER_ID holds the picking order code here and is returned under the name ckcode.
            return DbHelper.Query("select o.ORDER_ID as ckcode, o.MATERIAL_ID, o.MATERIAL_NAME, o.OUTBOUND_NUM, o.OUTBOUND_DATE from WMS_OUTBOUND o where o.ORDER_ID in (" + InList(ckCodes) + ") order by o.ORDER_ID, o.MATERIAL_ID");
        }

        private static string InList(string list)
        {
            // An empty or null list gives in (''), not the invalid in ().
            return string.IsNullOrEmpty(list) ? "''" : list;
        }
    }
}
