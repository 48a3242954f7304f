/*
 * An Ext.Net page for quality judgement of manufacturing orders. Two grids list the orders that
 * still await a judgement and those already judged, and each grid is filled from bllQuality using
 * the logged-in user's id. SaveUnQuality records a judgement for each submitted row and logs a
 * deal record when any units failed. Once an order's judgement count reaches its processed-step
 * count, SaveUnQuality advances the workflow from step "J7", with the task type chosen by the
 * order id's first letter. DelQuality reverses these steps where the workflow state allows it. The
 * material-requirement window reads its order and process from hidOrderId and hidProcessId, so
 * those fields must be set before its store loads or its save and clear methods run.
 */
namespace ALSAREL.Site.QMS
{
    using ALSAREL.Component.Tools.DotNetCode;
    using ALSAREL.Component.Tools.DotNetUI;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.MMS;
    using ALSAREL.Core.Bussiness.QMS;
    using ALSAREL.Core.Bussiness.WFS;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web.UI;

    public class ManufactureQuality : PageBase
    {
        /// <summary>
        /// Shared business object used by every bind, save and delete method on the page.
        /// </summary>
        bllQuality _bllQuality = new bllQuality();
        bllUserManage _bllUserManage = new bllUserManage();

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Hidden hidJson;
        protected Hidden hidCollapsed;
        protected Hidden hidOrderId;
        protected Hidden hidProcessId;
        protected Hidden hidRowIdx;

        #region Model控件
        protected UserControls.wucButtonTools buttonTools;
        #endregion

        #region 其他控件
        #region 未填单列表

        protected GridPanel gpnlUnQuality;

        protected Store sreUnQuality;

        protected GridView GridView2;

        protected GroupingSummary GroupingSummary1;

        protected CheckboxSelectionModel CheckboxSelectionModel2;
        #endregion
        #region 已填单列表

        protected GridPanel gpnlQuality;

        protected Store sreQuality;

        protected GridView GridView4;

        protected GroupingSummary GroupingSummary2;
        #endregion
        #region 不合格时需要修改工艺路线弹窗
        protected Window winMaterialRequire;

        protected GridPanel gpnlMaterialRequire;

        protected Toolbar Toolbar3;

        protected Button btnSaveItem;

        protected Button btnClearRequire;

        protected Store sreMaterialRequire;

        protected GridView GridView1;
        #endregion
        #region 打开详细弹窗信息

        protected Window winDetail;

        protected FormPanel fplDetail;

        protected TextField tfOrderId;

        protected TextField tfSeqNo;

        protected TextField tfProcessId;

        protected TextField tfProcessName;

        protected TextField tfBillId;

        protected TextField tfMaterialName;

        protected TextField tfMaterialId;

        protected TextField tfTestNum;

        protected NumberField nfUnQualifiedNum;

        protected TextArea taUnqualifiedReason;

        protected TextArea taRemark;

        protected Button Button1;

        protected Button Button2;
        #endregion
        #endregion

        /// <summary>
        /// 页面加载时自动执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The first-load branch is empty, so no grid is filled here; each grid gets its rows
            // only through the Init* read handlers below.
            if (!X.IsAjaxRequest)
            {

            }
        }
        
        /// <summary>
        /// 绑定制造情况流程—已填单的列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitQuality(object sender, StoreReadDataEventArgs e)
        {
            this.QualityBindData();
        }

        /// <summary>
        /// 绑定制造情况流程—未填单的列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitUnQuality(object sender, StoreReadDataEventArgs e)
        {
            this.UnQualityBindData();
        }

        /// <summary>
        /// 绑定不合格时需要修改的工艺路线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitMaterialRequire(object sender, StoreReadDataEventArgs e)
        {
            this.MaterialRequireBindData();
        }
        /// <summary>
        /// 绑定制造情况流程—未填单的列表
        /// </summary>
        private void UnQualityBindData()
        {
            // Rows come from a query keyed on the logged-in user's id, so each user sees only what
            // that query returns for their id.
            Store store = this.gpnlUnQuality.GetStore();
            string userId = new PageBase.LoginUserInfo().UserID;
            store.DataSource = _bllQuality.GetManufactureUnQuality(userId);
            store.DataBind();
        }

