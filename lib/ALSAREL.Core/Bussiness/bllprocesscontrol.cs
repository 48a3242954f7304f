/*
 * Lists in-house materials for process-route maintenance and passes route records to a new
 * bllProcessBill instance on each save or update call.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工艺路线维护（WIS_processbill）：可建 BOM 与工艺的自制物料
    /// </summary>
    public class bllprocesscontrol
    {
        /// <summary>
        /// 自制物料
        /// </summary>
        public DataTable Getwismaterial()
        {
            // Filters on the description text '自制', not on the source code.
            return DbHelper.Query("select MATERIAL_ID, MATERIAL_NAME, MATERIAL_DSCR, SPEC_DSCR, TEXTURE_DSCR, MATERIAL_TYPE_DSCR, UNIT from BOM_MATERIAL "
                + "where MATERIAL_RESOURCE_DSCR='自制' order by MATERIAL_ID");
        }

        public void saveprocessbill(WIS_processbill m)
        {
            new bllProcessBill().AddProcessBillnew(m);
        }

        public void updateprocessbill(WIS_processbill m)
        {
            new bllProcessBill().UpdateCost(m);
        }
    }
}
