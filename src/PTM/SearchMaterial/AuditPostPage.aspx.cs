/*
 * Shows one after-sales task opened from a workflow step and lists its materials. On the first
 * request, the ProcessInstanceID query value is mapped through bllAfterSaleProcess to the process
 * record's RECORDGUID, which the page uses as the task key. That key is kept in hidTask_id, fills
 * the read-only fields, and reloads the material grid on every later request. The DirectMethods
 * and helpers take a task ID and do one of three things: reload that grid, rewrite the task with a
 * new status, or turn its material bill into purchase or outbound records.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.PTM.SearchMaterial
{
    public partial class AuditPostPage : System.Web.UI.Page
    {
        #region 实例化部分
        private bllDataHandle _bllDataHandle = new bllDataHandle();
        private bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();
        #endregion

        #region 页面load事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only a first GET that carries ProcessInstanceID sets the task key. Without it,
                // hidTask_id stays empty and neither the form nor the grid is filled.
                string orderid = Request.QueryString["ProcessInstanceID"];
                if (orderid != null)
                {
                    // int.Parse throws for a non-numeric ProcessInstanceID, so the value must be
                    // an integer.
                    int processInstanceID = int.Parse(Request.QueryString["ProcessInstanceID"]);
                    bllAfterSaleProcess bll = new bllAfterSaleProcess();
                    string orditem = bll.GetProcureProcess(processInstanceID).RECORDGUID;
                    hidTask_id.Text = orditem;

                    SetForm(orditem);
                }
            }

            // Also runs on postbacks, using the value the hidden field carried back, so the grid
            // stays bound across requests.
            if (hidTask_id.Text != ""&&hidTask_id.Text!=null)
            {
                loadAfterSalesMaterialData(hidTask_id.Text);

            }
        }
        #endregion

        #region SetForm方法
        //页面加载数据
        private void SetForm(string orderID)
        {
            // Row 0 is read without a count check, so GetOne must return at least one row for the
            // task key.
            DataTable dt = _bllDataHandle.GetOne(orderID);


            this.txtTASK_ID.Text = dt.Rows[0]["TASK_ID"].ToString();
            this.txtMATERIAL_NAME.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();
            this.txtBATCH_CODE.Text = dt.Rows[0]["BATCH_CODE"].ToString();
            this.txtORDER_ID.Text = dt.Rows[0]["ORDER_ID"].ToString();
            this.txtPROBLEM_DSCR.Text = dt.Rows[0]["PROBLEM_DSCR"].ToString();
            this.txtREASON.Text = dt.Rows[0]["REASON"].ToString();
        }
        #endregion

        #region LoadMaterial方法
        [DirectMethod]
        public void LoadMaterial(string values)
        {
            // values is a JSON array of objects. Each object needs a TASK_ID key, or the
            // dictionary indexer throws KeyNotFoundException.
            Dictionary<String, String>[] valArr = JSON.Deserialize<Dictionary<String, String>[]>(values);
            if (valArr.Count() == 0)
            {
                return;
            }
            String task_id = "";

            // Each pass overwrites task_id, so only the last element counts. For
            // [{TASK_ID:A},{TASK_ID:B}] the grid shows B's materials.
            foreach (Dictionary<String, String> item in valArr)
            {
                task_id = item["TASK_ID"].ToString();

            }
            loadAfterSalesMaterialData(task_id);
        }
        #endregion

        #region storeMaterial_ReadData方法
        protected void storeMaterial_ReadData(object sender, StoreReadDataEventArgs e)
        {
            this.loadAfterSalesMaterialData(hidTask_id.Text);
        }
        #endregion

        #region loadAfterSalesMaterialData方法
        public void loadAfterSalesMaterialData(string Task_id)
        {
            Store store = this.gpAfterSaleMaterial.GetStore();
            // Rebinds the grid's own store directly, so this works from DirectMethods as well as
            // from store reads.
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
            // Here values is the bare task ID, not JSON as in LoadMaterial.
            ds = _bllDataHandle.getAfterSalesOne(values);
            // All columns are copied onto one object, so with several rows the last row wins. With
            // no rows, the empty PTM_TASK still goes to UpdateAfterSales.
            for (var i = 0; i < ds.Rows.Count; i++)
            {
                ptm_task.TASK_ID = ds.Rows[i]["TASK_ID"].ToString();
                // Every other column is carried over unchanged; only the status is replaced, with
                // 2.
                ptm_task.TASK_STATUS = 2;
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
                // Convert.ToInt32 and Convert.ToDateTime throw on DBNull. A NULL in
                // SATISFACTION_TYPE, HANDLE_DATE, CREATE_DATE or GUARANTEE_FLAG therefore ends the
                // call before the update.
                ptm_task.SATISFACTION_TYPE = Convert.ToInt32(ds.Rows[i]["SATISFACTION_TYPE"]);
                ptm_task.HANDLE_PERSON = ds.Rows[i]["HANDLE_PERSON"].ToString();
                ptm_task.HANDLE_DATE = Convert.ToDateTime(ds.Rows[i]["HANDLE_DATE"]);
                ptm_task.CREATE_USER = ds.Rows[i]["CREATE_USER"].ToString();
                ptm_task.CREATE_DATE = Convert.ToDateTime(ds.Rows[i]["CREATE_DATE"]);
                ptm_task.GUARANTEE_FLAG = Convert.ToInt32(ds.Rows[i]["GUARANTEE_FLAG"]);
                ptm_task.ORDER_ID=ds.Rows[i]["ORDER_ID"].ToString();
            }



            // UpdateAfterSales signals success with a count above zero. Either way the page only
            // shows a message and leaves the grid as it is.
            if (_bllDataHandle.UpdateAfterSales(ptm_task) > 0)
            {
                X.Msg.Alert("提示", "提交成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "提交失败！").Show();
            }
        }
        #endregion

        #region CreatePMSApply方法
        /// <summary>
        /// 生成采购申购信息
        /// </summary>
        /// <param name="task_id"> 工单编号</param>
        /// <returns></returns>
        public bool CreatePMSApply(string task_id)
        {
            // Makes one application per call. Every material bill row of the task becomes a detail
            // sharing the same new ApplyId, each with its own GUID P_ID. For example, three bill
            // rows give three details under one ApplyId.
            bllPrcurePTMManage bpm = new bllPrcurePTMManage();
            List<PTM_MATERIAL_BILL> MaterialBIllList = bpm.getMaterialByTask(task_id);
            string Subject = "售后订单物料采购：" + task_id;
            string ApplyId = CommonHelper.GetGuid;
            List<PMS_APPLY_RECORD_DETAIL> lstPurchaseApplyDetail = new List<PMS_APPLY_RECORD_DETAIL>();
            foreach (PTM_MATERIAL_BILL aplyDetail in MaterialBIllList)
            {
                PMS_APPLY_RECORD_DETAIL PMS_apply_detail = new PMS_APPLY_RECORD_DETAIL();
                PMS_apply_detail.P_ID = CommonHelper.GetGuid;
                PMS_apply_detail.APPLY_ID = ApplyId;
                PMS_apply_detail.MATERIAL_ID = aplyDetail.MATERIAL_ID;
                PMS_apply_detail.MATERIAL_NAME = aplyDetail.MATERIAL_NAME;
                PMS_apply_detail.MATERIAL_NUM = aplyDetail.MATERIAL_NUM;
                PMS_apply_detail.SPEC_DSCR = aplyDetail.SPEC_DSCR;
                PMS_apply_detail.TEXTURE_DSCR = aplyDetail.TEXTURE_DSCR;
                PMS_apply_detail.CREATE_USER = aplyDetail.CREATE_USER;
                PMS_apply_detail.CREATE_DATE = aplyDetail.CREATE_DATE;
                PMS_apply_detail.REMARK = aplyDetail.REMARK;
                PMS_apply_detail.SEQ_NO = null;
                lstPurchaseApplyDetail.Add(PMS_apply_detail);
            }
            // Saved under the current user's UserName, while each detail keeps its bill row's
            // CREATE_USER. An empty bill still reaches SavePcureNeedStardApply, with an empty
            // list.
            bool flag = bpm.SavePcureNeedStardApply(ApplyId, Subject, new PageBase.LoginUserInfo().UserName, lstPurchaseApplyDetail);
            return flag;
        }
        #endregion

        #region InsertWMSOutBound方法
        public bool InsertWMSOutBound(string task_id)
        {
            bllPrcurePTMManage bpm = new bllPrcurePTMManage();
            // Follows the same pattern as CreatePMSApply but writes outbound orders, one per
            // material bill row.
            Core.Bussiness.WMS.bllOutbound bOutbound = new Core.Bussiness.WMS.bllOutbound();
            List<PTM_MATERIAL_BILL> MaterialBIllList = bpm.getMaterialByTask(task_id);
            List<WMS_OUTBOUND_ORDER> OutboudOrderList = new List<WMS_OUTBOUND_ORDER>();
            foreach (PTM_MATERIAL_BILL item in MaterialBIllList)
            {
                WMS_OUTBOUND_ORDER outboudOrder = new WMS_OUTBOUND_ORDER();
                outboudOrder.P_ID = CommonHelper.GetGuid;
                // The task ID fills both ORDER_ID and RESOURCE_ID, linking each outbound line back
                // to the after-sales task.
                outboudOrder.ORDER_ID = item.TASK_ID;
                outboudOrder.RESOURCE_ID = item.TASK_ID;

                outboudOrder.ORDER_TYPE = 5;//生产批次


                outboudOrder.MATERIAL_ID = item.MATERIAL_ID;
                outboudOrder.MATERIAL_NAME = item.MATERIAL_NAME;
                outboudOrder.MATERIAL_NUM = item.MATERIAL_NUM;
                // Lines start with nothing shipped and status 0; the requested quantity stays in
                // MATERIAL_NUM.
                outboudOrder.OUTBOUND_NUM = 0;
                outboudOrder.STATUS = 0;
                outboudOrder.CREATE_USER = item.CREATE_USER;
                outboudOrder.CREATE_DATE = item.CREATE_DATE;
                outboudOrder.REMARK = item.REMARK;
                outboudOrder.SEQ_NO = null;
                OutboudOrderList.Add(outboudOrder);
            }
            // Unlike the purchase application, this is saved under UserID, not UserName.
            return bOutbound.SaveDeliveryInfo(OutboudOrderList, new PageBase.LoginUserInfo().UserID);
        }
        #endregion
    }
}