        /// <summary>
        /// 绑定制造情况流程—已填单的列表
        /// </summary>
        private void QualityBindData()
        {
            Store store = this.gpnlQuality.GetStore();
            string userId = new PageBase.LoginUserInfo().UserID;
            store.DataSource = _bllQuality.GetManufactureQuality(userId);
            store.DataBind();
        }

        /// <summary>
        /// 绑定不合格时需要修改的工艺路线
        /// </summary>
        private void MaterialRequireBindData()
        {
            // The order is looked up from the id held in hidOrderId, so that field must be set
            // before this store asks for data.
            string orderId = hidOrderId.Text;
            bllManufacture manufact = new bllManufacture();
            MMS_ORDER order = manufact.GetTaskById(orderId);
            string selfMaterialId = order.MATERIAL_ID;
            string billId = order.BILL_ID;
            // The order's bill is loaded so that its confirmed produce list can supply the
            // candidate materials for the window.
            bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(billId, true, true);
            List<BomMaterialBill> materialList = bllMaterialProduce.GetProduceBillConfirm(null).Where(x => x.ACTIVE_FLAG == 1).ToList();            //排除订单上的料号，要求上料只能是要求表上的料号
            // Rows for the order's own material are removed, so it cannot be offered as an input.
            // For example, an order for M1 with active bill rows M1, M2 and M3 lists only M2 and
            // M3.
            materialList.RemoveAll(x => x.MATERIAL_ID == order.MATERIAL_ID);
            materialList.RemoveAll(x=>x.MATERIAL_ID==selfMaterialId);


            Store store = this.gpnlMaterialRequire.GetStore();
            store.DataSource = materialList;
            store.DataBind();
        }

