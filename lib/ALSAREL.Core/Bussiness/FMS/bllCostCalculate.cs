/*
 * Stores parameters (FMS_PARA) under a cost item and cost items (FMS_PRICE_ITEM) under a material.
 * Both save methods bind the row to its parent ID and update when the key is already stored.
 * Otherwise they insert the row with creation data, and any exception is turned into -1.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.FMS
{
    /// <summary>
    /// 成本计算：成本项参数
    /// </summary>
    public partial class bllCostCalculate
    {
        /// <summary>
        /// 成本项的参数
        /// </summary>
        public DataTable GetParaListByItemId(string itemId)
        {
            // Rows are listed in creation order, the same order the estimate queries in bllInvoice
            // use.
            return DbHelper.Query("select * from FMS_PARA where ITEM_ID=@itemId order by CREATE_DATE", new { itemId });
        }

        /// <summary>
        /// 新增（P_ID 为空或未保存）或修改成本项的参数，失败返回 -1
        /// </summary>
        public int SaveItemPara(FMS_PARA para, string userId, string itemId)
        {
            try
            {
                para.ITEM_ID = itemId;
                // Updates only when a P_ID is given and already stored; CREATE_USER and
                // CREATE_DATE then keep whatever the object holds.
                if (!string.IsNullOrEmpty(para.P_ID) && DbHelper.Scalar("select 1 from FMS_PARA where P_ID=@P_ID", new { para.P_ID }) != null)
                    return DbHelper.Update("FMS_PARA", para, "P_ID");
                // A given P_ID that is not stored is kept and inserted as is; only an empty one
                // gets a new GUID.
                if (string.IsNullOrEmpty(para.P_ID)) para.P_ID = Guid.NewGuid().ToString();
                para.CREATE_USER = userId;
                para.CREATE_DATE = DateTime.Now;
                return DbHelper.Insert("FMS_PARA", para);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 物料的成本项
        /// </summary>
        public DataTable GetItemListByMaterialId(string materialId)
        {
            return DbHelper.Query("select * from FMS_PRICE_ITEM where MATERIAL_ID=@materialId order by CREATE_DATE", new { materialId });
        }

        /// <summary>
        /// 新增（ITEM_ID 为空或未保存，无上级时挂在物料下）或修改物料的成本项，失败返回 -1
        /// </summary>
        public int SaveMaterialItem(FMS_PRICE_ITEM item, string userId, string materialId)
        {
            try
            {
                item.MATERIAL_ID = materialId;
                // A top-level item takes the material ID as its parent, which is how InitItemTree
                // hangs it directly under the material node.
                if (string.IsNullOrEmpty(item.PARENT_ID)) item.PARENT_ID = materialId;
                if (!string.IsNullOrEmpty(item.ITEM_ID) && DbHelper.Scalar("select 1 from FMS_PRICE_ITEM where ITEM_ID=@ITEM_ID", new { item.ITEM_ID }) != null)
                    return DbHelper.Update("FMS_PRICE_ITEM", item, "ITEM_ID");
                // Follows the same key rule as SaveItemPara: an existing ITEM_ID updates, an empty
                // one gets a GUID, and an unknown one is inserted as given.
                if (string.IsNullOrEmpty(item.ITEM_ID)) item.ITEM_ID = Guid.NewGuid().ToString();
                item.CREATE_USER = userId;
                item.CREATE_DATE = DateTime.Now;
                return DbHelper.Insert("FMS_PRICE_ITEM", item);
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
