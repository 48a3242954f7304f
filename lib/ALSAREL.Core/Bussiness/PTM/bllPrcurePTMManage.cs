/*
 * Supports purchase requests for after-sales spare parts by reading a task's parts as typed
 * objects and saving a request header with its detail lines.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PTM
{
    /// <summary>
    /// 售后备件的采购申请（PMS_APPLY_RECORD、PMS_APPLY_RECORD_DETAIL）
    /// </summary>
    public class bllPrcurePTMManage
    {
        public List<PTM_MATERIAL_BILL> getMaterialByTask(string taskID)
        {
            return DbHelper.ToList<PTM_MATERIAL_BILL>(DbHelper.Query("select * from PTM_MATERIAL_BILL where TASK_ID=@taskID order by CREATE_DATE", new { taskID }));
        }

        /// <summary>
        /// 保存采购申请及其明细
        /// </summary>
        public bool SavePcureNeedStardApply(string applyID, string subject, string userName, List<PMS_APPLY_RECORD_DETAIL> details)
        {
            // The header's CREATE_DATE comes from the application clock. Details are inserted as
            // given, with no APPLY_ID set from applyID here, and the method returns true once all
            // inserts run without an exception.
            DbHelper.Execute("insert into PMS_APPLY_RECORD (APPLY_ID, SUBJECT, APPLY_USER, CREATE_DATE) values (@applyID, @subject, @userName, @now)",
                new { applyID, subject, userName, now = DateTime.Now });
            foreach (PMS_APPLY_RECORD_DETAIL d in details)
                DbHelper.Insert("PMS_APPLY_RECORD_DETAIL", d);
            return true;
        }
    }
}