        #region 制造情况流程
        #region 制造情况流程—操作—全部方法
        /// <summary>
        /// 添加制造情况信息的保存方法
        /// </summary>
        [DirectMethod]
        public void SaveUnQuality(string Values)
        {
            // Values is a JSON array of row dictionaries from the client; an empty array returns
            // at once and skips the grid reload at the end.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> item in records)
            {
                //主键
                if (item.Count < 10)
                {
                    continue;
                }
                // New GUID for the judgement record. It differs from p_id, the row's own P_ID,
                // which is used later only to count the processed steps.
                string p_Id = CommonHelper.GetGuid;

                string p_id = item["P_ID"];
                string instructionPId = item["INSTRUCTION_P_ID"];
                string itemId = item["ITEM_ID"];
                string orderId = item["ORDER_ID"];
                string batchCode = "";
                // The batch code comes from the first returned row and stays empty when there is
                // none. It is used only for the storage order of "A" orders.
                DataTable batchCodeTable = _bllQuality.GetBatchCodeByOrderId(orderId);
                if (batchCodeTable.Rows.Count>0)
                {
                    batchCode = batchCodeTable.Rows[0]["BATCH_CODE"].ToString();
                }

                string instructionMaterialId = item["INSTRUCTION_MATERIAL_ID"];
                string instructionMaterialName = item["INSTRUCTION_MATERIAL_NAME"];
                string instructionMaterialNumTemp = item["INSTRUCTION_MATERIAL_NUM"];
                // Empty numeric fields are treated as 0. Non-numeric text makes Convert.ToInt32
                // throw and stops the loop, and rows saved before that point stay saved.
                if (string.IsNullOrEmpty(instructionMaterialNumTemp))
                {
                    instructionMaterialNumTemp = "0";
                }
                int instructionMaterialNum = Convert.ToInt32(instructionMaterialNumTemp);
                string instructionRemark = item["INSTRUCTION_REMARK"];
                string instructionSeqNoTemp = item["INSTRUCTION_SEQ_NO"];
                if (string.IsNullOrEmpty(instructionSeqNoTemp))
                {
                    instructionSeqNoTemp = "0";
                }
                int instructionSeqNo = Convert.ToInt32(instructionSeqNoTemp);

                string seqNOTemp = item["SEQ_NO"];//sort
                if (string.IsNullOrEmpty(seqNOTemp))
                {
                    seqNOTemp = "0";
                }
                int seqNO = Convert.ToInt32(seqNOTemp);




                string processId = item["PROCESS_ID"];//processId
                string processName = item["PROCESS_NAME"];//processName
                string billId = item["BILL_ID"];//billId
                string materialId = item["MATERIAL_ID"];//materialId
                string materialName = item["MATERIAL_NAME"];//materialName
                string unqualifiedNumTemp = item["UNQUALIFIED_NUM"];//Problemnum
                if (string.IsNullOrEmpty(unqualifiedNumTemp))
                {
                    unqualifiedNumTemp = "0";
                }
                int unqualifiedNum = Convert.ToInt32(unqualifiedNumTemp);
                string unqualifiedReason = item["UNQUALIFIED_REASON"];//TheQuestion
                string numtemp = item["NUM"];
                if (string.IsNullOrEmpty(numtemp))
                {
                    numtemp = "0";
                }
                int num = Convert.ToInt32(numtemp);
                string createUser = new PageBase.LoginUserInfo().UserID;

                // The instruction quantity is passed for both quantity parameters, the same
                // pairing as ORDER_NUM and TEST_NUM on the deal record below, and the final 2
                // matches that record's ORDER_TYPE.
                _bllQuality.AddUnqualifiedRecord(p_Id, orderId, processId, (int)instructionMaterialNum, (int)instructionMaterialNum, unqualifiedNum, unqualifiedReason, createUser, seqNO, 2);

                // DelQuality reverses this call with RecoverInstruction on the same instruction
                // id.
                _bllQuality.UpdateInstruction(instructionPId);

                // A deal record is written only when some units failed. Its P_ID is the
                // instruction id, which DelQuality later uses to delete it.
                if (unqualifiedNum > 0)
                {
                    QMS_UNQUALIFIED_DEAL_RECORD model = new QMS_UNQUALIFIED_DEAL_RECORD();
                    model.P_ID = instructionPId;
                    model.ORDER_ID = orderId;
                    model.ITEM_ID = itemId;
                    model.MATERIAL_ID = materialId;
                    model.MATERIAL_NAME = materialName;
                    model.ORDER_NUM = instructionMaterialNum;
                    model.TEST_NUM = instructionMaterialNum;
                    model.UNQUALIFIED_NUM = unqualifiedNum;
                    model.UNQUALIFIED_REASON = unqualifiedReason;
                    model.SEQ_NO = seqNO;
                    model.STATUS = 0;
                    model.REMARK = instructionRemark;
                    model.CREATE_DATE = DateTime.Now;
                    model.CREATE_USER = createUser;
                    model.PROCESS_ID = processId;
                    model.PROCESS_NAME = processName;
                    model.BILL_ID = billId;
                    model.ORDER_TYPE = 2;
                    _bllQuality.AddQMSUnqualifiedDealRecord(model);
                }

                // Number of processed steps, looked up by the row's P_ID; a missing row counts as
                // 0.
                DataTable orderProcessNumTable = _bllQuality.GetMmsOrderProcessNumByProcessId(p_id);
                string orderProcessNumTemp = "0";
                if (orderProcessNumTable.Rows.Count > 0)
                {
                    orderProcessNumTemp = orderProcessNumTable.Rows[0]["NUM"].ToString();
                }
                int orderProcessNum = Convert.ToInt32(orderProcessNumTemp);//判定制造记录工序数量（已经判定的工序）

                // Called with the order id, so the count covers all judgement records on the same
                // order.
                DataTable unQualityNumTable = _bllQuality.GetQmsUnqualifiedRecordNumByProcessId(orderId);
                string unQualityNumTemp = "0";
                if (unQualityNumTable.Rows.Count > 0)
                {
                    unQualityNumTemp = unQualityNumTable.Rows[0]["NUM"].ToString();
                }
                int qmsUnqualifiedRecordNum = Convert.ToInt32(unQualityNumTemp);//判定记录数（已经同单号判定数量）

                // The workflow advances only when judgements cover every processed step and at
                // least one judgement exists. For example, 3 steps with 3 records advances, 3
                // steps with 2 records waits, and 0 with 0 does nothing.
                if(qmsUnqualifiedRecordNum >= orderProcessNum && qmsUnqualifiedRecordNum>0)
                {
                    // The order id's first letter picks the branch. "A" orders get a storage order
                    // and then run with TaskType "1"; "C" orders only run with TaskType "2"; any
                    // other letter stops here. An empty order id makes Substring throw.
                    if (orderId.Substring(0, 1).ToUpper().Equals("A"))
                    {

                        // The storage order reuses the instruction material and quantity, plus the
                        // batch code read above. DelQuality deletes it again through
                        // DelStorageOrder.
                        this._bllQuality.AddStorageOrder(instructionPId, orderId, batchCode, 2,
                            instructionMaterialId, instructionMaterialName, (int)instructionMaterialNum,
                            (int)instructionMaterialNum, createUser, instructionRemark, instructionSeqNo);

                        //20170601 执行下一步时状态设定变更
                        bllManufactureProcess manufacture = new bllManufactureProcess();

                        IDictionary<string, string> formVariables = new Dictionary<string, string>();
                        formVariables.Add("TaskType", "1");
                        // The workflow moves on from step "J7" under the login's UserNum, which
                        // must parse as an int or int.Parse throws.
                        manufacture.RunManufactureProcess(orderId, int.Parse(new PageBase.LoginUserInfo().UserNum), "J7", formVariables);
                    }
                    else if (orderId.Substring(0, 1).ToUpper().Equals("C"))
                    {
                        bllManufactureProcess manufacture = new bllManufactureProcess();


                        IDictionary<string, string> formVariables = new Dictionary<string, string>();
                        formVariables.Add("TaskType", "2");
                        manufacture.RunManufactureProcess(orderId, int.Parse(new PageBase.LoginUserInfo().UserNum), "J7", formVariables);
                    }
                }
            }
            // Both grids reload once, after all rows are handled, so judged rows move from the
            // unfilled list to the filled one.
            sreUnQuality.Reload();
            sreQuality.Reload();
        }

