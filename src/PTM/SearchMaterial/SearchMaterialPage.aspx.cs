/*
 * Lists the after-sales tasks returned by getAfterSalesLess(6, 0) and submits a chosen one to
 * bllAfterSaleProcess. The task grid is bound on the first full request and rebound on its store
 * reads. Selecting rows calls LoadMaterial to show that task's materials. RepairRequest rewrites
 * the task with status 3 and, only if the update succeeds, starts the process record keyed by the
 * task ID.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace ALSAREL.Site.PTM.SearchMaterial
{
    public partial class SearchMaterialPage : System.Web.UI.Page
    {
        #region 实例化部分
        private bllDataHandle _bllDataHandle = new bllDataHandle();
        private bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();
        #endregion

        #region 页面初加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax callbacks skip this initial bind; the grid then refreshes through
            // stateStore_ReadData.
            if (!X.IsAjaxRequest)
            {
                StateStoreData();

            }

        }

        #endregion

        #region StateStoreData方法
        //加载审批状态的工单信息
        private void StateStoreData()
        {
            Store store = this.StateAfterSaled.GetStore();
            // Binds straight to the grid's store, so the initial load and later reads give the
            // same rows.
            store.DataSource = _bllDataHandle.getAfterSalesLess(6, 0);
            store.DataBind();

        }
        #endregion

        #region stateStore_ReadData方法
        //重新工作业务数据
        protected void stateStore_ReadData(object sender, StoreReadDataEventArgs e)
        {
          
            StateStoreData();
        }
        #endregion

        #region LoadMaterial方法
        [DirectMethod]
        public void LoadMaterial(string values)
        {
            Dictionary<String, String>[] valArr = JSON.Deserialize<Dictionary<String, String>[]>(values);
            if (valArr.Count() == 0)
            {
                return;
            }
            String task_id = "";

            foreach (Dictionary<String, String> item in valArr)
            {
                // Only the last element's TASK_ID survives the loop. An empty array returns before
                // the grid is touched.
                task_id = item["TASK_ID"].ToString();

            }
            loadAfterSalesMaterialData(task_id);
        }
        #endregion

        #region loadAfterSalesMaterialData方法
        public void loadAfterSalesMaterialData(string Task_id)
        {
            Store store = this.gpAfterSaleMaterial.GetStore();
            store.DataSource = _bllHandleMaterial.getWMS_MATERIAL(Task_id);
            store.DataBind();

        }
        #endregion

        #region 工单修改提交方法
        //快速工单修改之后的发布工单方法
        [DirectMethod]
        public void RepairRequest(string values)
        {
            PTM_TASK ptm_task = new PTM_TASK();
            DataTable ds = new DataTable();
            // values is the bare task ID. The columns of the last returned row are copied onto one
            // PTM_TASK.
            ds = _bllDataHandle.getAfterSalesOne(values);
            for (var i = 0; i < ds.Rows.Count; i++)
            {
                ptm_task.TASK_ID = ds.Rows[i]["TASK_ID"].ToString();
                // Same copy as AuditPostPage.RepairRequest, except for status 3 and the DBNull
                // guards below.
                ptm_task.TASK_STATUS = 3;
                ptm_task.BODY_CODE = ds.Rows[i]["BODY_CODE"].ToString();
                ptm_task.CUSTOM_ID = ds.Rows[i]["CUSTOM_ID"].ToString();
                ptm_task.CUSTOM_CONTACTOR = ds.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                ptm_task.CUSTOM_TELPHONE = ds.Rows[i]["CUSTOM_TELPHONE"].ToString();
                ptm_task.MATERIAL_ID = ds.Rows[i]["MATERIAL_ID"].ToString();
                ptm_task.MATERIAL_NAME = ds.Rows[i]["MATERIAL_NAME"].ToString();
                ptm_task.BATCH_CODE = ds.Rows[i]["BATCH_CODE"].ToString();
                ptm_task.PROBLEM_DSCR = ds.Rows[i]["PROBLEM_DSCR"].ToString();
                ptm_task.REASON = ds.Rows[i]["REASON"].ToString();
                ptm_task.HANDLE_METHOD = ds.Rows[i]["HANDLE_METHOD"].ToString();
                ptm_task.HANDLE_RESULT = ds.Rows[i]["HANDLE_RESULT"].ToString();
                ptm_task.CUSTOMER_EVALUATION = ds.Rows[i]["CUSTOMER_EVALUATION"].ToString();
                // A NULL satisfaction type or handle date leaves the PTM_TASK default in place
                // instead of throwing. CREATE_DATE and GUARANTEE_FLAG have no such guard.
                if (ds.Rows[i]["SATISFACTION_TYPE"] != DBNull.Value) ptm_task.SATISFACTION_TYPE = Convert.ToInt32(ds.Rows[i]["SATISFACTION_TYPE"]);
                ptm_task.HANDLE_PERSON = ds.Rows[i]["HANDLE_PERSON"].ToString();
                if (ds.Rows[i]["HANDLE_DATE"] != DBNull.Value) ptm_task.HANDLE_DATE = Convert.ToDateTime(ds.Rows[i]["HANDLE_DATE"]);
                ptm_task.CREATE_USER = ds.Rows[i]["CREATE_USER"].ToString();
                ptm_task.CREATE_DATE = Convert.ToDateTime(ds.Rows[i]["CREATE_DATE"]);
                ptm_task.GUARANTEE_FLAG = Convert.ToInt32(ds.Rows[i]["GUARANTEE_FLAG"]);
                ptm_task.ORDER_ID = ds.Rows[i]["ORDER_ID"].ToString();
            }



            if (_bllDataHandle.UpdateAfterSales(ptm_task) > 0)
            {
                bllAfterSaleProcess bll = new bllAfterSaleProcess();
                // The workflow starts only after the update succeeds, keyed by the task ID with 0
                // as the second argument.
                bll.StartProcureProcess(ptm_task.TASK_ID, 0);

                X.Msg.Alert("提示", "提交成功！").Show();
                ((AbstractStore)this.StateAfterSaled.GetStore()).Reload();
                // The task list reloads on both outcomes; only success also rebinds the material
                // grid, with a null key.
                loadAfterSalesMaterialData(null);
            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
                ((AbstractStore)this.StateAfterSaled.GetStore()).Reload();
                
            }
        }
        #endregion

    }
}
