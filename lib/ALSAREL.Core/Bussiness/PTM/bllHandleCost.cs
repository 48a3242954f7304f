/*
 * Reads and writes the cost lines recorded against after-sales tasks. AddPtmCost and
 * UpdAfterSaleCost forward to SavePtmCost and updateAfterSaleCost, so each write has one
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PTM
{
    /// <summary>
    /// 售后任务费用（PTM_TASK_COST）
    /// </summary>
    public class bllHandleCost
    {
        /// <summary>
        /// 任务单的费用，带费用项目名称
        /// </summary>
        public DataTable GetAfterSaleCost(string taskID)
        {
            // The left join keeps cost rows whose item no longer exists, with a null ITEM_NAME;
            // rows come in creation order.
            return DbHelper.Query("select c.*, i.ITEM_NAME from PTM_TASK_COST c left join PTM_COST_ITEM i on i.P_ID=c.ITEM_ID where c.TASK_ID=@taskID order by c.CREATE_DATE", new { taskID });
        }

        /// <summary>
        /// 一条费用（P_ID 为费用项目）
        /// </summary>
        public DataTable GetOfTaskAndItem(string costID)
        {
            // ITEM_ID is returned under the name P_ID; callers reading P_ID get the cost item, not
            // the cost row.
            return DbHelper.Query("select c.COST_NUM, c.ITEM_ID P_ID, c.START_DATE, c.END_DATE, c.COST_PERSON, c.CREATE_DATE, c.CREATE_USER from PTM_TASK_COST c where c.COST_ID=@costID", new { costID });
        }

        public int DelAfterSaleCost(List<string> costIDs)
        {
            int n = 0;
            foreach (string id in costIDs)
                n += DbHelper.Execute("delete from PTM_TASK_COST where COST_ID=@id", new { id });
            return n;
        }

        public int SavePtmCost(PTM_TASK_COST model)
        {
            return DbHelper.Insert("PTM_TASK_COST", model);
        }

        public int AddPtmCost(PTM_TASK_COST model)
        {
            return SavePtmCost(model);
        }

        /// <summary>
        /// 修改费用（任务单、创建人不变）
        /// </summary>
        public int updateAfterSaleCost(PTM_TASK_COST model)
        {
            // A null ITEM_ID keeps the stored item; the other four fields are overwritten as
            // given, while the task and creator columns are left unchanged.
            return DbHelper.Execute("update PTM_TASK_COST set ITEM_ID=coalesce(@ITEM_ID, ITEM_ID), COST_NUM=@COST_NUM, COST_PERSON=@COST_PERSON, START_DATE=@START_DATE, END_DATE=@END_DATE where COST_ID=@COST_ID",
                new { model.ITEM_ID, model.COST_NUM, model.COST_PERSON, model.START_DATE, model.END_DATE, model.COST_ID });
        }

        public int UpdAfterSaleCost(PTM_TASK_COST model)
        {
            return updateAfterSaleCost(model);
        }
    }
}