        /// <summary>
        /// 撤销制造情况信息
        /// </summary>
        [DirectMethod]
        public void DelQuality(string Values)
        {
            // Set when an "A" order cannot be undone; the warning is shown only once, after every
            // row has been processed.
            bool isAlert = false;

            // Same row format as SaveUnQuality, so rows with fewer than 10 keys are skipped here
            // as well.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> item in records)
            {
                //主键
                if (item.Count < 10)
                {
                    continue;
                }
                // Unlike in SaveUnQuality, p_Id here is the row's own P_ID; the "C" branch uses it
                // to count processed steps.
                string p_Id = item["P_ID"];
                string instructionPId = item["INSTRUCTION_P_ID"];
                string orderId = item["ORDER_ID"];
                string itemId = item["ITEM_ID"];
                string instructionMaterialId = item["INSTRUCTION_MATERIAL_ID"];
                string instructionMaterialName = item["INSTRUCTION_MATERIAL_NAME"];
                string instructionMaterialNumTemp = item["INSTRUCTION_MATERIAL_NUM"];
                if (string.IsNullOrEmpty(instructionMaterialNumTemp))
                {
                    instructionMaterialNumTemp = "0";
                }
                int instructionMaterialNum = Convert.ToInt32(instructionMaterialNumTemp);
                string instructionRemark = item["INSTRUCTION_REMARK"];
                string instructionSeqNo = item["INSTRUCTION_SEQ_NO"];
                string seqNO = item["SEQ_NO"];//sort
                string processId = item["PROCESS_ID"];//processId
                string processName = item["PROCESS_NAME"];//processName
                string billId = item["BILL_ID"];//billId
                string materialId = item["MATERIAL_ID"];//materialId
                string materialName = item["MATERIAL_NAME"];//materialName
                string unqualifiedNumTemp = item["UNQUALIFIED_NUM"];//Problemnum
                if (string.IsNullOrEmpty(unqualifiedNumTemp))
                {
                    unqualifiedNumTemp = "0";
                }
                int unqualifiedNum = Convert.ToInt32(unqualifiedNumTemp);
                string unqualifiedReason = item["UNQUALIFIED_REASON"];//TheQuestion

                //解决【将“包装”重新设置为“电镀，重新包装成功之后，就不能重新撤销合格判定单了】
                if (orderId.Substring(0, 1).ToUpper().Equals("A"))
                {
                    //生产订单 相关流程
                    bllManufactureProcess manufact = new bllManufactureProcess();

                    IDictionary<string, string> formVariables = new Dictionary<string, string>();
                    formVariables.Add("TaskType", "1");
                    // Uses the same "J7" step and TaskType "1" that SaveUnQuality used to advance,
                    // so nextStatus is the status an order holds right after its judgement moved
                    // it on.
                    string nextStatus = manufact.GetNextStatusCode("J7", formVariables);//获取当前流程的下一个正常步骤
                    string recordStatus = manufact.GetManufactrueProcess(orderId).STATUS;
                    // Undo is allowed only while the order sits at that next status, at J7 or at
                    // J6; an order that has moved further keeps its records. Only at the next
                    // status is the storage order deleted and the workflow sent back before the
                    // records are removed.
                    if (nextStatus == recordStatus || recordStatus == "J7" || recordStatus == "J6")
                    {
                        //撤销不合格判定是继续往下执行
                        if (nextStatus == recordStatus)
                        {
                            // The storage order made on save is deleted before the workflow is
                            // sent back from its current status.
                            this._bllQuality.DelStorageOrder(orderId);

                            manufact.SendBackManufactrueProcess(orderId, int.Parse(new PageBase.LoginUserInfo().UserNum), recordStatus);
                        }

                        //撤销不合格判定记录
                        if (unqualifiedNum > 0)
                        {
                            // A deal record exists only when units failed, mirroring the check in
                            // SaveUnQuality.
                            this._bllQuality.DelQMSUnqualifiedDealRecordByPId(instructionPId);
                        }
                        // Removes the judgement record for this order and process, then undoes
                        // UpdateInstruction, which puts the row back in the unfilled list.
                        this._bllQuality.DelUnqualifiedRecordByOrderIdAndProcessId(orderId, processId);
                        _bllQuality.RecoverInstruction(instructionPId);


                        
                    }
                    else
                    {
                        // Blocked rows keep all their records and only raise the alert flag.
                        if (recordStatus != "J7")
                        {
                            isAlert = true;
                        }
                    }
                }
                else if (orderId.Substring(0, 1).ToUpper().Equals("C"))
                {
                    //研发订单
                    //判断是否部分不合格，若全部不合格，则撤销合格判定，需要往下退一步
                    DataTable orderProcessNumTable = _bllQuality.GetMmsOrderProcessNumByProcessId(p_Id);
                    // "C" orders repeat the save-side count check, and the counts are read before
                    // this row's records are deleted. If judgements covered every processed step,
                    // the main workflow was advanced on save, so ReverseMainProcess steps it back.
                    string orderProcessNumTemp = "0";
                    if (orderProcessNumTable.Rows.Count > 0)
                    {
                        orderProcessNumTemp = orderProcessNumTable.Rows[0]["NUM"].ToString();
                    }
                    int orderProcessNum = Convert.ToInt32(orderProcessNumTemp);//判定制造记录工序数量（已经判定的工序）

                    DataTable unQualityNumTable = _bllQuality.GetQmsUnqualifiedRecordNumByProcessId(orderId);
                    string unQualityNumTemp = "0";
                    if (unQualityNumTable.Rows.Count > 0)
                    {
                        unQualityNumTemp = unQualityNumTable.Rows[0]["NUM"].ToString();
                    }
                    int qmsUnqualifiedRecordNum = Convert.ToInt32(unQualityNumTemp);//判定记录数（已经同单号判定数量）
                    if (qmsUnqualifiedRecordNum >= orderProcessNum && qmsUnqualifiedRecordNum > 0)
                    {
                        bllManufactureProcess manufact = new bllManufactureProcess();
                        manufact.ReverseMainProcess(orderId);
                    }

                    //撤销不合格判定记录
                    if (unqualifiedNum > 0)
                    {
                        this._bllQuality.DelQMSUnqualifiedDealRecordByPId(instructionPId);
                    }
                    this._bllQuality.DelUnqualifiedRecordByOrderIdAndProcessId(orderId, processId);
                    _bllQuality.RecoverInstruction(instructionPId);
                }

            }
            // Both grids reload before the alert, so the lists are current when the warning
            // appears.
            sreQuality.Reload();
            sreUnQuality.Reload();

            if (isAlert)
            {
                ShowMsgHelper.ShowMessageBoxAlert("请注意", "存在订单已经流转到后续流程，此订单无法撤销！");
            }
        }
        #endregion

