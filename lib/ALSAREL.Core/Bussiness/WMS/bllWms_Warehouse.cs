using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 仓库（WMS_WAREHOUSE）
    /// </summary>
    public partial class bllWms_Warehouse
    {
        /// <summary>
        /// 满足条件的仓库；where 为调用方给定的条件（如 " enable=0 "）
        /// </summary>
        public List<WMS_Warehouse> GetModelList(string where)
        {
            return DbHelper.ToList<WMS_Warehouse>(DbHelper.Query("select cast(WAREHOUSE_ID as signed) as Warehouse_id, WAREHOUSE_NAME as Warehouse_name from WMS_WAREHOUSE"
                + (string.IsNullOrEmpty(where) ? "" : " where " + where) + " order by WAREHOUSE_ID"));
        }
    }

    /// <summary>
    /// 库位
    /// </summary>
    public partial class bllWms_Position
    {
    }
}
