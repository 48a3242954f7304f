/*
 * Edits an order on an Ext.Net page. The first, non-Ajax load fills the header form from the
 * OrderID request value and adds one grid column per append property. Later store reads, direct
 * events and direct methods read and write order details, accessories and the order itself through
 * bllMarketOrder and bllAppend. Every handler keys its work on the order ID text field, so the
 * form must be filled before any grid loads or saves. Publishing a product notice starts the
 * workflow for the order, but only once it has at least one detail or accessory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using System.Data;
using PeltaroWf.Helper;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderView2 : PageBase
    {
        /// <summary>
        /// ASP.NET builds a new page object for each request, so each request gets its own set of
        /// these business objects.
        /// </summary>
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllAppend _bllAppend = new bllAppend();
        bllProduceNoticeProcess _bllProduceNoticeProcess = new bllProduceNoticeProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on a full page load; Ajax direct events and store reads skip it, so the
            // form and columns are set up once. The header form and the attachment owner are set
            // only when an OrderID is supplied, while the append columns are added either way.
            if (!X.IsAjaxRequest)
            {
                if (Request["OrderID"]!=null)
                {
                    SetForm(Request["OrderID"].ToString());
                    wucAttachmentUploaderExtend.ObjectID = Request["OrderID"].ToString();
                }
                AddAppendColumns();
            }
        }
        protected void BindCustomer(object sender, StoreReadDataEventArgs e)
        {
            bllCustomer bll = new bllCustomer();
            gpnlCustomer.GetStore().DataSource = bll.GetTables();
            gpnlCustomer.GetStore().DataBind();
        }

        /// <summary>
        /// Adds the append property model fields before binding, so the columns added in
        /// AddAppendColumns find matching fields. It loads all detail instances with their append
        /// property values and then filters them in memory down to the current order.
        /// </summary>
        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            AddAppendModelFields();
            Store store = gpnlOrderDetail.GetStore();
            DataTable dt = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID, "P_ID");
            DataView dv = new DataView(dt);
            // Doubling single quotes keeps an apostrophe in the order ID from ending the string
            // literal in the RowFilter expression.
            dv.RowFilter = "ORDER_ID= '" + tfdOrderID.Text.Replace("'", "''") + "'";
            store.DataSource = dv;
            store.DataBind();
        }

        protected void BindMaterial(object sender, StoreReadDataEventArgs e)
        {
            gpnlMaterial.GetStore().DataSource = _bllMarketOrder.GetAccessoriesForSelect();
            gpnlMaterial.GetStore().DataBind();

        }

        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            gpnlAccessory.GetStore().DataSource = _bllMarketOrder.GetAccessories(tfdOrderID.Text);
            gpnlAccessory.GetStore().DataBind();
        }

        protected void BindProduct(object sender,StoreReadDataEventArgs e)
        {
            gpnlProduct.GetStore().DataSource = _bllMarketOrder.GetProductsForSelect();
            gpnlProduct.GetStore().DataBind();
        }

        /// <summary>
        /// Takes the grid's batched change set and applies each accessory record by action type.
        /// Created and updated records are bound to the current order, given status 0 and stamped
        /// with the current time and user before being written.
        /// </summary>
        protected void SaveAccessories(object sender, BeforeStoreChangedEventArgs e)
        {
            string jsonData = e.DataHandler.JsonData;
            StoreDataHandler dataHandler = new StoreDataHandler(jsonData);
            List<MKM_ORDER_ACCESSORY> moaList = dataHandler.ObjectData<MKM_ORDER_ACCESSORY>();
            foreach (MKM_ORDER_ACCESSORY moa in moaList)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:
                        _bllMarketOrder.DeleteAccessory(moa);
                        break;
                    case StoreAction.Update:
                        moa.ORDER_ID = tfdOrderID.Text;
                        moa.STATUS = 0;
                        moa.CREATE_DATE = DateTime.Now;
                        moa.CREATE_USER = (new LoginUserInfo()).UserID;
                        _bllMarketOrder.UpdateAccessory(moa);
                        break;
                    case StoreAction.Create:
                        moa.ORDER_ID = tfdOrderID.Text;
                        moa.STATUS = 0;
                        moa.CREATE_DATE = DateTime.Now;
                        moa.CREATE_USER = (new LoginUserInfo()).UserID;
                        _bllMarketOrder.AddAccessory(moa);
                        break;
                }
            }
            // Only created and updated records are echoed back so the client store can take their
            // saved values; destroyed records have nothing to return.
            if(e.Action != StoreAction.Destroy)
            {
                foreach (MKM_ORDER_ACCESSORY moa in moaList)
                {
                    e.ResponseRecords.Add(moa);
                }
            }
            // Cancelling stops the store from running its own handling of the change set, because
            // the records were already written above.
            e.Cancel = true;
        }

        /// <summary>
        /// An empty hidden P_ID means a new detail, which gets a fresh GUID and create stamps;
        /// otherwise the existing row is updated with modify stamps. ResetDetailForm clears that
        /// hidden field and SetDetailForm fills it, so they decide which branch runs.
        /// </summary>
        protected void SaveDetail(object sender, DirectEventArgs e)
        {
            MKM_ORDER_DETAIL mod = new MKM_ORDER_DETAIL();
            mod.ORDER_ID = tfdOrderID.Text;
            mod.MATERIAL_ID = tfdMaterialID.Text;
            mod.MATERIAL_NAME = tfdMaterialName.Text;
            mod.MATERIAL_DSCR = tfdMaterialDscr.Text;
            mod.MATERIAL_NUM = Convert.ToDouble(nfdMaterialNum.Value);
            mod.REMARK = tfdDetailRemark.Text;
            bool result = false;
            if (string.IsNullOrEmpty(hidPID.Text))
            {
                mod.P_ID = CommonHelper.GetGuid;
                mod.CREATE_DATE = DateTime.Now;
                mod.CREATE_USER = (new LoginUserInfo()).UserID;
                result = _bllMarketOrder.AddDetail(mod);
            }
            else
            {
                mod.P_ID = hidPID.Text;
                mod.MODIFY_DATE = DateTime.Now;
                mod.MODIFY_USER = (new LoginUserInfo()).UserID;
                result = _bllMarketOrder.UpdateDetail(mod);
            }
            // Append properties are saved under mod.P_ID only after the detail write succeeds, so
            // a new detail's GUID already exists. The grid is then reloaded so the change shows.
            if (result)
            {
                wucAppendProperty.SaveAppendProperty(mod.P_ID);
                winDetail.Hide();
                ((Store)gpnlOrderDetail.GetStore()).Reload();
            }
        }

        [DirectMethod()]
        public void DeleteDetail(string pID)
        {
            // Removes the detail record and then the append property values stored under the same
            // key, so no values are left without their detail.
            _bllMarketOrder.DeleteDetail(new MKM_ORDER_DETAIL(){P_ID = pID,MODIFY_DATE = DateTime.Now,MODIFY_USER = (new LoginUserInfo()).UserID});
            _bllAppend.DeletePropertyValueByKey(pID);
            ((Store)gpnlOrderDetail.GetStore()).Reload();
        }

        /// <summary>
        /// Rebuilds the whole order from the form and updates it, with the status fixed to "1" and
        /// the create stamps set to the current time and user. An empty delivery date is stored as
        /// null; otherwise the text is parsed as a DateTime. The Update result picks the green or
        /// red message box shown to the user.
        /// </summary>
        [DirectMethod()]
        public void SaveOrder()
        {
            MKM_ORDER mo = new MKM_ORDER();
            mo.ORDER_ID = tfdOrderID.Text;
            mo.BATCH_CODE = tfdBatchCode.Text;
            mo.PROJECT_ID = tfdProjectID.Text;
            mo.PROJECT_NAME = tfdProjectName.Text;
            mo.ORDER_AMOUNT = null;
            if (string.IsNullOrEmpty(dfdPlanDeliveryDate.Text))
            {
                mo.PLAN_DELIVERY_DATE = null;

            }
            else
            {
                mo.PLAN_DELIVERY_DATE = DateTime.Parse(dfdPlanDeliveryDate.Text);
            }
            mo.STATUS = "1";
            mo.PACKING_TYPE = cbxPackingType.SelectedItem.Value;
            mo.TRANSPORT_TYPE = cbxTransportType.SelectedItem.Value;
            mo.CUSTOMER = tfdCustomer.Text;
            mo.CONTACTOR = tfdContactor.Text;
            mo.TELPHONE = tfdTelephone.Text;
            mo.CONTRACT_ID = tfdContractID.Text;
            mo.CREATE_DATE = DateTime.Now;
            mo.CREATE_USER = (new LoginUserInfo()).UserID;
            mo.REMARK = txaRemark.Text;
            mo.PRODUCT_REMARK = txaProductRemark.Text;
            mo.APPINSTANCE_ID = "";
            mo.DESIGN_TYPE = Convert.ToDecimal(cbxDesignType.SelectedItem.Value);
            mo.DESIGN_USER = "";
            mo.ORDER_AMOUNT =Convert.ToDecimal(nfdOrderAmount.Value);
            if (_bllMarketOrder.Update(mo))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// When no order matches, the form is left as it is.
        /// </summary>
        private void SetForm(string orderID)
        {
            MKM_ORDER model = _bllMarketOrder.GetOne(orderID);
            if(model != null)
            {
                tfdOrderID.Text = model.ORDER_ID;
                tfdBatchCode.Text = model.BATCH_CODE;
                tfdProjectID.Text = model.PROJECT_ID;
                tfdProjectName.Text = model.PROJECT_NAME;
                dfdPlanDeliveryDate.Value = model.PLAN_DELIVERY_DATE;
                cbxPackingType.SelectedItem.Value = model.PACKING_TYPE;
                cbxTransportType.SelectedItem.Value = model.TRANSPORT_TYPE;
                tfdCustomer.Text = model.CUSTOMER;
                tfdContactor.Text= model.CONTACTOR;
                tfdTelephone.Text = model.TELPHONE;
                tfdContractID.Text= model.CONTRACT_ID;
                txaRemark.Text = model.REMARK;
                txaProductRemark.Text = model.PRODUCT_REMARK;
                cbxDesignType.SelectedItem.Value = model.DESIGN_TYPE.ToString();
                nfdOrderAmount.Value = model.ORDER_AMOUNT;
            }
        }

        /// <summary>
        /// The client sends the row's P_ID as an extra parameter. Filling hidPID from it makes the
        /// next SaveDetail update this row instead of creating one. UpdateContent is called before
        /// Show so the window displays the new field values.
        /// </summary>
        protected void SetDetailForm(object sender, DirectEventArgs e)
        {
            string pid = e.ExtraParams["P_ID"];
            MKM_ORDER_DETAIL model = _bllMarketOrder.GetDetail(pid);
            if(model != null)
            {
                hidPID.Text = model.P_ID;
                tfdMaterialID.Text = model.MATERIAL_ID;
                tfdMaterialName.Text = model.MATERIAL_NAME;
                tfdMaterialDscr.Text = model.MATERIAL_DSCR;
                nfdMaterialNum.Value = model.MATERIAL_NUM;
                tfdDetailRemark.Text = model.REMARK;

                wucAppendProperty.GetAppendProperty(pid);
                winDetail.UpdateContent();
                winDetail.Show();
            }
        }

        /// <summary>
        /// Clears every detail field, including hidPID, so the next SaveDetail creates a new
        /// detail. An empty key makes the append property control load blank values.
        /// </summary>
        protected void ResetDetailForm(object sender, DirectEventArgs e)
        {
            hidPID.Text ="";
            tfdMaterialID.Text = "";
            tfdMaterialName.Text = "";
            tfdMaterialDscr.Text = "";
            nfdMaterialNum.Value = null;
            tfdDetailRemark.Text = "";

            wucAppendProperty.GetAppendProperty("");
            winDetail.UpdateContent();
            winDetail.Show();
        }

        /// <summary>
        /// Each property column is inserted just before the current last column. For example, with
        /// 3 columns the index is 2; after that insert there are 4, so the next index is 3.
        /// Properties therefore appear in list order, and the final column stays last. With no
        /// columns, the index of -1 is clamped to 0.
        /// </summary>
        private void  AddAppendColumns()
        {
            Store store = gpnlOrderDetail.GetStore();
            List<WELVALIA_APPEND_PROPERTY> listAppend = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY model in listAppend)
            {
                int index = gpnlOrderDetail.ColumnModel.Columns.Count() - 1;
                index = (index > 0)?index:0;
                gpnlOrderDetail.ColumnModel.Columns.Insert(index, new Column()
                {
                    Text = model.PROPERTY_NAME,
                    DataIndex = model.PROPERTY_NAME,
                    Flex =1
                });
            }
        }

        /// <summary>
        /// Runs on every detail read, because the grid's model must carry a string field named
        /// after each append property for the matching column's DataIndex to show a value.
        /// </summary>
        private void  AddAppendModelFields()
        {
            Model model = gpnlOrderDetail.GetStore().ModelInstance;
            List<WELVALIA_APPEND_PROPERTY> listAppend = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY ep in listAppend)
            {
                model.Fields.Add(new ModelField(ep.PROPERTY_NAME, ModelFieldType.String));
            }
        }

        /// <summary>
        /// Returns "1" when an order with the current ID exists, and "0" otherwise.
        /// </summary>
        [DirectMethod()]
        public string CheckOrder()
        {
            MKM_ORDER model = _bllMarketOrder.GetOne(tfdOrderID.Text);
            if (model == null)
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }

        /// <summary>
        /// The client calls this under the CompanyX namespace after an inline edit. It saves the
        /// whole deserialized accessory and then commits the grid record with that id, so the
        /// client stops treating the row as changed.
        /// </summary>
        [DirectMethod(Namespace= "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object accessoryData)
        {
            MKM_ORDER_ACCESSORY orderAccessory = JSON.Deserialize<MKM_ORDER_ACCESSORY>(accessoryData.ToString());
            orderAccessory.CREATE_DATE = DateTime.Now;
            orderAccessory.CREATE_USER = (new LoginUserInfo()).UserID;
            _bllMarketOrder.UpdateAccessory(orderAccessory);
            gpnlAccessory.GetStore().GetById(id).Commit();
        }

        [DirectMethod]
        public void DeleteAccessory(string pid)
        {
            _bllMarketOrder.DeleteAccessory(new MKM_ORDER_ACCESSORY(){P_ID = pid});
            ((Store)gpnlAccessory.GetStore()).Reload();
        }

        [DirectMethod]
        public void RefreshAttachment()
        {
            wucAttachmentUploaderExtend.RefreshAttachments();
        }

        /// <summary>
        /// Returns "-1" and shows an alert when the order has neither detail rows nor accessories.
        /// Otherwise it starts the order's workflow at its first step; an empty result message
        /// counts as success, which adds a batch code and returns "1", while any other message
        /// returns "0".
        /// </summary>
        [DirectMethod]
        public string PublishProductNotice()
        {
            DataTable detailTable = _bllMarketOrder.GetDetails(tfdOrderID.Text);
            List<MKM_ORDER_ACCESSORY> accessoryList = _bllMarketOrder.GetAccessories(tfdOrderID.Text);
            if(detailTable.Rows.Count > 0 || accessoryList.Count > 0)
            {
                string userNum = (new LoginUserInfo()).UserNum;
                WFREFER wfRefer = _bllProduceNoticeProcess.GetProcess(tfdOrderID.Text);
                WfExecutedResult wfResult = _bllProduceNoticeProcess.StartJumpFirstStep(tfdOrderID.Text, null);
                if (string.IsNullOrEmpty(wfResult.Message))
                {
                    _bllMarketOrder.AddBatchCode(tfdOrderID.Text);
                    return "1";
                }
                else
                {
                    return "0";
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>请先添加产品或备件！</font>");
                return "-1";
            }
        }
    }
}
