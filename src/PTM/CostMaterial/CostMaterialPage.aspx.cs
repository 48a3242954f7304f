/*
 * Drives a two-grid page for after-sales tasks and the materials recorded against them.
 * StateAfterSaled lists tasks from getAfterSalesLess(4, 0). Picking a task calls show, which
 * stores its id in hidTask_id and fills gpAfterSaleMaterial with that task's material records. The
 * hidden field is shared state, so reloading the material store and deleting materials both depend
 * on show having run first. RepairRequest writes a task's stored row back with TASK_STATUS set to
 * 2 and refreshes the task list.
 */
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;

namespace ALSAREL.Site.PTM.CostMaterial
{
    public partial class CostMaterialPage : Page
    {
        bllDataHandle _bllDataHandle = new bllDataHandle();

        bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();
        /// <summary>
        /// 页面初始化
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Full loads fill the task list here. Ajax calls leave that to stateStore_ReadData.
            if (!X.IsAjaxRequest)
            {
                StateStoreData();
            }
        }

        protected void storeMaterial_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Reloads rebuild the material list for whichever task show last placed in hidTask_id.
            loadAfterSalesMaterialData(hidTask_id.Text);
        }

        [DirectMethod]
        public void DeleteMaterial(string values)
        {
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (records.Count() == 0)
            {
                return;
            }
            // Records are deleted by P_ID, the key each material record received when it was
            // added.
            List<string> li = new List<string>();
            foreach (Dictionary<string, string> d in records)
            {
                li.Add(d["P_ID"].ToString());

            }
            if (_bllHandleMaterial.delMaterialByID(li) > 0)
            {
                // Reloading the store runs storeMaterial_ReadData, which fetches the current
                // task's materials again.
                gpAfterSaleMaterial.GetStore().Reload();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }

        [DirectMethod]
        public void RepairRequest(string values)
        {
            // The task row is copied field by field so UpdateAfterSales receives a complete
            // record. With several rows the last one's values are sent, and with no rows an empty
            // PTM_TASK is sent.
            PTM_TASK pTM_TASK = new PTM_TASK();
            DataTable dt = _bllDataHandle.getAfterSalesOne(values);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                pTM_TASK.TASK_ID = dt.Rows[i]["TASK_ID"].ToString();
                // Only the status changes, to 2; every other field keeps its stored value.
                pTM_TASK.TASK_STATUS = 2;
                pTM_TASK.BODY_CODE = dt.Rows[i]["BODY_CODE"].ToString();
                pTM_TASK.CUSTOM_ID = dt.Rows[i]["CUSTOM_ID"].ToString();
                pTM_TASK.CUSTOM_CONTACTOR = dt.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                pTM_TASK.CUSTOM_TELPHONE = dt.Rows[i]["CUSTOM_TELPHONE"].ToString();
                pTM_TASK.MATERIAL_ID = dt.Rows[i]["MATERIAL_ID"].ToString();
                pTM_TASK.MATERIAL_NAME = dt.Rows[i]["MATERIAL_NAME"].ToString();
                pTM_TASK.BATCH_CODE = dt.Rows[i]["BATCH_CODE"].ToString();
                pTM_TASK.PROBLEM_DSCR = dt.Rows[i]["PROBLEM_DSCR"].ToString();

                pTM_TASK.REASON = dt.Rows[i]["REASON"].ToString();
                pTM_TASK.HANDLE_METHOD = dt.Rows[i]["HANDLE_METHOD"].ToString();
                pTM_TASK.HANDLE_RESULT = dt.Rows[i]["HANDLE_RESULT"].ToString();
                pTM_TASK.CUSTOMER_EVALUATION = dt.Rows[i]["CUSTOMER_EVALUATION"].ToString();
                // Convert.ToInt32 and Convert.ToDateTime throw on DBNull, so SATISFACTION_TYPE,
                // HANDLE_DATE, CREATE_DATE and GUARANTEE_FLAG must have values in the stored row.
                pTM_TASK.SATISFACTION_TYPE = Convert.ToInt32(dt.Rows[i]["SATISFACTION_TYPE"]);
                pTM_TASK.HANDLE_PERSON = dt.Rows[i]["HANDLE_PERSON"].ToString();
                pTM_TASK.HANDLE_DATE = Convert.ToDateTime(dt.Rows[i]["HANDLE_DATE"]);
                pTM_TASK.CREATE_USER = dt.Rows[i]["CREATE_USER"].ToString();
                pTM_TASK.CREATE_DATE = Convert.ToDateTime(dt.Rows[i]["CREATE_DATE"]);
                pTM_TASK.GUARANTEE_FLAG = Convert.ToInt32(dt.Rows[i]["GUARANTEE_FLAG"]);
                pTM_TASK.ORDER_ID = dt.Rows[i]["ORDER_ID"].ToString();

            }

            if (_bllDataHandle.UpdateAfterSales(pTM_TASK) > 0)
            {
                X.Msg.Alert("提示", "提交成功！").Show();
                // The task list is reloaded after both success and failure, so it always shows the
                // stored state.
                StateAfterSaled.GetStore().Reload();
            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
                StateAfterSaled.GetStore().Reload();
            }
        }

        protected void stateStore_ReadData(object sender, StoreReadDataEventArgs e)
        {
            StateStoreData();
        }

        private void StateStoreData()
        {
            Store store = StateAfterSaled.GetStore();
            store.DataSource = _bllDataHandle.getAfterSalesLess(4, 0);
            store.DataBind();
        }

        public void loadAfterSalesMaterialData(string Task_id)
        {
            Store store = gpAfterSaleMaterial.GetStore();
            store.DataSource = _bllHandleMaterial.getWMS_MATERIAL(Task_id);
            store.DataBind();
        }

        [DirectMethod]
        public void show(string value)
        {
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(value);
            if (records.Count() == 0)
            {
                return;
            }
            string Task_id = "";
            foreach (Dictionary<string, string> d in records)
            {
                // When several rows are sent, the TASK_ID of the last row is used.
                Task_id = d["TASK_ID"].ToString();

            }
            // The id is stored before loading, so later store reloads and deletions refer to the
            // same task.
            hidTask_id.Text = Task_id;
            loadAfterSalesMaterialData(Task_id);
        }
    }
}
