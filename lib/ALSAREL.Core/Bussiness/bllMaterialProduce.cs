using System;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 产品物料清单：订单行的料单（MMS_ORDER_BILL）展开并计算每件用量
    /// </summary>
    public partial class bllMaterialProduce
    {
        /// <summary>
        /// 展开后的料单（根行的 PARENT_ID、PARENT_MATERIAL_ID 为空）
        /// </summary>
        public List<BomMaterialBill> MaterialBillList { get; private set; }

        /// <param name="materialId">产品编号（料单的根物料）</param>
        /// <param name="showFlag">显示开关</param>
        /// <param name="orderLinePID">订单行ID</param>
        /// <param name="mode">"不计算"：Amount 取单位用量，不逐级相乘</param>
        public bllMaterialProduce(string materialId, bool showFlag, string orderLinePID, string mode)
        {
            string sql = "select * from MMS_ORDER_BILL where ORDER_ID=@ORDER_ID order by SEQ_NO";
            MaterialBillList = DbHelper.ToList<BomMaterialBill>(DbHelper.Query(sql, new { ORDER_ID = orderLinePID }));
            Dictionary<string, BomMaterialBill> byId = MaterialBillList.Where(x => x.P_ID != null).ToDictionary(x => x.P_ID);
            foreach (BomMaterialBill line in MaterialBillList)
            {
                line.Amount = mode == "不计算" ? line.MATERIAL_NUM : Amount(line, byId, 0);
            }
        }

        /// <summary>
        /// 每件产品的用量：本行单位用量 × 各级上级的单位用量（根行为 1）
        /// </summary>
        private static double? Amount(BomMaterialBill line, Dictionary<string, BomMaterialBill> byId, int depth)
        {
            BomMaterialBill parent;
            if (string.IsNullOrEmpty(line.PARENT_ID) || depth > 50 || !byId.TryGetValue(line.PARENT_ID, out parent))
            {
                return string.IsNullOrEmpty(line.PARENT_ID) ? 1 : line.MATERIAL_NUM;
            }
            return line.MATERIAL_NUM * Amount(parent, byId, depth + 1);
        }
    }
}
