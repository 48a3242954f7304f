/*
 * Maintains the list of after-sales cost items, ordered by SEQ_NO for display and dropdowns and
 * keyed by P_ID for edit, update and delete.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PTM
{
    /// <summary>
    /// 售后费用项目（PTM_COST_ITEM）
    /// </summary>
    public class bllHandleCostItem
    {
        public DataTable GetCostItem()
        {
            return DbHelper.Query("select * from PTM_COST_ITEM order by SEQ_NO");
        }

        /// <summary>
        /// 费用项目下拉：值为 P_ID
        /// </summary>
        public DataTable GetAllItemIdAndName()
        {
            return DbHelper.Query("select P_ID, ITEM_NAME from PTM_COST_ITEM order by SEQ_NO");
        }

        public DataTable GetEditCostItem(string pID)
        {
            return DbHelper.Query("select P_ID, PARENT_ITEM_ID, ITEM_ID, ITEM_NAME, SEQ_NO from PTM_COST_ITEM where P_ID=@pID", new { pID });
        }

        public int DelCostItem(string pID)
        {
            return DbHelper.Execute("delete from PTM_COST_ITEM where P_ID=@pID", new { pID });
        }

        /// <summary>
        /// 新增；失败返回 -100
        /// </summary>
        public int SaveCostItem(PTM_COST_ITEM model)
        {
            try
            {
                // Any exception from the insert is caught and mapped to -100, so callers can tell
                // a failure from a normal Insert result; the exception detail is not kept.
                return DbHelper.Insert("PTM_COST_ITEM", model);
            }
            catch (Exception)
            {
                return -100;
            }
        }

        public int UpdateCostItem(PTM_COST_ITEM model)
        {
            // Rows are matched on P_ID, which must be set on the model.
            return DbHelper.Update("PTM_COST_ITEM", model, "P_ID");
        }
    }
}
