/*
 * Shows an order in read-only form, reached from a workflow. The page resolves the order ID from
 * the ProcessInstanceID query value through the main process record. It then fills the header
 * form, points the attachment control at the order and adds the append property columns. The order
 * ID field holds the key that the detail and accessory grids read, so the form has to be filled
 * before their stores load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Site.UserControls;
using PELTARO.Component.Logging;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderView3 : PageBase
    {
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllAppend _bllAppend = new bllAppend();
        bllMainProcess _bllMainProcess = new bllMainProcess();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; without a ProcessInstanceID it returns early,
            // leaving the form empty and adding no append columns.
            if (!IsPostBack)
            {

                string strMainProcessInstanceID = Request.QueryString["ProcessInstanceID"]; if (strMainProcessInstanceID == null)
                {
                    return;
                }
                // The query value must be an integer, because int.Parse throws on any other text.
                // The main process record's RECORDGUID is used as the order ID.
                int intMainProcessInstanceID = int.Parse(Request.QueryString["ProcessInstanceID"]);
                string orderID = _bllMainProcess.GetMainProcess(intMainProcessInstanceID).RECORDGUID;
                SetForm(orderID);
                wucAttachmentUploaderExtend.ObjectID = orderID;
                AddAppendColumns();
            }
        }

        /// <summary>
        /// Adds the append property model fields before binding, then keeps only rows whose
        /// ORDER_ID matches the form. Doubling quotes keeps an apostrophe from ending the filter's
        /// string literal.
        /// </summary>
        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            AddAppendModelFields();
            Store store = gpnlOrderDetail.GetStore();
            DataTable dt = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID, "P_ID");
            DataView dv = new DataView(dt);
            dv.RowFilter = "ORDER_ID= '" + tfdOrderID.Text.Replace("'", "''") + "'";
            store.DataSource = dv;
            store.DataBind();
        }

        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            gpnlAccessory.GetStore().DataSource = _bllMarketOrder.GetAccessories(tfdOrderID.Text);
            gpnlAccessory.GetStore().DataBind();
        }


        private void SetForm(string orderID)
        {
            MKM_ORDER model = _bllMarketOrder.GetOne(orderID);
            tfdOrderID.Text = model.ORDER_ID;
            tfdBatchCode.Text = model.BATCH_CODE;
            tfdProjectID.Text = model.PROJECT_ID;
            tfdProjectName.Text = model.PROJECT_NAME;
            dfdPlanDeliveryDate.Value = model.PLAN_DELIVERY_DATE;
            cbxPackingType.SelectedItem.Value = model.PACKING_TYPE;
            cbxTransportType.SelectedItem.Value = model.TRANSPORT_TYPE;
            tfdCustomer.Text = model.CUSTOMER;
            tfdContactor.Text = model.CONTACTOR;
            tfdTelephone.Text = model.TELPHONE;
            tfdContractID.Text = model.CONTRACT_ID;
            txaRemark.Text = model.REMARK;
            txaProductRemark.Text = model.PRODUCT_REMARK;
            cbxDesignType.SelectedItem.Value = model.DESIGN_TYPE.ToString();
            nfdOrderAmount.Value = model.ORDER_AMOUNT;


        }


        /// <summary>
        /// Inserts each property column just before the current last column, so properties appear
        /// in list order and the final column stays last. For example, with 3 columns the first
        /// insert goes at index 2 and the next at 3; with no columns, -1 is clamped to 0.
        /// </summary>
        private void AddAppendColumns()
        {
            Store store = gpnlOrderDetail.GetStore();
            List<WELVALIA_APPEND_PROPERTY> listAppend = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY model in listAppend)
            {
                int index = gpnlOrderDetail.ColumnModel.Columns.Count() - 1;
                index = (index > 0) ? index : 0;
                gpnlOrderDetail.ColumnModel.Columns.Insert(index, new Column()
                {
                    Text = model.PROPERTY_NAME,
                    DataIndex = model.PROPERTY_NAME,
                    Flex = 1
                });
            }
        }

        /// <summary>
        /// Runs on every detail read, so the model has a string field named after each append
        /// property for the matching column to read.
        /// </summary>
        private void AddAppendModelFields()
        {
            Model model = gpnlOrderDetail.GetStore().ModelInstance;
            List<WELVALIA_APPEND_PROPERTY> listAppend = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY ep in listAppend)
            {
                model.Fields.Add(new ModelField(ep.PROPERTY_NAME, ModelFieldType.String));
            }
        }

        [DirectMethod()]
        public void RefreshAttachment()
        {
            wucAttachmentUploaderExtend.RefreshAttachments();
        }
    }
}