        /// <summary>
        /// 添加修改工艺路线
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SaveMaterialRequire(string Values)
        {
            // Each row is one material line from the requirement window; the order and process
            // come from the hidden fields, not from the rows.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (records.Count() == 0)
            {
                return;
            }
            int orderSeqNo = 0;
            foreach (Dictionary<string, string> item in records)
            {
                //主键
                string p_Id = CommonHelper.GetGuid;

                string orderId = hidOrderId.Text;
                string processId = hidProcessId.Text;
                // No BOM id is passed; every line is saved with an empty bomId.
                string bomId = "";
                string materialId = item["MATERIAL_ID"];
                string materialName = item["MATERIAL_NAME"];
                string materialRequireNumTemp = item["MATERIAL_REQUIRE_NUM"];
                if (string.IsNullOrEmpty(materialRequireNumTemp))
                {
                    materialRequireNumTemp = "0";
                }
                int materialRequireNum = Convert.ToInt32(materialRequireNumTemp);
                string createUser = new PageBase.LoginUserInfo().UserID;
                string remark = item["REMARK"];
                orderSeqNo++;

                //先执行判断，这一次是新增还是修改，若是修改，则先删除原来的关系，再添加
                DataTable materialRequireTable = _bllQuality.ExistMaterialRequireByOrderIdAndProcessId(orderId,processId);
                if (orderSeqNo == 1 && materialRequireTable.Rows.Count>0)
                {
                    _bllQuality.DelMaterialRequireByOrderIdAndProcessId(orderId, processId);
                }

                // The hide, reload and message run after each successful insert, so submitting
                // several rows repeats them once per row.
                if (_bllQuality.AddMaterialRequire(p_Id, orderId, processId, bomId, materialId, materialName, materialRequireNum, createUser, remark, orderSeqNo) > 0)
                {
                    winMaterialRequire.Hidden = true;
                    sreUnQuality.Reload();
                    sreQuality.Reload();

                    ShowMsgHelper.ShowMessageBoxAlert("提示", "保存成功！");
                }
            }
        }

        /// <summary>
        /// 清除订单的上料信息
        /// </summary>
        [DirectMethod]
        public void ClearMaterialRequire()
        {
            string orderId = hidOrderId.Text;
            string processId = hidProcessId.Text;


            // Deletes every requirement line for the order and process. The window closes and the
            // message shows only when at least one row was removed; otherwise nothing visible
            // happens.
            if (_bllQuality.DelMaterialRequireByOrderIdAndProcessId(orderId, processId) > 0)
            {
                winMaterialRequire.Hidden = true;
                sreUnQuality.Reload();

                ShowMsgHelper.ShowMessageBoxAlert("提示", "清除成功！");
            }
        }
        #endregion
    }
}
