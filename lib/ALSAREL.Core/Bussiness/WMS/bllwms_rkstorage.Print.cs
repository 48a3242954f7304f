/*
 * Print-page queries for production receipts (rktype 2), using the Columns fragment defined with
 * the rest of bllwms_rkstorage.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 生产入库单打印
    /// </summary>
    public partial class bllwms_rkstorage
    {
        /// <summary>
        /// 开单日期在 start 至 end（含）之间的生产入库单
        /// </summary>
        public DataTable FindPrintAll(string start, string end)
        {
            // The bound is the next midnight after END, so the whole end day is included; unlike
            // FindAll, there is no creator filter.
            return DbHelper.Query("select " + Columns + " where r.rktype=2 and r.createtime>=@START and r.createtime<date_add(@END, interval 1 day) order by r.createtime desc, r.rk_id desc",
                new { START = start, END = end });
        }

        /// <summary>
        /// 入库单的物料：MATERIAL_ID、MATERIAL_NAME、SPEC_DSCR、UNIT、STORAGE_NUM、remark
        /// </summary>
        public DataTable GetMATERIALRK(string rkcode)
        {
            // The left join keeps lines whose material has no BOM_MATERIAL row, with SPEC_DSCR and
            // UNIT null; lines come in receipt-date order, then by P_ID.
            return DbHelper.Query("select s.MATERIAL_ID, s.MATERIAL_NAME, m.SPEC_DSCR, m.UNIT, s.STORAGE_NUM, s.remark from wms_rkstorage r join WMS_STORAGE s on s.rk_id=r.rk_id "
                + "left join BOM_MATERIAL m on m.MATERIAL_ID=s.MATERIAL_ID where r.rkcode=@CODE order by s.STORAGE_DATE, s.P_ID", new { CODE = rkcode });
        }
    }
}
