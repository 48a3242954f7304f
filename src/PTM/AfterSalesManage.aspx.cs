/*
 * Serves a page for after-sales service tasks: a task list, a tabbed form to create or edit one
 * task, a grid of cost lines for that task, a grid of replacement materials and an attachment
 * uploader. The browser drives it through Ext.Net direct methods and store events. The hidden
 * fields hidTask_ID, hidSaveType and COST_ID carry the selected task, the create or edit mode and
 * the cost being edited from one call to the next. showS or show should run first, because
 * btnSave_Click, the cost store and the material grid all read those fields. RepairRequest moves a
 * task into a workflow, and SaveDelivery writes delivery and outbound-stock rows for its
 * materials.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Bussiness.WFS;
namespace ALSAREL.Site.PTM
{
    public partial class AfterSalesManage : System.Web.UI.Page
    {
        /// <summary>
        /// Supplies the workflow process id that Page_Load publishes to the client, and starts that
        /// process for a task in RepairRequest.
        /// </summary>
        private bllAfterMaterialProcess _bllAfterMaterialProcess = new bllAfterMaterialProcess();
        /// <summary>
        /// Main data access for task rows: the list, single-task lookups, deletion, insert and
        /// update, plus the order lookups used by the form.
        /// </summary>
        private bllDataHandle _bllDataHandle = new bllDataHandle();
        private bool change = false;
        /// <summary>
        /// Reads, adds, updates and deletes the cost lines of a task for the cost grid and the cost
        /// dialog.
        /// </summary>
        private bllHandleCost _bllHandleCost = new bllHandleCost();
        /// <summary>
        /// Loads the replacement materials of a task for the material grid.
        /// </summary>
        private bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();
        private ALSAREL.Core.Bussiness.MKM.bllContract _bllContract = new ALSAREL.Core.Bussiness.MKM.bllContract();
        /// <summary>
        /// Feeds the cost-item list bound in storeUserInfo_Load.
        /// </summary>
        private bllHandleCostItem _bllHandleCostItem = new bllHandleCostItem();
        private ALSAREL.Core.Bussiness.MKM.bllMarketOrder _bllMarketOrder = new ALSAREL.Core.Bussiness.MKM.bllMarketOrder();

        /// <summary>
        /// On the first request and on full postbacks, binds the task list and writes the process
        /// GUID and its first activity GUID into hidden fields for the client. Ajax calls skip this
        /// block so that the hidden values and grid are not rebound on every direct method.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                AfterSaledStore_ReadData(null, null);
                this.hdProcessGUID.Value = _bllAfterMaterialProcess.PTMMaterialProcessId;
                PeltaroWf.Engine.Service.WorkflowService workflowService = new PeltaroWf.Engine.Service.WorkflowService();
                // Guid.Parse throws if the process id is not a valid GUID text, so the page fails
                // to load in that case.
                PeltaroWf.Engine.Xpdl.ActivityEntity activity = workflowService.GetFirstActivity(Guid.Parse(_bllAfterMaterialProcess.PTMMaterialProcessId));
                this.hdActivityGUID.Value = activity.ActivityGUID.ToString();

            }
        }

        /// <summary>
        /// Called both from Page_Load with null arguments and by the store as its read handler,
        /// which is why neither argument is used.
        /// </summary>
        protected void AfterSaledStore_ReadData(object sender, StoreReadDataEventArgs e)
        {
            Store store = this.MainAfterSaled.GetStore();

            DataTable dt = _bllDataHandle.GetAfterSalesList();
            store.DataSource = dt;
            store.DataBind();
            // Only on the first request is the uploader pointed at the first row's task, so
            // attachments show before any task is picked. On an empty list it stays unset.
            if (!IsPostBack)
            {
                if (dt.Rows.Count > 0)
                {
                    wucAttachmentUploaderExtend.ObjectID = dt.Rows[0]["TASK_ID"].ToString();
                    wucAttachmentUploaderExtend.RefreshAttachments();
                }
            }

        }
        [DirectMethod]
        public void DeleteLine(string value)
        {
            // The client sends the selected grid rows as a JSON array of column-name to value
            // maps. A row without a TASK_ID key throws KeyNotFoundException on the indexer below.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(value);


            if (records.Count() == 0)
            {
                return;
            }

            List<string> selIDs = new List<string>();

            foreach (var rows in records)
            {
                selIDs.Add(rows["TASK_ID"].ToString());
            }


            // DelPtmTask returns an affected-row count. Zero is read as "blocked by related data"
            // and reported to the user instead of reloading.
            if (_bllDataHandle.DelPtmTask(selIDs) > 0)
            {
                
              this.MainAfterSaled.GetStore().Reload();
            }
            else
            {
                X.Msg.Alert("提示", "无法删除,该项可能还有与之关联的其他内容！").Show();
            }


        }

        /// <summary>
        /// 加载售后更换备件数据
        /// </summary>
        /// <param name="TASK_ID"></param>
        public void loadAfterSalesMaterialData(string TASK_ID)
        {
            Store store = this.gpAfterSaleMaterial.GetStore();
            store.DataSource = _bllHandleMaterial.getWMS_MATERIALForDelivery(TASK_ID);
            store.DataBind();
        }

        [DirectMethod]
        public void SubmitToMKMorder(string Value)
        {

            // Quotes are stripped because the client passes the id as a JSON string literal, for
            // example "\"T1\"" becomes T1.
            String MKM_ORDER_ID = Value.Replace("\"", "");
            DataTable dtAfter = new DataTable();
            dtAfter = _bllDataHandle.getAfterSalesOne(MKM_ORDER_ID);
            // Rows[0] throws IndexOutOfRangeException when no task matches the id.
            var task_id1 = dtAfter.Rows[0]["TASK_ID"].ToString();
            var body_code1 = dtAfter.Rows[0]["BODY_CODE"].ToString();
            var custom_id1 = dtAfter.Rows[0]["CUSTOM_ID"].ToString();
            var custom_contactor1 = dtAfter.Rows[0]["CUSTOM_CONTACTOR"].ToString();
            var custom_telphone1 = dtAfter.Rows[0]["CUSTOM_TELPHONE"].ToString();
            var materialid1 = dtAfter.Rows[0]["MATERIAL_ID"].ToString();
            var materialname1 = dtAfter.Rows[0]["MATERIAL_NAME"].ToString();
            var taskstatus1 = dtAfter.Rows[0]["TASK_STATUS"].ToString();
            var batchcode1 = dtAfter.Rows[0]["BATCH_CODE"].ToString();
            var problemdscr1 = dtAfter.Rows[0]["PROBLEM_DSCR"].ToString();
            var Reason1 = dtAfter.Rows[0]["REASON"].ToString();
            var handlemethod1 = dtAfter.Rows[0]["HANDLE_METHOD"].ToString();
            var handleresult1 = dtAfter.Rows[0]["HANDLE_RESULT"].ToString();
            var customerevaluation1 = dtAfter.Rows[0]["CUSTOMER_EVALUATION"].ToString();
            var satisfactiontype1 = dtAfter.Rows[0]["SATISFACTION_TYPE"].ToString();
            var handleperson1 = dtAfter.Rows[0]["HANDLE_PERSON"].ToString();
            var handledate1 = dtAfter.Rows[0]["HANDLE_DATE"].ToString();
            var createuser1 = dtAfter.Rows[0]["CREATE_USER"].ToString();
            var createdate1 = dtAfter.Rows[0]["CREATE_DATE"].ToString();
            var guaranteeflag1 = dtAfter.Rows[0]["GUARANTEE_FLAG"].ToString();
            var order1 = dtAfter.Rows[0]["ORDER_ID"].ToString();
        }
        /// <summary>
        /// Filters by hidTask_ID, so show must set that field before it calls Reload on this store.
        /// With an empty id the business call gets an empty string.
        /// </summary>
        protected void StoreSaleCost_ReadData(Object sender, StoreReadDataEventArgs e)
        {

            this.StoreSaleCost.DataSource = _bllHandleCost.GetAfterSaleCost(this.hidTask_ID.Text);
            this.StoreSaleCost.DataBind();


        }
        /// <summary>
        /// Copies the stored task into a model, sets its status to 1, saves it, and only on success
        /// starts the workflow process for it with the user list passed from the client.
        /// </summary>
        [DirectMethod]
        public void RepairRequest(string TASK_ID, string AllUsers)
        {
            ALSAREL.Core.Model.PTM_TASK task = new ALSAREL.Core.Model.PTM_TASK();
            DataTable dtAfter = _bllDataHandle.getAfterSalesOne(TASK_ID);
            // When several rows come back, each pass overwrites the same object, so the last row
            // is the one saved.
            for (int i = 0; i < dtAfter.Rows.Count; i++)
            {
                task.TASK_ID = dtAfter.Rows[i]["TASK_ID"].ToString();
                task.TASK_STATUS = 1;
                task.BODY_CODE = dtAfter.Rows[i]["BODY_CODE"].ToString();
                task.CUSTOM_ID = dtAfter.Rows[i]["CUSTOM_ID"].ToString();
                task.CUSTOM_CONTACTOR = dtAfter.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                task.CUSTOM_TELPHONE = dtAfter.Rows[i]["CUSTOM_TELPHONE"].ToString();
                task.MATERIAL_ID = dtAfter.Rows[i]["MATERIAL_ID"].ToString();
                task.MATERIAL_NAME = dtAfter.Rows[i]["MATERIAL_NAME"].ToString();
                task.BATCH_CODE = dtAfter.Rows[i]["BATCH_CODE"].ToString();
                task.PROBLEM_DSCR = dtAfter.Rows[i]["PROBLEM_DSCR"].ToString();
                task.REASON = dtAfter.Rows[i]["REASON"].ToString();
                task.HANDLE_METHOD = dtAfter.Rows[i]["HANDLE_METHOD"].ToString();
                task.HANDLE_RESULT = dtAfter.Rows[i]["HANDLE_RESULT"].ToString();
                task.CUSTOMER_EVALUATION = dtAfter.Rows[i]["CUSTOMER_EVALUATION"].ToString();
                // Convert.ToInt32 and Convert.ToDateTime throw InvalidCastException on DBNull.
                // SATISFACTION_TYPE, HANDLE_DATE, CREATE_DATE and GUARANTEE_FLAG must therefore be
                // filled in the stored row.
                task.SATISFACTION_TYPE = Convert.ToInt32(dtAfter.Rows[i]["SATISFACTION_TYPE"]);
                task.HANDLE_PERSON = dtAfter.Rows[i]["HANDLE_PERSON"].ToString();
                task.HANDLE_DATE = Convert.ToDateTime(dtAfter.Rows[i]["HANDLE_DATE"]);
                task.CREATE_USER = dtAfter.Rows[i]["CREATE_USER"].ToString();
                task.CREATE_DATE = Convert.ToDateTime(dtAfter.Rows[i]["CREATE_DATE"]);
                task.GUARANTEE_FLAG = Convert.ToInt32(dtAfter.Rows[i]["GUARANTEE_FLAG"]);
                task.ORDER_ID = dtAfter.Rows[i]["ORDER_ID"].ToString();
            }

            if (_bllDataHandle.UpdateAfterSales(task) > 0)
            {
                X.Msg.Alert("提示", "提交成功！").Show();
                // The process id 0 and the AllUsers text go straight to the workflow starter. The
                // list reloads in both branches so the new status shows.
                var entity = _bllAfterMaterialProcess.StartProcureProcess(task.TASK_ID,0, AllUsers);

                this.MainAfterSaled.GetStore().Reload();
            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
                this.MainAfterSaled.GetStore().Reload();
            }
        }

        /// <summary>
        /// Binds the store to the list GetAllItemIdAndName returns, each time the store loads.
        /// </summary>
        protected void storeUserInfo_Load(object sender, EventArgs e)
        {
            storeUserInfo.DataSource = _bllHandleCostItem.GetAllItemIdAndName();
            storeUserInfo.DataBind();
        }
        /// <summary>
        /// 编辑费用信息
        /// </summary>
        /// <param name="value"></param>
        [DirectMethod]
        public void FileEdit(string value)
        {
            // The dialog opens before the selection is checked, so an empty selection leaves it
            // open with whatever values it held.
            this.CostPanel.Show();
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(value);

            if (records.Count() == 0)
            {
                return;
            }

           
            string cost_id = "";
            // Only one cost is edited. With several rows selected, the last COST_ID wins.
            foreach (var rows in records)
            {
                cost_id = rows["COST_ID"].ToString();
            }
            bllHandleCost bc = new bllHandleCost();
            DataTable dt1 = bc.GetOfTaskAndItem(cost_id);
            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                
                this.cost_num.Text=dt1.Rows[i]["COST_NUM"].ToString();
                this.item_id.SetValue(dt1.Rows[i]["P_ID"].ToString());
                this.start_date.Text = dt1.Rows[i]["START_DATE"].ToString();
                this.end_date.Text = dt1.Rows[i]["END_DATE"].ToString();
                this.cost_person.Text = dt1.Rows[i]["COST_PERSON"].ToString();
                // A non-empty COST_ID switches btnSaveCost_Click to its update branch. The hidden
                // create date and user are kept so that update can send them back unchanged.
                this.COST_ID.Text = cost_id;
                this.hidCreateDate.Text = dt1.Rows[i]["CREATE_DATE"].ToString();
                this.hidCreateUser.Text = dt1.Rows[i]["CREATE_USER"].ToString();
            }

        }

        /// <summary>
        /// 删除费用记录
        /// </summary>
        /// <param name="value"></param>
        [DirectMethod]
        public void FileDel(string value)
        {
            // Deletes the selected cost lines by COST_ID in one business call, reports the result,
            // and then reloads the cost grid.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(value);


            if (records.Count() == 0)
            {
                return;
            }

            List<string> selIDs = new List<string>();

            foreach (var rows in records)
            {
                selIDs.Add(rows["COST_ID"].ToString());
            }
            if (selIDs.Count>0)
            {
                if (_bllHandleCost.DelAfterSaleCost(selIDs) > 0)
                {
                    X.Msg.Alert("提示", "删除成功！").Show();
                   
                }
                else
                {
                    X.Msg.Alert("提示", "删除失败！").Show();
                }
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
                  
            }
            this.StoreSaleCost.Reload();
            
        }

        /// <summary>
        /// Closes the cost dialog without saving. Its fields keep their values until the next
        /// FileEdit or a successful save.
        /// </summary>
        protected void btnCanel_Click(object sender, EventArgs e)
        {
            this.CostPanel.Close();
        }

        /// <summary>
        /// 费用模块 增 删 改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void StoreSaleCost_BeforeStoreChanged(object sender, BeforeStoreChangedEventArgs e)
        {
            // For inserts, the raw JSON has ITEM_NAME renamed to ITEM_ID so that the grid's item
            // column fills PTM_TASK_COST.ITEM_ID. This is a plain text replace, so any other
            // occurrence of that text in the payload is renamed too.
            string json = e.DataHandler.JsonData;
            if (e.Action == StoreAction.Create)
            {
                json = json.Replace("ITEM_NAME", "ITEM_ID");
            }
            StoreDataHandler sdh = new StoreDataHandler(json);

            List<PTM_TASK_COST> ChangeData = sdh.ObjectData<PTM_TASK_COST>();

           
            // Every changed record in the batch is persisted one by one, and each call's result is
            // ignored. A failure on one record does not stop the others.
            foreach (ALSAREL.Core.Model.PTM_TASK_COST record in ChangeData)
                       {
             switch (e.Action)
             {
             case StoreAction.Destroy://删除操作
              {
               List<string> idsToDel = new List<string>();
               idsToDel.Add(record.COST_ID);
               _bllHandleCost.DelAfterSaleCost(idsToDel);
               }
             break;

             case StoreAction.Update://修改操作
              {
               ALSAREL.Core.Bussiness.PTM.bllHandleCostItem bllCostItem = new bllHandleCostItem();
               _bllHandleCost.UpdAfterSaleCost(record);
              }
              break;
             case StoreAction.Create://新增操作
              {
               // New lines get a fresh GUID key, the current user and the server time here, not
               // values from the client.
               record.COST_ID = CommonHelper.GetGuid;
               record.CREATE_USER = (new PageBase.LoginUserInfo()).UserID;
               record.CREATE_DATE = DateTime.Now;
               _bllHandleCost.AddPtmCost(record);
              }
              break;
             }
            }
            // Cancelling stops Ext.Net's default handling of the change set, since the records
            // were already written above. The reload then shows the stored state, including the
            // server-made keys.
            e.Cancel = true;
            this.StoreSaleCost.Reload();
}

        #region 售后费用明细

        /// <summary>
        /// Saves the cost dialog. An empty COST_ID inserts a new cost line for hidTask_ID.
        /// Otherwise the line is updated with its original creator and creation date.
        /// </summary>
        protected void btnSaveCost_Click(object sender, EventArgs e)
        {

            bllHandleCost psc = new bllHandleCost();
            PTM_TASK_COST task_cost = new PTM_TASK_COST();
            // Both branches need a task id and a selected item, and each shows the same failure
            // alert when one is missing.
            if (COST_ID.Text == "")
            {
                if (this.hidTask_ID.Text == "")
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                    return;
                }
                if (this.item_id.SelectedItem.Value == null)
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                    return;
                }
                task_cost.TASK_ID = this.hidTask_ID.Text;
                task_cost.COST_ID = CommonHelper.GetGuid;
                // Convert.ToInt32 throws FormatException when the count is blank or not a whole
                // number. Convert.ToDateTime does the same for a blank or badly formed date.
                task_cost.COST_NUM = Convert.ToInt32(cost_num.Text);
                task_cost.COST_PERSON = cost_person.Text;
                task_cost.ITEM_ID = item_id.SelectedItem.Value;
                task_cost.START_DATE = Convert.ToDateTime(start_date.Text);
                task_cost.END_DATE = Convert.ToDateTime(end_date.Text);
                task_cost.CREATE_USER = (new PageBase.LoginUserInfo()).UserID;
                task_cost.CREATE_DATE = DateTime.Now;
                if (psc.SavePtmCost(task_cost) > 0)
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
                    this.CostPanel.Close();

                    // Clearing the fields, COST_ID in particular, makes the next save from this
                    // dialog an insert.
                    this.cost_num.Value = null;
                    this.item_id.SetValue(null);
                    this.start_date.Text = null;
                    this.cost_person.Text = null;
                    this.end_date.Text = null;
                    this.COST_ID.Text = null;
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                }

            }
            else//editing
            {
                if (this.hidTask_ID.Text == "")
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                    return;
                }
                if (this.item_id.SelectedItem.Value == null)
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                    return;
                }
                task_cost.TASK_ID = this.hidTask_ID.Text;
                task_cost.COST_ID = COST_ID.Text;
                task_cost.COST_NUM = Convert.ToInt32(cost_num.Text);
                task_cost.COST_PERSON = cost_person.Text;
                task_cost.ITEM_ID = item_id.SelectedItem.Value;
                task_cost.START_DATE = Convert.ToDateTime(start_date.Text);
                task_cost.END_DATE = Convert.ToDateTime(end_date.Text);
                task_cost.CREATE_USER = this.hidCreateUser.Text;
                // A blank hidCreateDate makes Convert.ToDateTime throw, so the edit branch relies
                // on FileEdit having filled it.
                task_cost.CREATE_DATE = Convert.ToDateTime(this.hidCreateDate.Text);
                if (psc.updateAfterSaleCost(task_cost) > 0)
                {
                    X.Msg.Alert("提示", "保存成功！").Show();
                    this.CostPanel.Close();

                    this.cost_num.Value = null;
                    this.item_id.SetValue(null);
                    this.start_date.Text = null;
                    this.cost_person.Text = null;
                    this.end_date.Text = null;
                    this.COST_ID.Text = null;
                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                }
            }

           
            // Reloads even after a failed save, so the grid always matches the database.
            this.StoreSaleCost.Reload();

            
        }
        #endregion

        #region 订单窗口显示
        /// <summary>
        /// Prepares the form for a new task: clears the fields, empties hidTask_ID, sets save mode
        /// 1 for btnSave_Click, reloads the batch-code list and shows the tabs.
        /// </summary>
        [DirectMethod]
        public void showS()
        {
            this.NewCreatAddTap();
            this.hidTask_ID.Text = "";
            this.hidSaveType.Text = "1";
            DataBindBatchCode();
            this.TabPanel1.Show();
        }
        #endregion
        #region 显示编辑数据
        /// <summary>
        /// Opens the selected task for editing, using mode 2. The cost grid, material grid, form
        /// fields and attachments are then reloaded for that id.
        /// </summary>
        [DirectMethod]
        public void show(string value)
        {
            // The full batch-code list is bound first. LoadStoreData later replaces it with the
            // orders of this task.
            DataBindBatchCode();
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(value);

            if (records.Count() == 0)
            {
                return;
            }

            this.hidSaveType.Text = "2";
            string taskId = "";
            foreach (var rows in records)
            {
                taskId = rows["TASK_ID"].ToString();
            }
            // hidTask_ID has to be set before the cost store reloads, because its read handler
            // filters on this field.
            this.hidTask_ID.Text = taskId;
            this.TabPanel1.Hidden = false;
            this.StoreSaleCost.Reload();
            loadAfterSalesMaterialData(hidTask_ID.Text);
            LoadStoreData(this.hidTask_ID.Text);
            wucAttachmentUploaderExtend.ObjectID = hidTask_ID.Text;
            wucAttachmentUploaderExtend.RefreshAttachments();
        }
        #endregion
        #region 加载数据
        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadStoreData(string Task_ID)
        {

            bllDataHandle bll = new bllDataHandle();
            DataTable da = bll.getAfterSalesOne(Task_ID);
            for (int i = 0; i < da.Rows.Count; i++)
            {
                this.txtTaskId.Text = da.Rows[i]["TASK_ID"].ToString();
                // A blank BODY_CODE is shown as "0", the same default NewCreatAddTap uses.
                this.txtTaskValue.Text = da.Rows[i]["BODY_CODE"].ToString() == "" ? "0" : da.Rows[i]["BODY_CODE"].ToString();
                this.txtCUSTOMER.Text = da.Rows[i]["CUSTOM_ID"].ToString();
                DataTable ord = bll.GetMKM_ORDER(da.Rows[i]["ORDER_ID"].ToString());
                DataTable ord1 = bll.GetMKM_ORDERBYBATCH_CODE(da.Rows[i]["BATCH_CODE"].ToString());
                this.txtCONTACTOR.Text = da.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                DataTable ord2 = bll.GetMKM_ORDER(da.Rows[i]["ORDER_ID"].ToString());
                // Narrows the batch-code store to the orders for this task's ORDER_ID, so the
                // combo lists only those while the task is open.
                StoreBATCH_CODE.DataSource = bll.GetMKM_ORDER(da.Rows[i]["ORDER_ID"].ToString());
                StoreBATCH_CODE.DataBind();
                this.cbxBATCH_CODE.Text = da.Rows[i]["BATCH_CODE"].ToString();
                this.txtCustomerEvaluation.Text = da.Rows[i]["CUSTOMER_EVALUATION"].ToString();
                this.txtTelPhone.Text = da.Rows[i]["CUSTOM_TELPHONE"].ToString();
                this.txtHANDLE_PERSON.Text = da.Rows[i]["HANDLE_PERSON"].ToString();
                this.txtProblemDscr.Text = da.Rows[i]["PROBLEM_DSCR"].ToString();
                this.txtReason.Text = da.Rows[i]["REASON"].ToString();
                this.txtHandleResult.Text = da.Rows[i]["HANDLE_RESULT"].ToString();
                this.cbxGuaranteeFlag.SetValue(da.Rows[i]["GUARANTEE_FLAG"].ToString());
                this.DateHandleDate.Text = da.Rows[i]["HANDLE_DATE"].ToString();
                this.cbxSatisfactionType.SetValue(da.Rows[i]["SATISFACTION_TYPE"].ToString());
                this.cbxHandleMethod.SetValue(da.Rows[i]["HANDLE_METHOD"].ToString());

            }




        }
        #endregion



        #region 保存售后申请单大纲
        /// <summary>
        /// 保存售后申请单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, EventArgs e)
        {

            if (hidSaveType.Text == "1")
            {
                if (txtCUSTOMER.Text == "" || txtCUSTOMER.Text == null)
                {
                    X.Msg.Alert("提示", "客户名称不能为空！").Show();

                }
                else if (txtCONTACTOR.Text == "")
                {
                    X.Msg.Alert("提示", "联系人不能为空！").Show();

                }
                else if (this.cbxBATCH_CODE.SelectedItem.Text == "")
                {
                    X.Msg.Alert("提示", "生产批号不能为空！").Show();
                }
                else
                {
                    ALSAREL.Core.Bussiness.PTM.bllDataHandle htl = new ALSAREL.Core.Bussiness.PTM.bllDataHandle();
                    ALSAREL.Core.Model.PTM_TASK htlml = new ALSAREL.Core.Model.PTM_TASK();
                    DataTable ord = htl.GetMKM_ORDERBYBATCH_CODE(this.cbxBATCH_CODE.SelectedItem.Text);
                    // The new id is "HYPTM", then today's date as yyyyMMdd, then getAllCount() + 1
                    // padded to five digits. If the count is 41, the id ends in 00042. The chained
                    // assignment also stores it in hidTask_ID.
                    htlml.TASK_ID = this.hidTask_ID.Text = "HYPTM" + DateTime.Now.ToString("yyyyMMdd") + (htl.getAllCount() + 1).ToString("00000");
                    htlml.BODY_CODE = this.txtTaskValue.Text;
                    htlml.CUSTOM_ID = this.txtCUSTOMER.Text;
                    htlml.CUSTOM_TELPHONE = this.txtTelPhone.Text;
                    htlml.CUSTOM_CONTACTOR = this.txtCONTACTOR.Text;
                    htlml.TASK_STATUS = 0;
                    // If no order matches the batch code, the batch code text itself is stored as
                    // ORDER_ID. Otherwise the first matching order's ORDER_ID is used.
                    if (ord.Rows.Count == 0)
                    {
                        htlml.ORDER_ID = this.cbxBATCH_CODE.SelectedItem.Text;
                    }
                    else
                    {
                        htlml.ORDER_ID = ord.Rows[0]["ORDER_ID"].ToString();
                    }
                    // Value.ToString throws NullReferenceException when the combo has no value.
                    // Convert.ToInt32 on a null combo value returns 0.
                    htlml.BATCH_CODE = this.cbxBATCH_CODE.Value.ToString();
                    htlml.PROBLEM_DSCR = this.txtProblemDscr.Text;
                    htlml.REASON = this.txtReason.Text;
                    htlml.HANDLE_METHOD = this.cbxHandleMethod.SelectedItem.Value;
                    htlml.HANDLE_RESULT = this.txtHandleResult.Text;
                    htlml.CUSTOMER_EVALUATION = this.txtCustomerEvaluation.Text;
                    htlml.SATISFACTION_TYPE = Convert.ToInt32(this.cbxSatisfactionType.Value);
                    htlml.HANDLE_PERSON = this.txtHANDLE_PERSON.Text;
                    // On insert the handling date is optional and keeps the model's default when
                    // blank.
                    if (!string.IsNullOrEmpty(this.DateHandleDate.Text))
                    {
                        htlml.HANDLE_DATE = Convert.ToDateTime(this.DateHandleDate.Text);
                    }
                    htlml.CREATE_USER = (new PageBase.LoginUserInfo()).UserID;
                    htlml.CREATE_DATE = DateTime.Now;
                    htlml.GUARANTEE_FLAG = Convert.ToInt32(this.cbxGuaranteeFlag.Value);
                    if (htl.SaveAfterSales(htlml) > 0)
                    {
                        this.hidTask_ID.Text = htlml.TASK_ID;
                        X.MessageBox.Alert("提示", "保存成功！").Show();
                        this.AfterSaledStore.Reload();
                        // After a successful insert the form is blanked, but hidSaveType stays 1.
                        // Another save creates another task with a new id.
                        NewCreatAddTap();
                    }
                    else
                    {
                        X.MessageBox.Alert("提示", "保存失败！").Show();
                    }
                }
            }
            else
            {


                if (txtCUSTOMER.Text == "" || txtCUSTOMER.Text == null)
                {
                    X.Msg.Alert("提示", "客户名称不能为空！").Show();

                }
                else if (txtCONTACTOR.Text == "")
                {
                    X.Msg.Alert("提示", "联系人不能为空！").Show();

                }
                else if (this.cbxBATCH_CODE.SelectedItem.Text == "")
                {
                    X.Msg.Alert("提示", "生产批号不能为空！").Show();
                }
                else
                {
                    ALSAREL.Core.Bussiness.PTM.bllDataHandle disl = new ALSAREL.Core.Bussiness.PTM.bllDataHandle();
                    ALSAREL.Core.Model.PTM_TASK disls = new ALSAREL.Core.Model.PTM_TASK();
                    // The update key comes from txtTaskId, which LoadStoreData fills, not from
                    // hidTask_ID.
                    disls.TASK_ID = this.txtTaskId.Text;
                    disls.BODY_CODE = this.txtTaskValue.Text;
                    disls.CUSTOM_ID = this.txtCUSTOMER.Text;
                    disls.CUSTOM_CONTACTOR = this.txtCONTACTOR.Text;
                    disls.CUSTOM_TELPHONE = this.txtTelPhone.Text;
                    disls.TASK_STATUS = 0;
                    DataTable ord = disl.GetMKM_ORDERBYBATCH_CODE(this.cbxBATCH_CODE.SelectedItem.Text);
                    if (ord.Rows.Count == 0)
                    {
                        disls.ORDER_ID = this.cbxBATCH_CODE.SelectedItem.Text;
                    }
                    else
                    {
                        disls.ORDER_ID = ord.Rows[0]["ORDER_ID"].ToString();
                    }
                    disls.BATCH_CODE = this.cbxBATCH_CODE.Value.ToString();
                    disls.PROBLEM_DSCR = this.txtProblemDscr.Text;
                    disls.REASON = this.txtReason.Text;
                    disls.HANDLE_METHOD = this.cbxHandleMethod.SelectedItem.Value;
                    disls.HANDLE_RESULT = this.txtHandleResult.Text;
                    disls.CUSTOMER_EVALUATION = this.txtCustomerEvaluation.Text;
                    disls.SATISFACTION_TYPE = Convert.ToInt32(this.cbxSatisfactionType.Value);
                    disls.HANDLE_PERSON = this.txtHANDLE_PERSON.Text;
                    // Unlike the insert path, the handling date is required here. A blank field
                    // makes Convert.ToDateTime throw FormatException.
                    disls.HANDLE_DATE = Convert.ToDateTime(this.DateHandleDate.Text);
                    disls.GUARANTEE_FLAG = Convert.ToInt32(this.cbxGuaranteeFlag.Value);
                    // The update sends no creator or creation date and resets the status to 0. A
                    // zero row count is reported as "no change".
                    if (disl.UpdateAfterSales(disls) > 0)
                    {
                        X.MessageBox.Alert("提示", "保存成功！").Show();
                        this.AfterSaledStore.Reload();
                    }
                    else
                    {
                        X.MessageBox.Alert("提示", "订单未改变！").Show();
                    }
                }
            }
        }
        #endregion

        #region 清空
        /// <summary>
        /// 清空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnClear_Click(object sender, EventArgs e)
        {

            this.LoadStoreData(this.hidTask_ID.Text);
            wucAttachmentUploaderExtend.ObjectID = hidTask_ID.Text;
                       
            this.StoreSaleCost.Reload();
            loadAfterSalesMaterialData(hidTask_ID.Text);
            NewCreatAddTap();

      }
        #endregion

        #region 绑定批号
        /// <summary>
        /// Binds every order row to the batch-code store. The store reads fields named Brand, Name
        /// and Color, so the first three columns of GetAllMKM_ORDER map to them by position. An
        /// empty table gives an empty list.
        /// </summary>
        public void DataBindBatchCode()
        {
            // 创建固定类型的数据集
            ALSAREL.Core.Bussiness.PTM.bllDataHandle bll = new bllDataHandle();
            // Column order is what matters here: adding or moving a column in that query shifts
            // which value reaches each store field.
            DataTable da = bll.GetAllMKM_ORDER();
            List<object> source = new List<object>();


            // 往数据集中添加数据
            foreach (DataRow row in da.Rows)
            {
                source.Add(new
                {
                    Brand = row[0].ToString(),
                    Name = row[1].ToString(),
                    Color = row[2].ToString()
                });

            }


            // 将数据集绑定到 Store 中
            StoreBATCH_CODE.DataSource = source;
            // Rebinding replaces any narrower list that LoadStoreData set for an open task.
            StoreBATCH_CODE.DataBind();

        }
        #endregion
        /// <summary>
        /// Resets the task form to its defaults: text fields null, body code "0", guarantee flag
        /// "0", handling method and satisfaction type "4". It leaves txtTaskId, hidTask_ID and
        /// hidSaveType unchanged.
        /// </summary>
        public void NewCreatAddTap()
        {
            this.txtCUSTOMER.Text = null;
            this.cbxBATCH_CODE.SelectedItem.Value = null;
            this.txtCONTACTOR.Text = null;
            this.txtTaskValue.Text = "0";
            this.txtTelPhone.Text = null;
            this.txtHANDLE_PERSON.Text = null;
            this.cbxGuaranteeFlag.SelectedItem.Value = "0";
            this.cbxHandleMethod.SelectedItem.Value = "4";
            this.cbxSatisfactionType.SelectedItem.Value = "4";
            this.DateHandleDate.Text = null;
            this.txtProblemDscr.Text = null;
            this.txtReason.Text = null;
            this.txtHandleResult.Text = null;
            this.txtCustomerEvaluation.Text = null;
            this.txtCreateUser.Text = null;
            this.txtCreateDate.Text = null;
        }

        #region 备件出库
        /// <summary>
        /// 发货提交
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SaveDelivery(string Values)
        {
            ALSAREL.Core.Bussiness.MKM.bllProductSendInstruction mkm = new ALSAREL.Core.Bussiness.MKM.bllProductSendInstruction();
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            if (records.Count() == 0) return;
            List<WMS_OUTBOUND_ORDER> ListWmsOuts = new List<WMS_OUTBOUND_ORDER>();
            List<MKM_DELIVERY_LIST> ListDelivery = new List<MKM_DELIVERY_LIST>();
            List<string> ListDeleteDelivery = new List<string>();

            // The number is fetched before the quantities are checked, so it is requested even
            // when the batch is rejected below.
            string delivery_no = mkm.GetNewDeliveryNo();//发货编号
            string userid = (new PageBase.LoginUserInfo()).UserID;

            foreach (var rows in records)
            {
                MKM_DELIVERY_LIST mdls = new MKM_DELIVERY_LIST();

                mdls.P_ID = CommonHelper.GetGuid;
                mdls.DELIVERY_NO = delivery_no;
                // The task id goes into MKM_ORDER_ID, and the material row's P_ID goes into
                // ORDER_ID. The outbound order then takes the task id as its ORDER_ID and the
                // delivery number as RESOURCE_ID.
                mdls.MKM_ORDER_ID = rows["TASK_ID"];//订单号
                mdls.MATERIAL_ID = rows["MATERIAL_ID"];//物料编码
                mdls.MATERIAL_NAME = rows["MATERIAL_NAME"];//物料名称
                mdls.SPEC_DSCR = rows["SPEC_DSCR"];//规格
                mdls.TEXTURE_DSCR = rows["TEXTURE_DSCR"];//材质
                mdls.ORDER_ID = rows["P_ID"];//批次号
                mdls.DELIVERY_NUM = Convert.ToDouble(rows["MATERIAL_NUM"]);//发货数量
                mdls.DELIVERY_TYPE = 100;
                mdls.CREATE_DATE = DateTime.Now;//发货日期
                mdls.CREATE_USER = userid;
                mdls.INTRUCT_DATE = DateTime.Now;
                mdls.INSTRUCT_USER = userid;
                ListDelivery.Add(mdls);
                ALSAREL.Core.Model.WMS_OUTBOUND_ORDER wol = new ALSAREL.Core.Model.WMS_OUTBOUND_ORDER();

                wol.P_ID = mdls.P_ID;
                wol.ORDER_ID = mdls.MKM_ORDER_ID;//工单号
                wol.RESOURCE_ID = mdls.DELIVERY_NO.ToString();//发货单号
                wol.ORDER_TYPE = 1;
                wol.MATERIAL_ID = mdls.MATERIAL_ID;//物料编码
                wol.MATERIAL_NAME = mdls.MATERIAL_NAME;
                wol.MATERIAL_NUM = mdls.DELIVERY_NUM;
                wol.OUTBOUND_NUM = mdls.DELIVERY_NUM;
                wol.STATUS = 0;
                wol.CREATE_USER = userid;
                wol.CREATE_DATE = DateTime.Now;
                ListWmsOuts.Add(wol);
            }
            // A single zero quantity rejects the whole batch, and nothing is written, because this
            // check runs before either save.
            foreach (var mdl in ListDelivery)
            {
                if (mdl.DELIVERY_NUM == 0)
                {
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "该物料发货已完成,不能发货!");
                    return;
                }
            }
            // Outbound orders are added only when the delivery lines saved. The count returned by
            // AddOutBoundOrder is not checked, so the success message shows either way.
            bool result = mkm.SaveDeliveryInstructionData(ListDelivery);
            if (result)
            {
                ALSAREL.Core.Bussiness.MMS.bllManufacture BllMfc = new ALSAREL.Core.Bussiness.MMS.bllManufacture();
                int k = BllMfc.AddOutBoundOrder(ListWmsOuts, false);
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "发货成功!");
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "发货失败!");
            }
            // Reloads the material grid for the open task so that delivered quantities show,
            // whatever the result was.
            loadAfterSalesMaterialData(hidTask_ID.Value.ToString());

        }

        [DirectMethod(Namespace = "CompanyX")]
        public void editAccessory(string id, string field, string oldValue, string newValue, object Data)
        {
            Store store = this.gpAfterSaleMaterial.GetStore();
            //获取数据
            Record record = store.GetById(id);

            // GetById returns null for an unknown id, and this call would then throw
            // NullReferenceException.
            record.Commit();
        }
     #endregion

      
    }
}
