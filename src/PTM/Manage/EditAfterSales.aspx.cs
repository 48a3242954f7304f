/*
 * Edits one existing after-sales task, chosen by the TaskId query parameter, and writes the
 * changes back with UpdateAfterSales. On the first request LoadStoreData fills the form and binds
 * each dependent store with just the saved record's rows, so the combo boxes can display the
 * stored selections. Later the stores reload through their ReadData handlers as a cascade. The
 * customer combo drives the order list, and the chosen order drives the contact list and the batch
 * code. The batch code drives the production order list, which supplies the material ID and name.
 * btnSave_Click reads the current selections back out of those combos into a PTM_TASK.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Ext.Net;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;
namespace ALSAREL.Site.PTM.Manage
{
    public class EditAfterSales :System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ResourceManager ResourceManager1;
        protected Hidden hidTask_ID;
        protected Panel Panel1;
        protected Panel Panel11;
        protected TextField txtTaskId;
        protected ComboBox cbxMKM_ORDER;
        protected Store loadMKM_ORDER;
        protected ComboBox ComboBox1;
        protected Store Store1;
        protected ComboBox cbxCONTACTOR;
        protected Store loadCONTACTOR;
        protected TextField txtTelPhone;
        protected ComboBox cbxBATCH_CODE;
        protected Store StoreBATCH_CODE;
        protected ComboBox cbxProductOrder;
        protected Store LoadOrderBill;
        protected TextField txtHANDLE_PERSON;
        protected ComboBox cbxGuaranteeFlag;
        protected ComboBox cbxHandleMethod;
        protected ComboBox cbxSatisfactionType;
        protected DateField DateHandleDate;
        protected Panel Panel2;
        protected TextArea txtProblemDscr;
        protected TextArea txtReason;
        protected TextArea txtHandleResult;
        protected TextArea txtCustomerEvaluation;
        protected TextField txtCreateUser;
        protected TextField txtCreateDate;
        protected Button btnSave;
        protected Button btnCanel;

        /// <summary>
        /// Business-layer helpers are created once per page instance, that is per request, and are
        /// shared by the handlers below.
        /// </summary>
        bllCustomer _bllCustomer = new bllCustomer();
        bllDataHandle _bllDataHandle = new bllDataHandle();
        bllHandleCostItem _bllHandleCostItem = new bllHandleCostItem();
        bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();
        bllHandleCost _bllHandleCost = new bllHandleCost();
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllManufacture _bllManufacture = new bllManufacture();
        bool change = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // The parameter is read on every request, postbacks included, and must be present: a
            // missing key gives null and ToString throws, so the alert below only covers an empty
            // TaskId value.
            this.hidTask_ID.Text = Request.QueryString["TaskId"].ToString();
            // Loading only on the first request keeps the user's edits from being overwritten by
            // the saved values on postback.
            if (!IsPostBack)
            {
                if (this.hidTask_ID.Text != "")
                {
                    LoadStoreData(this.hidTask_ID.Text);
                   
                }
                else { X.Msg.Alert("提示", "请选择编辑内容！").Show(); }  
            }


        }
        /// <summary>
        /// Fills the edit form from the task row. With several rows the last one wins; with none
        /// the form stays empty.
        /// </summary>
        public void LoadStoreData(string values)
        {
           bllDataHandle _bll = new bllDataHandle();
            DataTable _dt = _bll.getAfterSalesOne(values);
            for (int i = 0; i < _dt.Rows.Count; i++)
            {
                txtTaskId.Text = _dt.Rows[i]["TASK_ID"].ToString();
                // The customer combo receives the CUSTOM_ID column as its selected value.
                this.cbxMKM_ORDER.SetValue(_dt.Rows[i]["CUSTOM_ID"].ToString());
                DataTable _dtMorder = _bll.GetMKM_ORDER(_dt.Rows[i]["ORDER_ID"].ToString());
                // Store1 is bound only to the saved order, so ComboBox1 can show that order before
                // any customer change reloads the full list.
                this.Store1.DataSource= _bll.GetMKM_ORDER(_dt.Rows[i]["ORDER_ID"].ToString());
                this.Store1.DataBind();
                this.ComboBox1.SetValue(_dt.Rows[i]["ORDER_ID"].ToString());
               
                this.cbxCONTACTOR.Text = _dt.Rows[i]["CUSTOM_CONTACTOR"].ToString();
                DataTable _dtBatch = _bll.GetMKM_ORDER(_dt.Rows[i]["ORDER_ID"].ToString());
               // The batch code store is bound to the same order row, which supplies the batch
               // code choice.
               this.StoreBATCH_CODE.DataSource = _bll.GetMKM_ORDER(_dt.Rows[i]["ORDER_ID"].ToString());
               this.StoreBATCH_CODE.DataBind();
               
                // The production order store is bound by the saved BATCH_CODE, so the MATERIAL_ID
                // set just below can match an item in cbxProductOrder.
                this.LoadOrderBill.DataSource = _bll.GetMMS_ORDERbyBATCHCODE(_dt.Rows[i]["BATCH_CODE"].ToString());
                this.LoadOrderBill.DataBind();

                this.cbxProductOrder.SetValue(_dt.Rows[i]["MATERIAL_ID"].ToString());

                this.txtCustomerEvaluation.Text = _dt.Rows[i]["CUSTOMER_EVALUATION"].ToString();
                this.txtTelPhone.Text = _dt.Rows[i]["CUSTOM_TELPHONE"].ToString();
                this.txtHANDLE_PERSON.Text = _dt.Rows[i]["HANDLE_PERSON"].ToString();
                this.txtProblemDscr.Text  = _dt.Rows[i]["PROBLEM_DSCR"].ToString();
                this.txtReason.Text = _dt.Rows[i]["REASON"].ToString();
                this.txtHandleResult.Text  = _dt.Rows[i]["HANDLE_RESULT"].ToString();
                this.cbxHandleMethod.SetValue(_dt.Rows[i]["HANDLE_METHOD"].ToString());

                // These two combos get their value through SelectedItem.Value instead of SetValue;
                // btnSave_Click reads them back through Value and converts them to integers.
                this.cbxGuaranteeFlag.SelectedItem.Value = _dt.Rows[i]["GUARANTEE_FLAG"].ToString();
                this.DateHandleDate.Text = _dt.Rows[i]["HANDLE_DATE"].ToString();
                this.cbxSatisfactionType.SelectedItem.Value =  _dt.Rows[i]["SATISFACTION_TYPE"].ToString();
             }
        }
        /// <summary>
        /// Returns CUSTOMER_CH_NAME from the customer record fetched by bllCustomer.GetOne for the
        /// given ID.
        /// </summary>
        public string LoadMKM_CUSTOMER(string ID)
        {
            bllCustomer _bll = new bllCustomer();
            MKM_CUSTOMER mkm = _bll.GetOne(ID);
            return mkm.CUSTOMER_CH_NAME;
        }



       #region 加载客户订单
        /// <summary>
        /// Both the store's read request and its Load event rebind the full customer list.
        /// </summary>
        protected void loadMKM_ORDER_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadMKM_ORDER();
        }
        protected void loadMKM_ORDER_Load(object sender, EventArgs e)
        {
            LoadMKM_ORDER();
        }

        /// <summary>
        /// Reloads the order list for the selected customer; when no customer is selected, the
        /// store is left as it is.
        /// </summary>
        protected void Store1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            if (this.cbxMKM_ORDER.SelectedItem.Value != null)
            {
                change = true;
                LoadMKM_ORDERID();
            }
 
        }

        private void LoadMKM_ORDERID()
        {
            this.Store1.DataSource = _bllDataHandle.GetMKM_ORDERbyCUSTOMER(this.cbxMKM_ORDER.SelectedItem.Value.ToString());
            this.Store1.DataBind();
        }


        private void LoadMKM_ORDER()
        {
            this.loadMKM_ORDER.DataSource = _bllDataHandle.GetMKM_ORDERCOMNAME();
            this.loadMKM_ORDER.DataBind();

        }
        //主要联系人
        protected void loadCONTACTOR_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The contact list comes from the order row of the order selected in ComboBox1.
            this.loadCONTACTOR.DataSource = _bllDataHandle.GetMKM_ORDER(this.ComboBox1.SelectedItem.Value);
            this.loadCONTACTOR.DataBind();
        }

        protected void StoreBATCH_CODE_ReadData(object sender, StoreReadDataEventArgs e)
        {

            // The single order record is wrapped in a list so the store receives a collection to
            // bind.
            List<MKM_ORDER> ORDER = new List<MKM_ORDER>();
            var Mkorder = _bllMarketOrder.GetOne(this.ComboBox1.SelectedItem.Value);
            ORDER.Add(Mkorder);
            this.StoreBATCH_CODE.DataSource = ORDER;
            this.StoreBATCH_CODE.DataBind();
        }

        //订单
        protected void LoadOrderBill_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Production orders are filtered by the batch code currently selected in
            // cbxBATCH_CODE.
            this.LoadOrderBill.DataSource = _bllDataHandle.GetMMS_ORDERbyBATCHCODE(this.cbxBATCH_CODE.SelectedItem.Value);
            this.LoadOrderBill.DataBind();
        }
        #endregion
        
      

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Saving requires an order in ComboBox1 with both a value and a display text;
            // otherwise an alert is shown and nothing is written.
            if (ComboBox1.SelectedItem.Value == "" || ComboBox1.SelectedItem.Text == "")
            {
                X.Msg.Alert("提示", "订单无效保存失败！").Show();
                return;
            }

            bllDataHandle _bll = new bllDataHandle();

            PTM_TASK task = new PTM_TASK();
            task.TASK_ID = txtTaskId.Text;
            // The customer and the batch code are taken from the selected items' display text,
            // while the order and the material use their values.
            task.CUSTOM_ID = this.cbxMKM_ORDER.SelectedItem.Text;//客户
            task.CUSTOM_CONTACTOR = this.cbxCONTACTOR.Text;//主要联系人
            task.CUSTOM_TELPHONE = txtTelPhone.Text;
            task.MATERIAL_ID = this.cbxProductOrder.SelectedItem.Value;//物料编号
            task.MATERIAL_NAME = this.cbxProductOrder.SelectedItem.Text;//物料
            // TASK_STATUS is set to 0 on every save, whatever it was before.
            task.TASK_STATUS = 0;
            task.ORDER_ID = this.ComboBox1.SelectedItem.Value;//订单编号
            task.BATCH_CODE = this.cbxBATCH_CODE.SelectedItem.Text;//订单批次编号
            task.PROBLEM_DSCR = txtProblemDscr.Text;
            task.REASON = txtReason.Text;
            task.HANDLE_METHOD = this.cbxHandleMethod.SelectedItem.Value;
            task.HANDLE_RESULT = txtHandleResult.Text;
            task.CUSTOMER_EVALUATION = txtCustomerEvaluation.Text;
            // Convert.ToInt32 maps a null combo value to 0 and throws FormatException for
            // non-numeric text. The guarantee flag below behaves the same way, and a handle date
            // that cannot be parsed makes Convert.ToDateTime throw.
            task.SATISFACTION_TYPE = Convert.ToInt32(this.cbxSatisfactionType.Value);
            task.HANDLE_PERSON = txtHANDLE_PERSON.Text;
            task.HANDLE_DATE = Convert.ToDateTime(this.DateHandleDate.Text);
            task.GUARANTEE_FLAG =  Convert.ToInt32(this.cbxGuaranteeFlag.Value);
         // A positive return from UpdateAfterSales counts as success; zero or less shows the
         // failure alert.
         if (_bll.UpdateAfterSales(task)>0)
         {
                      X.MessageBox.Alert("提示", "保存成功！").Show();
         }else {
             X.MessageBox.Alert("提示", "保存失败！").Show();
         }


        }


        /// <summary>
        /// Looks up a production task by the given ID with bllManufacture.GetTaskById and returns
        /// its MATERIAL_ID as a string.
        /// </summary>
        public string GETMMS_ORDER(string ORDER_ID)
        {
            var   orders = _bllManufacture.GetTaskById(ORDER_ID);//生产订单
            return orders.MATERIAL_ID.ToString();
        }
       

    }
}
