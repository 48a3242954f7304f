/*
 * Shows a read-only summary of one after-sales task, chosen by the TaskId query parameter,
 * together with the order, customer and contract it refers to. Page_Load runs the loaders as a
 * fixed chain. LoadStoreData fills the task fields, including the order and customer IDs.
 * loadMKM_ORDER reads that order ID back from its text box and fills the order fields, including
 * the contract ID. loadCUSTOM then uses the customer ID, and loadCONTRACT uses the contract ID.
 * The text boxes are the only state passed between the steps, so reordering the calls would make
 * later lookups run with empty or stale keys.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.PTM.Manage
{
    public class AfterSalesFilter : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ResourceManager ResourceManager1;
        protected Hidden hidType;
        protected Hidden hidObjectID;
        protected Hidden hdnPackageName;
        protected Panel Panel1;
        protected Viewport Viewport1;
        protected Panel Panel10;
        protected FieldSet FieldSet1;
        protected TextField txtTaskId;
        protected TextField txtCUSTOM_CONTACTOR;
        protected TextField txtCUSTOM_TELPHONE;
        protected TextField txtMATERIAL_NAME;
        protected TextField txtHANDLE_PERSON;
        protected FieldSet FieldSet2;
        protected TextField txtCUSTOM_ID;
        protected TextField txtCUSTOMER_CH_NAME;
        protected TextField txtCUSTOMER_CONTACTOR;
        protected TextField txtCUSTOMER_ZIPCODE;
        protected TextField txtCUSTOMER_TEL;
        protected TextField txtCUSTOMER_ADDRESS;
        protected FieldSet FieldSet3;
        protected TextField txtORDER_ID;
        protected TextField txtPROJECT_NAME;
        protected TextField txtORDER_AMOUNT;
        protected TextField txtPACKING_TYPE;
        protected TextField txtTRANSPORT_TYPE;
        protected TextField txtINVOICE_FLAG;
        protected TextField txtDESIGN_USER;
        protected TextField txtCONTRACT_ID;
        protected FieldSet FieldSet4;
        protected Hidden hidContractType;
        protected TextField tfdContractID;
        protected TextField tfdProjectName;
        protected TextField tfdCustomerName;
        protected TextField tfdShelfCode;
        protected NumberField nfdContractPrice;
        protected TextField tfdOwnerName;
        protected DateField dfdContractDate;
        protected FieldSet FieldSet5;

        /// <summary>
        /// Runs on every request, postbacks included, so every field is refilled each time. The
        /// TaskId parameter must be present: a missing key yields null, and the ToString call then
        /// throws before any loading starts.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.txtTaskId.Text = Request.QueryString["TaskId"].ToString();
            this.LoadStoreData(this.txtTaskId.Text);
            loadMKM_ORDER(txtORDER_ID.Text);
            loadCUSTOM(txtCUSTOM_ID.Text);
            loadCONTRACT(txtCONTRACT_ID.Text);
        }
        /// <summary>
        /// Copies task columns into the form. With several rows the last row wins. With no rows the
        /// fields keep their previous values, so the following lookups receive whatever ORDER_ID
        /// and CUSTOM_ID text was already there.
        /// </summary>
        public void LoadStoreData(string Task_ID)
        {
            bllDataHandle _bll = new bllDataHandle();
            DataTable _dt = _bll.getAfterSalesOne(Task_ID);
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                txtCUSTOM_CONTACTOR.Text = _dt.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                txtCUSTOM_TELPHONE.Text = _dt.Rows[i]["CUSTOM_TELPHONE"].ToString();
                txtMATERIAL_NAME.Text = _dt.Rows[i]["MATERIAL_NAME"].ToString();
                txtHANDLE_PERSON.Text = _dt.Rows[i]["HANDLE_PERSON"].ToString();
                txtORDER_ID.Text = _dt.Rows[i]["ORDER_ID"].ToString();
                // The order ID is kept in the hidden field as well as in the visible text box.
                this.hidObjectID.Text = _dt.Rows[i]["ORDER_ID"].ToString(); 
                txtCUSTOM_ID.Text = _dt.Rows[i]["CUSTOM_ID"].ToString();
            }
        }
        /// <summary>
        /// Overwrites txtORDER_ID with the value from the order row and sets txtCONTRACT_ID, which
        /// loadCONTRACT reads next; if no order row matches, both boxes keep their earlier text.
        /// </summary>
        public void loadMKM_ORDER(string ORDER_ID)
        {
            bllDataHandle _bll = new bllDataHandle();
            DataTable _dt1 = _bll.GetMKM_ORDER(ORDER_ID);
            for (int i = 0; i < _dt1.Rows.Count; i++)
            {


                txtPROJECT_NAME.Text = _dt1.Rows[i]["PROJECT_NAME"].ToString();
                txtORDER_ID.Text = _dt1.Rows[i]["ORDER_ID"].ToString();
                txtORDER_AMOUNT.Text = _dt1.Rows[i]["ORDER_AMOUNT"].ToString();
                txtPACKING_TYPE.Text = _dt1.Rows[i]["PACKING_TYPE"].ToString();
                txtTRANSPORT_TYPE.Text = _dt1.Rows[i]["TRANSPORT_TYPE"].ToString();
                txtCONTRACT_ID.Text = _dt1.Rows[i]["CONTRACT_ID"].ToString();
                txtINVOICE_FLAG.Text = _dt1.Rows[i]["INVOICE_FLAG"].ToString();
                txtDESIGN_USER.Text = _dt1.Rows[i]["DESIGN_USER"].ToString();
            }
        }
        /// <summary>
        /// Fills the customer fieldset from the customer record found by ID; if nothing matches,
        /// those fields stay unchanged.
        /// </summary>
        public void loadCUSTOM(string CUSTOM_ID)
        {
            bllDataHandle _bll = new bllDataHandle();
            DataTable _dt3 = _bll.GetCustomer(CUSTOM_ID);
            for (int i = 0; i < _dt3.Rows.Count; i++)
            {
                txtCUSTOMER_CH_NAME.Text = _dt3.Rows[i]["CUSTOMER_CH_NAME"].ToString();
                txtCUSTOMER_CONTACTOR.Text = _dt3.Rows[i]["CUSTOMER_CONTACTOR"].ToString();
                txtCUSTOMER_ZIPCODE.Text = _dt3.Rows[i]["CUSTOMER_ZIPCODE"].ToString();
                txtCUSTOMER_TEL.Text = _dt3.Rows[i]["CUSTOMER_TEL"].ToString();
                txtCUSTOMER_ADDRESS.Text = _dt3.Rows[i]["CUSTOMER_ADDRESS"].ToString();
            }
        }
        /// <summary>
        /// The contract fields are unhidden only when GetOne returns a contract; for a null result
        /// the method returns early and their visibility is left unchanged.
        /// </summary>
        public void loadCONTRACT(string P_ID)
        {
            bllContract _bll = new bllContract();
            CTM_CONTRACT ceshi = _bll.GetOne(P_ID);
            if (ceshi == null)
            {
                return;
            }
            this.tfdContractID.Hidden = false;
            this.dfdContractDate.Hidden = false;
            this.nfdContractPrice.Hidden = false;
            this.tfdShelfCode.Hidden = false;
            this.tfdProjectName.Hidden = false;
            this.tfdCustomerName.Hidden = false;
            this.tfdOwnerName.Hidden = false;
          this.tfdContractID.Text = ceshi.CONTRACT_ID;
          // The date and price are turned into text with ToString, so their format follows the
          // current culture.
          this.dfdContractDate.Text = ceshi.CONTRACT_DATE.ToString();
          this.nfdContractPrice.Text = ceshi.CONTRACT_PRICE.ToString();
          this.tfdShelfCode.Text = ceshi.SHELF_CODE;
          this.tfdProjectName.Text = ceshi.PROJECT_NAME;
          this.tfdCustomerName.Text = ceshi.CUSTOMER_NAME;
          this.tfdOwnerName.Text = ceshi.OWNER_NAME;
            
       }
    }
}
