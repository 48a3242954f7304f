/*
 * Records special stock movements in WMS_SPECIAL_OPERATION and applies them to the material's
 * default-warehouse stock row. Inbound movements add to that row, and a dealType equal to the
 * outbound label subtracts from it.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.WMS
{
    /// <summary>
    /// 特殊出入库（WMS_SPECIAL_OPERATION）：入库加、出库减物料默认仓库的库存
    /// </summary>
    public partial class bllStorage
    {
        /// <summary>
        /// 日期在 start..end 的特殊出入库记录
        /// </summary>
        public DataTable GetSpecialOutofstorage(string start, string end)
        {
            // The full CREATE_DATE is compared against start and end exactly as they are given.
            return DbHelper.Query("select s.P_ID, s.REASON, s.MATERIAL_ID, s.MATERIAL_NAME, s.DEAL_TYPE, s.NUM, s.REMARK, s.CREATE_DATE, u.USER_NAME CREATE_USER_NAME "
                + "from WMS_SPECIAL_OPERATION s left join WELVALIA_USERINFO u on u.USER_ID=s.CREATE_USER where s.CREATE_DATE between @START and @END order by s.CREATE_DATE desc", new { START = start, END = end });
        }

        /// <summary>
        /// 记下特殊出入库并改库存（入库时没有库存行由 AddINVENTORY 新建）
        /// </summary>
        public bool SaveSpecialOutofstorage(string reason, string materialId, string materialName, string dealType, string num, string remark, string userId)
        {
            // The sign is applied to the parsed quantity. For example, num "3" with the outbound
            // type gives -3, and any other type gives +3. A non-numeric num throws.
            double n = double.Parse(num) * (dealType == "出库" ? -1 : 1);
            // An outbound movement returns false and writes nothing when it would take the
            // default-warehouse row below zero, for example AMOUNT 2 with n -3.
            if (n < 0 && DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                + "set i.AMOUNT=i.AMOUNT+@N where i.MATERIAL_ID=@MATERIAL and i.AMOUNT+@N>=0", new { N = n, MATERIAL = materialId }) == 0) return false;
            if (n > 0) DbHelper.Execute("update WMS_INVENTORY i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID and i.WAREHOUSE_ID=cast(m.Warehouse_id as char) "
                + "set i.AMOUNT=i.AMOUNT+@N where i.MATERIAL_ID=@MATERIAL", new { N = n, MATERIAL = materialId });
            // The log stores the unsigned quantity; the direction is kept in DEAL_TYPE.
            return DbHelper.Execute("insert into WMS_SPECIAL_OPERATION (P_ID, REASON, MATERIAL_ID, MATERIAL_NAME, DEAL_TYPE, NUM, REMARK, CREATE_USER, CREATE_DATE) values (uuid(), @REASON, @MATERIAL, @NAME, @TYPE, @NUM, @REMARK, @USER, now())",
                new { REASON = reason, MATERIAL = materialId, NAME = materialName, TYPE = dealType, NUM = double.Parse(num), REMARK = remark, USER = userId }) > 0;
        }

    }
}
