using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 订单物料清单设计（设计BOM：订单行的物料清单 MMS_ORDER_BILL）
    /// </summary>
    public partial class bllMaterialBillDesign
    {
        /// <summary>
        /// 订单行（或生产任务）某清单行的工序
        /// </summary>
        public DataTable GetMmsOrderProcess(string orderPID, object x, string billPID)
        {
            return DbHelper.Query("select * from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID and BILL_P_ID=@BILL_P_ID order by SEQ_NO",
                new { ORDER_ID = orderPID, BILL_P_ID = billPID });
        }

        public MMS_ORDER_BILL GetMaterialBillDesign(string pId)
        {
            return DbHelper.First<MMS_ORDER_BILL>(DbHelper.Query("select * from MMS_ORDER_BILL where P_ID=@ID", new { ID = pId }));
        }

        public void UpdateOneBill(MMS_ORDER_BILL bill)
        {
            DbHelper.Update("MMS_ORDER_BILL", bill, "P_ID");
        }

        /// <summary>
        /// 行的物料替换后：其下级行的上级物料改为新物料
        /// </summary>
        public void UpdateBillAfterReplace(string materialId, string materialName, string billPId, string orderId)
        {
            DbHelper.Execute("update MMS_ORDER_BILL set PARENT_MATERIAL_ID=@MATERIAL where PARENT_ID=@P_ID", new { MATERIAL = materialId, P_ID = billPId });
        }

        /// <summary>
        /// 清单行换成另一物料（名称、规格、材质取自物料主数据），其下级行的上级物料随之改
        /// </summary>
        /// <returns>更新的行数，物料不存在时为 0</returns>
        public int ReplaceOneBill(string billID, string materialID)
        {
            int count = DbHelper.Execute("update MMS_ORDER_BILL b join BOM_MATERIAL m on m.MATERIAL_ID=@MATERIAL set b.MATERIAL_ID=m.MATERIAL_ID, b.MATERIAL_NAME=m.MATERIAL_NAME,"
                + " b.SPEC_DSCR=m.SPEC_DSCR, b.TEXTURE_DSCR=m.TEXTURE_DSCR where b.P_ID=@P_ID", new { MATERIAL = materialID, P_ID = billID });
            if (count > 0) UpdateBillAfterReplace(materialID, null, billID, null);
            return count;
        }
    }
}