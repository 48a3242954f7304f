/*
 * Lets a user review and edit a market order opened from a workflow task, along with its detail
 * lines and accessories. The first load turns the ProcessInstanceID query value into the order
 * key, fills the header form, adds grid columns for extra properties and points the attachment
 * uploader at the order. After that, tfdOrderID is the shared state that every store read and save
 * handler uses to tie rows to the order. Detail lines are edited in the winDetail window, where
 * hidPID decides between insert and update. Accessories are saved either in batches through the
 * store or one cell edit at a time through Edit.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Dynamic;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.MKM;

using Ext.Net;
using PeltaroWf.Engine.Xpdl;
using PeltaroWf.Engine.Persistence;
using PeltaroWf.Engine.Service;
using PeltaroWf.Engine.Core;

using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderConfirm : PageBase
    {
        /// <summary>
        /// Each request gets a new page instance, so these business objects live for one request
        /// only.
        /// </summary>
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllAppend _bllAppend = new bllAppend();
        bllMainProcess _bllMainProcess = new bllMainProcess();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                string strProcessInstanceID = Request.QueryString["ProcessInstanceID"];
                // Without ProcessInstanceID the form stays empty, and later handlers work with an
                // empty tfdOrderID.
                if (strProcessInstanceID == null)
                {
                    return;
                }
                // int.Parse throws on a non-numeric value such as "abc".
                int iProcessInstanceID = int.Parse(Request.QueryString["ProcessInstanceID"]);
                bllOrderDesignProcess bll = new bllOrderDesignProcess();
                // The process record's RECORDGUID is the ORDER_ID used by every other handler.
                string strOrderID = bll.GetProcess(iProcessInstanceID).RECORDGUID;
                SetForm(strOrderID);
                AddAppendColumns();
                wucAttachmentUploaderExtend.ObjectID = strOrderID;
            }
        }

        protected void BindCustomer(object sender, StoreReadDataEventArgs e)
        {
            bllCustomer bll = new bllCustomer();
            this.gpnlCustomer.GetStore().DataSource = bll.GetTables();
            this.gpnlCustomer.GetStore().DataBind();
        }

        protected void BindOrderDetail(object sender, StoreReadDataEventArgs e)
        {
            // The extra property names are added as string fields so their values in the table
            // reach the columns inserted by AddAppendColumns.
            AddAppendModelFields();
            Store store = gpnlOrderDetail.GetStore();            
            // The table holds detail rows for every order, with their property values; it is
            // narrowed to this order afterwards.
            DataTable dt = _bllAppend.GetAllInstanceWithFullPropertis("MKM_ORDER_DETAIL", wucAppendProperty.PROPERTY_FUNCTION_ID);
            DataView ResultDataView = new DataView(dt);
            // Single quotes are doubled for the RowFilter literal, so O'1 becomes 'O''1'; a null
            // text filters on an empty ID.
            ResultDataView.RowFilter = "ORDER_ID= '" + (tfdOrderID.Text ?? "").Replace("'", "''") + "'";
            store.DataSource = ResultDataView;
            store.DataBind();
        }

        protected void BindMaterial(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlMaterial.GetStore().DataSource = _bllMarketOrder.GetAccessoriesForSelect();
            this.gpnlMaterial.GetStore().DataBind();
        }

        protected void BindOrderAccessory(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlAccessory.GetStore().DataSource = this._bllMarketOrder.GetAccessories(this.tfdOrderID.Text);
            this.gpnlAccessory.GetStore().DataBind();
        }

        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlProduct.GetStore().DataSource = this._bllMarketOrder.GetProductsForSelect();
            this.gpnlProduct.GetStore().DataBind();
        }

        protected void SaveAccessories(object sender, BeforeStoreChangedEventArgs e)
        {            
            string json = e.DataHandler.JsonData;
            StoreDataHandler dh = new StoreDataHandler(json);
            var utypes = dh.ObjectData<MKM_ORDER_ACCESSORY>();
            foreach (MKM_ORDER_ACCESSORY type in utypes)
            {
                switch (e.Action)
                {                    
                    // Deleted records are removed and are not echoed back in the response.
                    case StoreAction.Destroy:
                        this._bllMarketOrder.DeleteAccessory(type);
                        break;
                    case StoreAction.Update:
                        // Update stamps the same fields as Create, so an edit resets STATUS to 0
                        // and overwrites the creation date and user.
                        type.ORDER_ID = this.tfdOrderID.Text; 
                        type.STATUS = 0;
                        type.CREATE_DATE = System.DateTime.Now;
                        type.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                        this._bllMarketOrder.UpdateAccessory(type);
                        break;
                    case StoreAction.Create:
                        type.ORDER_ID = this.tfdOrderID.Text;
                        type.STATUS = 0;
                        type.CREATE_DATE = System.DateTime.Now;
                        type.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                        this._bllMarketOrder.AddAccessory(type);
                        break;
                }
            }
            // Saved records are returned so the client store can match them to its pending
            // changes.
            if (e.Action != StoreAction.Destroy)
            {
                foreach (MKM_ORDER_ACCESSORY type in utypes)
                {
                    e.ResponseRecords.Add(type);
                }
            }
            // The change has already been persisted above, so the store's default handling is
            // cancelled.
            e.Cancel = true;
        }

        protected void SaveDetail(object sender, DirectEventArgs e)
        {
            MKM_ORDER_DETAIL detail = new MKM_ORDER_DETAIL();
            detail.ORDER_ID = this.tfdOrderID.Text;
            detail.MATERIAL_ID = this.tfdMaterialID.Text;
            detail.MATERIAL_NAME = this.tfdMaterialName.Text;
            detail.MATERIAL_DSCR = this.tfdMaterialDscr.Text;
            // A null number becomes 0 after conversion.
            detail.MATERIAL_NUM = Convert.ToDouble(this.nfdMaterialNum.Value);
            detail.REMARK = this.tfdDetailRemark.Text;
            bool bResult = false;
            // ResetDetailForm clears hidPID, so an empty value means a new line with a fresh GUID;
            // otherwise SetDetailForm loaded an existing line.
            if (string.IsNullOrEmpty(hidPID.Text))
            {
                detail.P_ID = CommonHelper.GetGuid;
                detail.CREATE_DATE = System.DateTime.Now;
                detail.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                bResult = this._bllMarketOrder.AddDetail(detail);                
            }
            else
            {
                detail.P_ID = hidPID.Text;
                detail.MODIFY_DATE = System.DateTime.Now;
                detail.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
                bResult = this._bllMarketOrder.UpdateDetail(detail);                
            }
            // Extra properties are saved under the detail's P_ID only after the line itself saves;
            // on failure the window stays open.
            if (bResult)
            {
                wucAppendProperty.SaveAppendProperty(detail.P_ID);
                this.winDetail.Hide();
                this.gpnlOrderDetail.GetStore().Reload();
            }
        }

        [DirectMethod]
        public void DeleteDetail(string pID)
        {
            // Only the key and the modify stamp are sent for the delete.
            this._bllMarketOrder.DeleteDetail(new MKM_ORDER_DETAIL { P_ID = pID, MODIFY_DATE = System.DateTime.Now, MODIFY_USER = new PageBase.LoginUserInfo().UserID });
            // The extra property values stored under the same detail key are removed too.
            _bllAppend.DeletePropertyValueByKey(pID);
            this.gpnlOrderDetail.GetStore().Reload();
        }

        [DirectMethod]
        public void SaveOrder()
        {
            // The whole order is rebuilt from the form and passed to Update, so any field not
            // taken from the form is overwritten with the fixed values set here.
            MKM_ORDER model = new MKM_ORDER();
            model.ORDER_ID = this.tfdOrderID.Text;
            model.BATCH_CODE = this.tfdBatchCode.Text;
            model.PROJECT_ID = this.tfdProjectID.Text;
            model.PROJECT_NAME = this.tfdProjectName.Text;
            // This null is replaced later by the amount field, and a null field converts to 0.
            model.ORDER_AMOUNT = null;
            if (string.IsNullOrEmpty(this.dfdPlanDeliveryDate.Text))
                model.PLAN_DELIVERY_DATE = null;
            else
                model.PLAN_DELIVERY_DATE = DateTime.Parse(this.dfdPlanDeliveryDate.Text);
            model.STATUS = "1";
            model.PACKING_TYPE = this.cbxPackingType.SelectedItem.Value;
            model.TRANSPORT_TYPE = this.cbxTransportType.SelectedItem.Value;            
            model.CUSTOMER = this.tfdCustomer.Text;
            model.CONTACTOR = this.tfdContactor.Text;
            model.TELPHONE = this.tfdTelephone.Text;
            model.CONTRACT_ID = this.tfdContractID.Text;
            model.CREATE_DATE = System.DateTime.Now;
            model.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            model.REMARK = this.txaRemark.Text;
            model.APPINSTANCE_ID = "";
            // The combo value must be numeric text for Convert.ToDecimal.
            model.DESIGN_TYPE = Convert.ToDecimal(this.cbxDesignType.SelectedItem.Value);
            model.DESIGN_USER = "";
            model.ORDER_AMOUNT = Convert.ToDecimal(this.nfdOrderAmount.Value);
            // A green message box reports success and a red one reports failure.
            if (this._bllMarketOrder.Update(model))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        private void SetForm(string orderID)
        {
            // An unknown order leaves the form with its default values.
            MKM_ORDER model = _bllMarketOrder.GetOne(orderID);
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
                // Written as text so that SaveOrder can read it back with Convert.ToDecimal.
                this.cbxDesignType.SelectedItem.Value = model.DESIGN_TYPE.ToString();
                this.nfdOrderAmount.Value = model.ORDER_AMOUNT;
            }            
        }

        protected void SetDetailForm(object sender, DirectEventArgs e)
        {
            // The detail key comes from the client's extra parameters.
            string id = e.ExtraParams["P_ID"];
            MKM_ORDER_DETAIL detail = _bllMarketOrder.GetDetail(id);
            if (detail != null)
            {

                this.hidPID.Text = detail.P_ID;
                this.tfdMaterialID.Text = detail.MATERIAL_ID;
                this.tfdMaterialName.Text = detail.MATERIAL_NAME;
                this.tfdMaterialDscr.Text = detail.MATERIAL_DSCR;
                this.nfdMaterialNum.Value = detail.MATERIAL_NUM;
                this.tfdDetailRemark.Text = detail.REMARK;

                wucAppendProperty.GetAppendProperty(id);

                // UpdateContent refreshes the window with the new values before it is shown.
                this.winDetail.UpdateContent();
                this.winDetail.Show();
            }
        }

        protected void ResetDetailForm(object sender, DirectEventArgs e)
        {
            // Clearing hidPID makes the next SaveDetail insert instead of update.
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

        private void AddAppendColumns()
        {
            Ext.Net.Store store = gpnlOrderDetail.GetStore();
            List<WELVALIA_APPEND_PROPERTY> list= _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY item in list)
            {
                // Each column goes before the current last column; with 3 columns, the first
                // property lands at index 2 and the next at 3, so properties keep their list order
                // ahead of the original last column. An empty grid is clamped to index 0.
                int index = gpnlOrderDetail.ColumnModel.Columns.Count() - 1;
                index = index > 0 ? index : 0;
                gpnlOrderDetail.ColumnModel.Columns.Insert(index, new Ext.Net.Column() { Text = item.PROPERTY_NAME, DataIndex = item.PROPERTY_NAME, Flex = 1 });
            }
        }

        private void AddAppendModelFields()
        {
            Ext.Net.Model model = gpnlOrderDetail.GetStore().ModelInstance;
            List<WELVALIA_APPEND_PROPERTY> list = _bllAppend.GetPropertyByFunctionID(wucAppendProperty.PROPERTY_FUNCTION_ID);
            foreach (WELVALIA_APPEND_PROPERTY item in list)
            {
                model.Fields.Add(new Ext.Net.ModelField(item.PROPERTY_NAME, Ext.Net.ModelFieldType.String));
            }
        }

        [DirectMethod]
        public string CheckOrder()
        {
            // Returns "1" when the order in tfdOrderID exists and "0" otherwise.
            MKM_ORDER model = _bllMarketOrder.GetOne(this.tfdOrderID.Text);
            if (model == null)
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }

        [DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object accessoryData)
        {
            // The whole accessory record is read from accessoryData.
            MKM_ORDER_ACCESSORY modifyData = JSON.Deserialize<MKM_ORDER_ACCESSORY>(accessoryData.ToString());
            modifyData.CREATE_DATE = System.DateTime.Now;
            modifyData.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            this._bllMarketOrder.UpdateAccessory(modifyData);
            // Commit clears the client record's dirty mark once the server update is done.
            this.gpnlAccessory.GetStore().GetById(id).Commit();
        }

        [DirectMethod]
        public void DeleteAccessory(string pid)
        {
            // The delete is done by key alone, then the grid is reloaded.
            this._bllMarketOrder.DeleteAccessory(new MKM_ORDER_ACCESSORY() { P_ID = pid });
            this.gpnlAccessory.GetStore().Reload();
        }
    }
}
