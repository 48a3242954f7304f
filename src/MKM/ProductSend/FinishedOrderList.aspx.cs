/*
 * Code-behind for a page that lists an order's finished products and its not-yet-sent accessories,
 * then turns the rows the user picked into one delivery instruction. On the first, non-Ajax load,
 * Page_Load stores the order id and the delivery process and first-activity GUIDs in hidden
 * fields. The two store read handlers later use that order id to fill the grids. The client then
 * calls SaveInstruction with the selected rows as JSON, which builds delivery rows, rechecks their
 * status, saves them and starts the delivery workflow.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.MKM;

using Ext.Net;
using PeltaroWf.Engine.Xpdl;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.MKM.ProductSend
{
    public partial class FinishedOrderList : PageBase
    {
        /// <summary>
        /// These business objects are created per page instance, so each request gets its own.
        /// </summary>
        bllProductSendInstruction _bllProductSendInstruction = new bllProductSendInstruction();
        bllDeliveryProcess _bllDeliveryProcess = new bllDeliveryProcess();
        protected void Page_Load(object sender, System.EventArgs e)
        {            
            // Store reads and direct method calls are Ajax requests, so they skip this block and
            // keep the hidden values set on the first load.
            if (!X.IsAjaxRequest)
            {                
                // Without an OrderID parameter, hdnOrderID keeps its markup value, and both grid
                // loads query with that.
                if (Request["OrderID"] != null)
                {
                    this.hdnOrderID.Text = Request["OrderID"].ToString();
                }
                this.hdProcessGUID.Value =  _bllDeliveryProcess.DeliveryProcessId;
                WorkflowService workflowService = new WorkflowService();
                // Guid.Parse throws FormatException if DeliveryProcessId is not a valid GUID, so
                // the page fails to load.
                ActivityEntity activity = workflowService.GetFirstActivity(Guid.Parse(_bllDeliveryProcess.DeliveryProcessId));
                this.hdActivityGUID.Value = activity.ActivityGUID.ToString();
            }
        }

        protected void BindStorageOrder(object sender, StoreReadDataEventArgs e)
        {
            // This relies on Page_Load having filled hdnOrderID on the initial request and on the
            // field coming back with each store read.
            this.sreStorageOrder.DataSource = _bllProductSendInstruction.GetOrderFinishedProduct(this.hdnOrderID.Text);
            this.sreStorageOrder.DataBind();
        }

        protected void BindAccessory(object sender, StoreReadDataEventArgs e)
        {
            this.sreAccessory.DataSource = _bllProductSendInstruction.GetOrderNotSendAccessories(this.hdnOrderID.Text);
            this.sreAccessory.DataBind();
        }

        [DirectMethod]
        public void SaveInstruction(string productJson, string accessoryJson, string AllUsers)
        {
            // Each array element is one grid row as a key-to-string map; a missing key makes the
            // indexers below throw KeyNotFoundException.
            Dictionary<string, string>[] productModifiedRecords = JSON.Deserialize<Dictionary<string, string>[]>(productJson);
            Dictionary<string, string>[] accessoryModifiedRecords = JSON.Deserialize<Dictionary<string, string>[]>(accessoryJson);
            List<WMS_OUTBOUND_ORDER> Wms_OB_Order_List = new List<WMS_OUTBOUND_ORDER>();
            List<MKM_DELIVERY_LIST> deliveryList = new List<MKM_DELIVERY_LIST>();
            List<string> orderIDList = new List<string>();
            List<string> accessoryIDList = new List<string>();
            // One delivery number is fetched before both loops, so every product and accessory row
            // belongs to the same delivery.
            string strDeliveryNo = _bllProductSendInstruction.GetNewDeliveryNo();
            string strUserID = new PageBase.LoginUserInfo().UserID;
            //产品记录（生产处理指令记录）
            foreach (Dictionary<string, string> productRecord in productModifiedRecords)
            {
                MKM_DELIVERY_LIST newDelivery = new MKM_DELIVERY_LIST();

                newDelivery.P_ID = CommonHelper.GetGuid;
                newDelivery.DELIVERY_NO = strDeliveryNo;
                // Product rows read the sales order id from "MKM_ORDER_ID", while accessory rows
                // read it from "ORDER_ID"; both put the row's own P_ID into ORDER_ID.
                newDelivery.MKM_ORDER_ID = productRecord["MKM_ORDER_ID"];
                newDelivery.BATCH_CODE = productRecord["BATCH_CODE"];
                newDelivery.MATERIAL_ID = productRecord["MATERIAL_ID"];
                newDelivery.MATERIAL_NAME = productRecord["MATERIAL_NAME"];
                newDelivery.SPEC_DSCR = productRecord["MATERIAL_DSCR"];
                newDelivery.ORDER_ID = productRecord["P_ID"];
                newDelivery.DELIVERY_NUM = Convert.ToDouble(productRecord["PRODUCT_NUM"]);
                // Type 1 marks product rows; accessory rows below use 2.
                newDelivery.DELIVERY_TYPE = 1;
                newDelivery.CREATE_DATE = System.DateTime.Now;
                newDelivery.CREATE_USER = strUserID;
                newDelivery.INTRUCT_DATE = System.DateTime.Now;
                newDelivery.INSTRUCT_USER = strUserID;

                // Source row ids are collected so their status can be rechecked before anything is
                // saved.
                orderIDList.Add(newDelivery.ORDER_ID);
                deliveryList.Add(newDelivery);
            }
            //其它附件记录（备品备件记录）
            foreach (Dictionary<string, string>  accessoryRecord in accessoryModifiedRecords)
            {
                MKM_DELIVERY_LIST newDelivery = new MKM_DELIVERY_LIST();
                newDelivery.P_ID = CommonHelper.GetGuid;
                newDelivery.DELIVERY_NO = strDeliveryNo;
                newDelivery.MKM_ORDER_ID = accessoryRecord["ORDER_ID"];
                newDelivery.BATCH_CODE = accessoryRecord["BATCH_CODE"];
                newDelivery.MATERIAL_ID = accessoryRecord["MATERIAL_ID"];
                newDelivery.MATERIAL_NAME = accessoryRecord["MATERIAL_NAME"];
                newDelivery.SPEC_DSCR = accessoryRecord["SPEC_DSCR"];
                newDelivery.ORDER_ID = accessoryRecord["P_ID"];
                newDelivery.DELIVERY_NUM = Convert.ToDouble(accessoryRecord["MATERIAL_NUM"]);
                newDelivery.DELIVERY_TYPE = 2;
                newDelivery.CREATE_DATE = System.DateTime.Now;
                newDelivery.CREATE_USER = strUserID;
                newDelivery.INTRUCT_DATE = System.DateTime.Now;
                newDelivery.INSTRUCT_USER = strUserID;

                accessoryIDList.Add(newDelivery.ORDER_ID);
                deliveryList.Add(newDelivery);
            }
            // Both lists must still be in status 0. The && skips the accessory check when the
            // product check fails, and a false result shows the "data changed, refresh" message.
            if (this._bllProductSendInstruction.CheckProductOrderStatus(orderIDList, 0) && this._bllProductSendInstruction.CheckAccessoriesStatus(accessoryIDList, 0))
            {
                // With no rows selected, nothing is saved and no message is shown.
                if (deliveryList.Count > 0)
                {
                    if (_bllProductSendInstruction.SaveDeliveryInstructionData(deliveryList))
                    {
                        // The workflow is started only after the save succeeds, keyed by the
                        // delivery number and given AllUsers. On failure, the alert includes
                        // wfResult.Message.
                        WfExecutedResult wfResult = _bllDeliveryProcess.StartJumpFirstStep(strDeliveryNo.ToString(), null, AllUsers);
                        if (wfResult.Status == WfExecutedStatus.Success)
                            ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>出货指示成功！</font>");
                        else
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>发货流程启动失败：" + wfResult.Message + "</font>");
                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>出货指示失败！</font>");
                    }
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>后台数据已变更，请刷新后重试！</font>");
            }
        }

        [DirectMethod(Namespace = "CompanyX")]
        public void editProduct(string id, string field, string oldValue, string newValue, object Data)
        {                       
            // The field and value arguments are ignored; the edited record is only committed in
            // the store so the grid stops treating it as modified.
            this.gpnlStorageOrder.GetStore().GetById(id).Commit();            
        }

        [DirectMethod(Namespace = "CompanyX")]
        public void editAccessory(string id, string field, string oldValue, string newValue, object Data)
        {
            // Does the same for the accessory grid's store.
            this.gpnlAccessory.GetStore().GetById(id).Commit();
        }
    }
}
