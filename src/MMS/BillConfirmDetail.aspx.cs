/*
 * Backs a page that shows the materials in an order line's BOM tree, where the order line is
 * linked to a bill-confirmation workflow instance. For each material it shows the required,
 * stocked and purchase quantities, and it lets the user save, submit or replace them. On the first
 * full load, the workflow instance yields the order id, which is kept in the hidden field
 * hdOrderId for every later method to read. GetMaterialInventory builds the grid rows and
 * sreOrder_ReadData binds them. SaveOrderBill writes confirmed rows back, SubmitBill saves and
 * then advances the workflow, and Replace swaps a material and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using B = ALSAREL.Core.Bussiness;
using ALSAREL.Component.Data;
using System.Data;
using System.Data.SqlClient;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MMS
{
    public partial class BillConfirmDetail : PageBase
    {
        private bllManufacture _bllManufacture = new bllManufacture();
        /// <summary>
        /// Starts true in every page instance and is set by SaveOrderBill; SubmitBill checks it
        /// right after saving so that a failed save stops the workflow step.
        /// </summary>
        private bool _billSaved = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax calls such as store reads and direct methods skip this block, so the order id
            // is resolved only on the first full load and is then carried in hdOrderId.
            if (!X.IsAjaxRequest)
            {

                string ProcessInstanceID = Request.QueryString["ProcessInstanceID"];
                if (ProcessInstanceID != null)
                {
                    // For any activity other than this one fixed id the page is read-only: the
                    // refresh, save, submit and replace buttons are hidden.
                    if (Request.QueryString["ActivityGUID"].ToString() != "663863db-386a-41d7-9c56-ecf077904727")
                    {
                        btnRefresh.Hide();
                        btnSave.Hide();
                        btnSubmit.Hide();
                        btnReplace.Hide();
                    }

                    int Instanceid = int.Parse(Request.QueryString["ProcessInstanceID"]);

                    bllBillConfirmProcess flow = new bllBillConfirmProcess();
                    string OrderId = flow.BillConfirmProcess(Instanceid).RECORDGUID;
                    // RECORDGUID may carry extra parts after '#'; only the text before the first
                    // '#' is used as the order id.
                    if (OrderId.IndexOf('#') != -1)
                        OrderId = OrderId.Split('#')[0];
                    hdOrderId.Text = OrderId;
                    // Called directly with null arguments to fill the store on first load; the
                    // handler ignores both arguments.
                    sreOrder_ReadData(null, null);
                }
            }
        }
        /// <summary>
        /// 获取物料库存信息
        /// </summary>
        /// <returns></returns>
        protected List<BomMaterialAppoint> GetMaterialInventory()
        {
            MKM_ORDER_DETAIL OrderDetail = _bllManufacture.GetMkmOrderDetail(hdOrderId.Text);
            MKM_ORDER order = _bllManufacture.GetMkmOrder(OrderDetail.ORDER_ID);
            string BatchCode = order.BATCH_CODE;
            //根据订单上的物料获取BOM结构树物料信息
            bllMaterialProduce bllMaterialProduce = new bllMaterialProduce(OrderDetail.MATERIAL_ID, true, OrderDetail.P_ID, null);
            // Keeps only lines that are active or new and are also flagged as in stock.
            List<BomMaterialBill> materialBillList = bllMaterialProduce.MaterialBillList.Where(x=>
            (x.ACTIVE_FLAG==1||x.NEW_FLAG==1)&&
            x.INSTOCK_FLAG==1
            ).ToList();//过滤掉停止生产的和有库存

            //不需要求采购量直接先移除
            materialBillList.RemoveAll(x => string.IsNullOrEmpty(x.PARENT_MATERIAL_ID));//先把最外层的产品移除，不参与计算过程。

            // Turns the per-unit BOM amount into a total for the order, e.g. 2 per unit on an
            // order of 5 gives 10.
            materialBillList.ForEach(x => x.Amount = x.Amount * OrderDetail.MATERIAL_NUM.Value);//BOM提供数量基础上，乘以订单上的数量得到每个物料的总需求量。

            //计算采购量
            //计算采购量
            List<BomMaterialAppoint> bomMaterialAppoints = new List<BomMaterialAppoint>();
            foreach (BomMaterialBill bill in materialBillList)
            {
                //对于与绑定的添加到列表中
                BomMaterialAppoint appoint = new BomMaterialAppoint();
                appoint.BATCH_CODE = order.BATCH_CODE;
                appoint.P_ID = bill.P_ID;
                appoint.ORDER_ID = hdOrderId.Text;
                appoint.MATERIAL_ID = bill.MATERIAL_ID;
                appoint.MATERIAL_NAME = bill.MATERIAL_NAME;
                appoint.MATERIAL_NUM = bill.Amount == null ? 0 : bill.Amount;
                appoint.DISTRIBUTE_NUM = bill.DISTRIBUTE_NUM == null ? 0 : bill.DISTRIBUTE_NUM;
                appoint.INVENTORY_NUM = bill.INVENTORY_NUM == null ? 0 : bill.INVENTORY_NUM;
                appoint.ATTACHMENT_NUM = bill.ATTACHMENT_NUM == null ? 0 : bill.ATTACHMENT_NUM;
                appoint.UNIT = bill.UNIT;
                appoint.SPEC_DSCR = bill.SPEC_DSCR;
                appoint.TEXTURE_DSCR = bill.TEXTURE_DSCR;
                appoint.FIGURE_NUMBER = bill.FIGURE_NUMBER;
                appoint.BILL_CONFIRM_FLAG = bill.BILL_CONFIRM_FLAG;
                appoint.REMARK = bill.REMARK;
                // Rows already confirmed keep their stored purchase quantity and status; only
                // unconfirmed rows are recalculated.
                if (appoint.BILL_CONFIRM_FLAG > 0)//如果已经指定的BOM
                {
                    appoint.PURCHASE_NUM = bill.PURCHASE_NUM;
                    appoint.INVENTORY_STATUS = bill.INVENTORY_STATUS;
                }
                else
                {
                    double MATERIAL_NUM = appoint.MATERIAL_NUM == null ? 0 : (double)appoint.MATERIAL_NUM;
                    double ATTACHMENT_NUM = appoint.ATTACHMENT_NUM == null ? 0 : (double)appoint.ATTACHMENT_NUM;
                    double INVENTORY_NUM = appoint.INVENTORY_NUM == null ? 0 : (double)appoint.INVENTORY_NUM;
                    double DISTRIBUTE_NUM = appoint.DISTRIBUTE_NUM == null ? 0 : (double)appoint.DISTRIBUTE_NUM;
                    // Free stock is inventory minus distributed, and need is material plus
                    // attachment. Example: material 10, attachment 2, inventory 15 and distributed
                    // 5 give free 10 against need 12, so the status is "0" and the purchase is 2.
                    // With inventory 20, free stock is 15, the status is "1" and the raw purchase
                    // of -3 is clamped to 0 two lines below.
                    appoint.INVENTORY_STATUS = (INVENTORY_NUM - DISTRIBUTE_NUM) >= (MATERIAL_NUM + ATTACHMENT_NUM) ? "1" : "0";
                    appoint.PURCHASE_NUM = MATERIAL_NUM + ATTACHMENT_NUM - (INVENTORY_NUM - DISTRIBUTE_NUM);//完成配料数需求 
                    appoint.PURCHASE_NUM = appoint.PURCHASE_NUM > 0 ? appoint.PURCHASE_NUM : 0;
                }

                bomMaterialAppoints.Add(appoint);
            }

            return bomMaterialAppoints;

        }

        protected void sreOrder_ReadData(object sender, StoreReadDataEventArgs e)
        {

            sreOrder.DataSource = GetMaterialInventory();
            sreOrder.DataBind();
        }

        /// <summary>
        /// 订单BOM保存
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SaveOrderBill(string Values)
        {
            int currentStatus = 1;//正常
            Dictionary<string, string>[] datas = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            // An empty array returns without touching _billSaved, so it stays true and SubmitBill
            // still goes on to submit.
            if (datas.Count() == 0)
            {
                return;
            }

            ALSAREL.Core.Bussiness.MMS.bllManufacture bllMans = new ALSAREL.Core.Bussiness.MMS.bllManufacture();
            List<MMS_ORDER_BILL> orderBills = new List<MMS_ORDER_BILL>();
            foreach (Dictionary<string, string> list in datas)
            {
                // P_ID can be a comma-separated list; only its first entry is saved, and rows
                // whose first entry is empty are skipped.
                string[] pids = list["P_ID"].Split(',');
                string pid = pids[0];
                if (!string.IsNullOrEmpty(pid)) //有增加的BOM   修改和删除的BOM和增加的BOM都要保存
                {
                    MMS_ORDER_BILL orderBill = new MMS_ORDER_BILL();
                    orderBill.P_ID = pid;
                    orderBill.ORDER_ID = list["ORDER_ID"];
                    orderBill.MATERIAL_ID = list["MATERIAL_ID"];
                    orderBill.INVENTORY_STATUS = list["INVENTORY_STATUS"];
                    orderBill.FIGURE_NUMBER = list["FIGURE_NUMBER"];
                    // Rows marked as in stock save a purchase quantity of 0, whatever value the
                    // grid sent.
                    if (orderBill.INVENTORY_STATUS == "0")//没有库存需要购买
                        orderBill.PURCHASE_NUM = double.Parse(list["PURCHASE_NUM"].ToString());
                    else
                        orderBill.PURCHASE_NUM = 0;
                    // Flag 1 marks the row as confirmed, so GetMaterialInventory will show its
                    // stored values instead of recalculating them.
                    orderBill.BILL_CONFIRM_FLAG = currentStatus;
                    orderBill.REMARK = list["REMARK"];
                    orderBills.Add(orderBill);
                }
            }
            int result = bllMans.UpdateOrderBill(orderBills);
            // Only a result of -1 or lower counts as failure.
            _billSaved = result > -1;
            if (result > -1)
            {
                //更新成功，刷新grid数据
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "保存成功");
                // Reloading the store calls sreOrder_ReadData again, so the grid shows the saved
                // rows.
                gpnlOrder.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "保存失败");
            }
        }

        /// <summary>
        /// 提交BOM至WF
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SubmitBill(string Values)
        {
            // Saving must come first, because the workflow step runs only after SaveOrderBill has
            // set _billSaved.
            SaveOrderBill(Values);
            if (!_billSaved)
                return;

            bllBillConfirmProcess Flow = new bllBillConfirmProcess();
            string USERID = new LoginUserInfo().UserID;
            int UserNum = int.Parse(new LoginUserInfo().UserNum);
            var ret = Flow.RunBillConfirmProcess(hdOrderId.Text, UserNum, "F2", null);//自定义按钮编码默认 F0;F1: 回退上一步,F2:提交下一步
            // An empty message from the workflow means success; any other message is shown to the
            // user as a notice.
            if (string.IsNullOrEmpty(ret.Message))
            { ShowMsgHelper.ShowMessageBoxAlert("提示", "提交成功"); }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", ret.Message);
            }
        }

        /// <summary>
        /// 物料替换
        /// </summary>
        /// <param name="BillID"></param>
        /// <param name="MaterialID"></param>
        /// <returns></returns>
        [DirectMethod]
        public string Replace(string BillID,string MaterialID)
        {
            bllMaterialBillDesign bllMaterialBill = new bllMaterialBillDesign();
            // The result code is returned to the client as a string, and the grid reload and
            // window hide happen whatever its value.
            int result = bllMaterialBill.ReplaceOneBill(BillID, MaterialID);

            this.gpnlOrder.GetStore().Reload();
            this.FindWin.Hide();
            return result.ToString();

        }
    }
}
