/*
 * Drives a page for editing one market order that is reached through a workflow process instance,
 * covering its header, detail lines, accessories and attachments. On first load the query-string
 * process id is resolved to the order's record GUID, which fills the header form and becomes the
 * key the grids use. Grid stores are filled by read handlers that filter on tfdOrderID, so that
 * field must hold the order id before any grid reads. Client-side direct methods and events then
 * save the header, add, edit or delete detail lines and accessories, and reload the affected
 * stores. Detail lines carry extra appended properties, whose values are shown as extra grid
 * columns and store fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderDesign : PageBase
    {
        /// <summary>
        /// Business objects created anew with each page instance and shared by all handlers within
        /// one request.
        /// </summary>
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        private bllAppend _bllAppend = new bllAppend();
        private ALSAREL.Core.Bussiness.WFS.bllMainProcess _bllMainProcess = new ALSAREL.Core.Bussiness.WFS.bllMainProcess();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first load initialises the form; on postbacks the controls keep their
            // state.
            if (!IsPostBack)
            {
                var processInstanceID = Request.QueryString["ProcessInstanceID"];
                // Without ProcessInstanceID the page keeps an empty form and adds no
                // appended-property columns.
                if (processInstanceID == null) return;
                int peid = int.Parse(Request.QueryString["ProcessInstanceID"]);
                var orderdp = new ALSAREL.Core.Bussiness.WFS.bllOrderDesignProcess();
                // The process record's RECORDGUID is the order id, so it is used both for the form
                // and as the attachment owner.
                string orderID = orderdp.GetProcess(peid).RECORDGUID;
                SetForm(orderID);
                wucAttachmentUploaderExtend.ObjectID = orderID;
                // Columns are added after SetForm, so the detail grid shows the same property set
                // that BindOrderDetail loads into the store model.
                AddAppendColumns();
            }
        }

        protected void BindCustomer(object sender, StoreReadDataEventArgs e)
        {
            bllCustomer bll = new bllCustomer();

            // Lists every customer; the customer picker grid does no filtering.
            this.gpnlCustomer.GetStore().DataSource = bll.GetTables();
            this.gpnlCustomer.GetStore().DataBind();
        }

        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            // Model fields are registered before binding so the store keeps the appended-property
            // values whose names match the dynamic column DataIndex values.
            AddAppendModelFields();
            Store store = this.gpnlOrderDetail.GetStore();
            DataTable dt = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID, "P_ID", null);
            DataView dv = new DataView(dt);
            // Single quotes are doubled so that an order id containing a quote cannot end the
            // filter string literal early; a null id filters on the empty string.
            dv.RowFilter = "ORDER_ID= '" + (this.tfdOrderID.Text ?? "").Replace("'", "''") + "'";
            store.DataSource = dv;
            store.DataBind();
        }

        protected void BindMaterial(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlMaterial.GetStore().DataSource = _bllMarketOrder.GetAccessoriesForSelect();
            this.gpnlMaterial.GetStore().DataBind();
        }

        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            // Accessories are looked up by the order id currently held in the header form.
            this.gpnlAccessory.GetStore().DataSource = _bllMarketOrder.GetAccessories(this.tfdOrderID.Text);
            this.gpnlAccessory.GetStore().DataBind();
        }

        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlProduct.GetStore().DataSource = _bllMarketOrder.GetProductsForSelect();
            this.gpnlProduct.GetStore().DataBind();
        }

        #region Order Detail

        /// <summary>
        /// Batch handler for accessory grid changes; every record in the batch gets the same
        /// action.
        /// </summary>
        protected void SaveAccessories(object sender, BeforeStoreChangedEventArgs e)
        {
            String json = e.DataHandler.JsonData;

            StoreDataHandler dataHandler = new StoreDataHandler(json);

            List<Core.Model.MKM_ORDER_ACCESSORY> accessories
                = dataHandler.ObjectData<Core.Model.MKM_ORDER_ACCESSORY>();

            foreach (Core.Model.MKM_ORDER_ACCESSORY accessory in accessories)
            {
                switch (e.Action)
                {
                    case StoreAction.Destroy:
                        _bllMarketOrder.DeleteAccessory(accessory);
                        break;
                    case StoreAction.Update:
                        // Create and Update both re-stamp the order id, set status 0 and record
                        // the current time and user as creator.
                        accessory.ORDER_ID = this.tfdOrderID.Text;
                        accessory.STATUS = 0;
                        accessory.CREATE_DATE = DateTime.Now;
                        accessory.CREATE_USER = new LoginUserInfo().UserID;
                        _bllMarketOrder.UpdateAccessory(accessory);
                        break;
                    case StoreAction.Create:
                        accessory.ORDER_ID = this.tfdOrderID.Text;
                        accessory.STATUS = 0;
                        accessory.CREATE_DATE = DateTime.Now;
                        accessory.CREATE_USER = new LoginUserInfo().UserID;
                        _bllMarketOrder.AddAccessory(accessory);
                        break;
                }
            }

            // Deleted records are not sent back; created and updated ones are returned with the
            // values set above.
            if (e.Action != StoreAction.Destroy)
            {
                foreach (Core.Model.MKM_ORDER_ACCESSORY accessory in accessories)
                {
                    e.ResponseRecords.Add(accessory);
                }
            }

            // The event is cancelled so that only the business calls above persist the changes.
            e.Cancel = true;
        }

        protected void SaveDetail(object sender, DirectEventArgs e)
        {
            Core.Model.MKM_ORDER_DETAIL detail = new Core.Model.MKM_ORDER_DETAIL();
            detail.ORDER_ID = this.tfdOrderID.Text;
            detail.MATERIAL_ID = this.tfdMaterialID.Text;
            detail.MATERIAL_NAME = this.tfdMaterialName.Text;
            detail.MATERIAL_DSCR = this.tfdMaterialDscr.Text;
            detail.MATERIAL_NUM = Convert.ToDouble(this.nfdMaterialNum.Value);
            detail.REMARK = this.tfdDetailRemark.Text;

            // isSucc stays false unless the add or update call reports success.
            bool isSucc = false;
            //是否新增自动生成UUID,否则Update
            if (string.IsNullOrEmpty( this.hidPID.Text)) {
                detail.P_ID = CommonHelper.GetGuid;
                detail.CREATE_DATE = DateTime.Now;
                detail.CREATE_USER = new LoginUserInfo().UserID;
                isSucc = _bllMarketOrder.AddDetail(detail);
            }
            else
            {
                detail.P_ID = this.hidPID.Text;
                detail.MODIFY_DATE = DateTime.Now;
                detail.MODIFY_USER = new LoginUserInfo().UserID;
                isSucc = _bllMarketOrder.UpdateDetail(detail);
            }
            
            // Appended property values are saved only after the detail row exists, keyed by the
            // same P_ID, and the window stays open when the save fails.
            if (isSucc)
            {
                wucAppendProperty.SaveAppendProperty(detail.P_ID);

                this.winDetail.Hide();
                this.gpnlOrderDetail.GetStore().Reload();
            }
        }

        [DirectMethod]
        public void DeleteDetail(string pID)
        {
            // The detail row is removed together with its appended property values, both keyed by
            // P_ID.
            _bllMarketOrder.DeleteDetail(
                new Core.Model.MKM_ORDER_DETAIL() { 
                    P_ID = pID 
                    ,MODIFY_DATE = DateTime.Now
                    ,MODIFY_USER = new LoginUserInfo().UserID
                });
            _bllAppend.DeletePropertyValueByKey(pID);
            this.gpnlOrderDetail.GetStore().Reload();
        }

        [DirectMethod]
        public void SaveOrder()
        {
            Core.Model.MKM_ORDER model = new Core.Model.MKM_ORDER();
            model.ORDER_ID = this.tfdOrderID.Text;
            model.BATCH_CODE = this.tfdBatchCode.Text;
            model.PROJECT_ID = this.tfdProjectID.Text;
            model.PROJECT_NAME = this.tfdProjectName.Text;
            model.ORDER_AMOUNT = null;
            // An empty date field stores no planned delivery date instead of trying to parse it.
            if (string.IsNullOrEmpty(this.dfdPlanDeliveryDate.Text))
            {
                model.PLAN_DELIVERY_DATE = null;
            }
            else
            {
                model.PLAN_DELIVERY_DATE = DateTime.Parse(this.dfdPlanDeliveryDate.Text);
            }
            // Every save sets STATUS to "1", empties APPINSTANCE_ID and DESIGN_USER, and re-stamps
            // the creation time and user.
            model.STATUS = "1";
            model.PACKING_TYPE = this.cbxPackingType.SelectedItem.Value;
            model.TRANSPORT_TYPE = this.cbxTransportType.SelectedItem.Value;
            model.CUSTOMER = this.tfdCustomer.Text;
            model.CONTACTOR = this.tfdContactor.Text;
            model.TELPHONE = this.tfdTelephone.Text;
            model.CONTRACT_ID = this.tfdContractID.Text;
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;
            model.REMARK = this.txaRemark.Text;
            model.APPINSTANCE_ID = "";
            model.DESIGN_TYPE = Convert.ToDecimal(this.cbxDesignType.SelectedItem.Value);
            model.DESIGN_USER = "";
            // This replaces the null set earlier; an empty amount field converts to 0.
            model.ORDER_AMOUNT = Convert.ToDecimal(this.nfdOrderAmount.Value);
            if (_bllMarketOrder.Update(model))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// Fills the header controls from the stored order; when no order is found the form stays
        /// blank.
        /// </summary>
        private void SetForm(string orderID)
        {
            Core.Model.MKM_ORDER model = _bllMarketOrder.GetOne(orderID);
            if (model != null)
            {
                this.tfdOrderID.Text = model.ORDER_ID;
                this.tfdBatchCode.Text = model.BATCH_CODE;
                this.tfdProjectID.Text = model.PROJECT_ID;
                this.tfdProjectName.Text = model.PROJECT_NAME;
                this.dfdPlanDeliveryDate.Value = model.PLAN_DELIVERY_DATE;
                this.cbxPackingType.SelectedItem.Value = model.PACKING_TYPE;
                this.cbxTransportType.SelectedItem.Value = model.TRANSPORT_TYPE;
                this.tfdCustomer.Text = model.CUSTOMER;
                this.tfdContactor.Text = model.CONTACTOR;
                this.tfdTelephone.Text = model.TELPHONE;
                this.tfdContractID.Text = model.CONTRACT_ID;
                this.txaRemark.Text = model.REMARK;
                this.cbxDesignType.SelectedItem.Value = model.DESIGN_TYPE.ToString();
                this.nfdOrderAmount.Value = model.ORDER_AMOUNT;
            }
        }

        protected void SetDetailForm(object sender, DirectEventArgs e)
        {
            // The clicked grid row supplies its P_ID through the event's extra parameters.
            string pID = e.ExtraParams["P_ID"];
            Core.Model.MKM_ORDER_DETAIL model = _bllMarketOrder.GetDetail(pID);
            if (model != null)
            {
                this.hidPID.Text = model.P_ID;
                this.tfdMaterialID.Text = model.MATERIAL_ID;
                this.tfdMaterialName.Text = model.MATERIAL_NAME;
                this.tfdMaterialDscr.Text = model.MATERIAL_DSCR;
                this.nfdMaterialNum.Value = model.MATERIAL_NUM;
                this.tfdDetailRemark.Text = model.REMARK;
                wucAppendProperty.GetAppendProperty(pID);
                // The window content is refreshed before Show so the client sees the values just
                // set.
                this.winDetail.UpdateContent();
                this.winDetail.Show();
            }
        }

        /// <summary>
        /// Clears every detail field, including the hidden P_ID, and loads blank appended
        /// properties before opening the window for a new line.
        /// </summary>
        protected void ResetDetailForm(object sender, DirectEventArgs e)
        {
            this.hidPID.Text = "";
            this.tfdMaterialID.Text = "";
            this.tfdMaterialName.Text = "";
            this.tfdMaterialDscr.Text = "";
            this.nfdMaterialNum.Value = null;
            this.tfdDetailRemark.Text = "";
            wucAppendProperty.GetAppendProperty("");
            this.winDetail.UpdateContent();
            this.winDetail.Show();
        }

        /// <summary>
        /// Adds one flexible column per appended property, titled and bound by the property name.
        /// </summary>
        private void AddAppendColumns()
        {
            Ext.Net.Store store = this.gpnlOrderDetail.GetStore();
            List<Core.Model.WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (Core.Model.WELVALIA_APPEND_PROPERTY property in properties)
            {
                // Each column goes before the current last column, which keeps property order:
                // with columns A,B,Act the first property goes in at 2 (A,B,P1,Act), the next at 3
                // (A,B,P1,P2,Act). An empty column set gives -1, which is raised to 0.
                int insertColumnIndex = this.gpnlOrderDetail.ColumnModel.Columns.Count() - 1;
                insertColumnIndex = insertColumnIndex > 0 ? insertColumnIndex : 0;
                this.gpnlOrderDetail.ColumnModel.Columns.Insert(insertColumnIndex, new Ext.Net.Column()
                {
                    Text = property.PROPERTY_NAME,
                    DataIndex = property.PROPERTY_NAME,
                    Flex = 1
                });
            }
        }

        private void AddAppendModelFields()
        {
            //动态添加到Store的Model
            Model model = this.gpnlOrderDetail.GetStore().ModelInstance;
            List<Core.Model.WELVALIA_APPEND_PROPERTY> properties = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (Core.Model.WELVALIA_APPEND_PROPERTY property in properties)
            {
                // Every appended property is typed as a string field whatever its content.
                model.Fields.Add(new ModelField(property.PROPERTY_NAME, Ext.Net.ModelFieldType.String));
            }
        }

        #endregion

        [DirectMethod]
        public String CheckOrder()
        {
            Core.Model.MKM_ORDER mkm_order = _bllMarketOrder.GetOne(this.tfdOrderID.Text);
            if (mkm_order == null) {
                return "0";    //不存在
            }
            else
            {
                return "1";
            }
        }

        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object accessoryData)
        {
            // The client sends the whole edited accessory row, so every field is overwritten, not
            // only the changed one.
            Core.Model.MKM_ORDER_ACCESSORY mkm_accessory
                = Ext.Net.JSON.Deserialize<Core.Model.MKM_ORDER_ACCESSORY>(accessoryData.ToString());
            mkm_accessory.CREATE_DATE = DateTime.Now;
            mkm_accessory.CREATE_USER = new LoginUserInfo().UserID;

            _bllMarketOrder.UpdateAccessory(mkm_accessory);
            // Committing the client record by id clears its edited state in the grid once the
            // server update has run.
            this.gpnlAccessory.GetStore().GetById(id).Commit();
        }

        [DirectMethod]
        public void DeleteAccessory(string pid)
        {
             // Only P_ID is set, so the delete is keyed by id alone; the grid is then reloaded
             // from the server.
             _bllMarketOrder.DeleteAccessory(
                 new Core.Model.MKM_ORDER_ACCESSORY () { P_ID = pid });
             this.gpnlAccessory.GetStore().Reload();
        }

        [DirectMethod]
        public void RefreshAttachment()
        {
            wucAttachmentUploaderExtend.RefreshAttachments();
        }
    }
}
