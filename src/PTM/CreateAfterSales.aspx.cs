/*
 * Backs a page for entering an after-sales task through a chain of dependent Ext.Net combo boxes.
 * The customer chosen in cbxMKM_ORDER filters the orders in Store1. The order chosen in ComboBox1
 * feeds both the contactor store and the batch-code store, and the batch text in cbxBATCH_CODE
 * feeds the product-order store. btnSave_Click then checks the order, product and batch
 * selections, builds a PTM_TASK from the form fields and saves it through bllDataHandle.
 */
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using Ext.Net;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;


namespace ALSAREL.Site.PTM
{
    public partial class CreateAfterSales : System.Web.UI.Page
    {

        #region 实例化部分
        /// <summary>
        /// _bllDataHandle supplies every lookup store; the save handler builds its own separate
        /// bllDataHandle instance.
        /// </summary>
        private bllDataHandle _bllDataHandle = new bllDataHandle();
        private bllHandleCostItem _bllHandleCostItem = new bllHandleCostItem();
        private bllHandleCost _bllHandleCost = new bllHandleCost();
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        private bllManufacture _bllManufacture = new bllManufacture();
        #endregion

        #region 页面初加载
        //页面初加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no IsPostBack check, so the customer list is reloaded and rebound on every
            // request, including store reads and the save click.
            LoadMKM_ORDER();
        }
        private void LoadMKM_ORDERID()
        {
            // Uses the Value of the selected customer, while the save handler stores that combo's
            // Text as CUSTOM_ID.
            this.Store1.DataSource = _bllDataHandle.GetMKM_ORDERbyCUSTOMER(this.cbxMKM_ORDER.SelectedItem.Value.ToString());
            this.Store1.DataBind();
        }

        #endregion

        #region loadMKM_ORDER方法
        // 加载市场订单
        private void LoadMKM_ORDER()
        {
            this.loadMKM_ORDER.DataSource = _bllDataHandle.GetMKM_ORDERCOMNAME();
            this.loadMKM_ORDER.DataBind();
        }
        #endregion

        #region loadMKM_ORDER_ReadData方法
        //加载市场订单
        protected void loadMKM_ORDER_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadMKM_ORDER();
        }
        #endregion

        #region Store1_ReadData方法
        //加载订单编号
        protected void Store1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadMKM_ORDERID();
        }
        #endregion

        #region loadCONTACTOR_ReadData方法
        //加载客户联系人
        protected void loadCONTACTOR_ReadData(object sender, StoreReadDataEventArgs e)
        {

            // Contactors are loaded by the order ID selected in ComboBox1, not by the customer.
            this.loadCONTACTOR.DataSource = _bllDataHandle.GetMKM_ORDER(this.ComboBox1.SelectedItem.Value);
            this.loadCONTACTOR.DataBind();


        }
        #endregion

        #region 生产批次加载
        //加载生产批次
        protected void StoreBATCH_CODE_ReadData(object sender, StoreReadDataEventArgs e)
        {
            List<MKM_ORDER> list = new List<MKM_ORDER>();
            // The store binds a collection, so the single order from GetOne is wrapped in a
            // one-element list.
            MKM_ORDER model = _bllMarketOrder.GetOne(this.ComboBox1.SelectedItem.Value);
            list.Add(model);
            this.StoreBATCH_CODE.DataSource = list;
            this.StoreBATCH_CODE.DataBind();
        }
        #endregion

        #region 订单编号加载
        protected void LoadOrderBill_ReadData(object sender, StoreReadDataEventArgs e)
        {



            // When no batch is selected, the product-order combo is cleared instead of querying
            // with an empty batch code.
            if (this.cbxBATCH_CODE.SelectedItem.Text == "" || this.cbxBATCH_CODE.SelectedItem.Text == null)
            {
                this.cbxProductOrder.SetValue(null);
            }
            else
            {
                this.LoadOrderBill.DataSource = _bllDataHandle.GetMMS_ORDERbyBATCHCODE(this.cbxBATCH_CODE.SelectedItem.Text);
                this.LoadOrderBill.DataBind();

            }
        }

        #endregion


        #region GETMMS_ORDER方法
        /// <summary>
        /// Looks up a manufacturing task by its ID and returns that task's MATERIAL_ID as a string.
        /// </summary>
        public string GETMMS_ORDER(string ORDER_ID)
        {
            MMS_ORDER ii = new MMS_ORDER();
            ii = _bllManufacture.GetTaskById(ORDER_ID);
            return ii.MATERIAL_ID.ToString();
        }
        #endregion

        #region 按钮保存方法
        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Checks run in order: order, then product order, then batch code. The first failure
            // shows an alert, and nothing is saved.
            if (this.ComboBox1.SelectedItem.Value == "" || this.ComboBox1.SelectedItem.Text == "")
            {
                Ext.Net.X.Msg.Alert("提示", "订单无效保存失败！").Show(); ;
            }
            else if (this.cbxProductOrder.SelectedItem.Value == "")
            {
                Ext.Net.X.Msg.Alert("提示", "保存失败！").Show(); ;
            } else if (cbxBATCH_CODE.SelectedItem.Text == "")
            {
                Ext.Net.X.Msg.Alert("提示", "保存失败！").Show(); ;
            }else
            {
                bllDataHandle _bll = new bllDataHandle();
                PTM_TASK str = new PTM_TASK();
                // The ID is "HYPTM", then today's date as yyyyMMdd, then getAllCount()+1 padded to
                // five digits. For example, a count of 41 gives a suffix of 00042.
                str.TASK_ID = "HYPTM" + System.DateTime.Now.ToString("yyyyMMdd") + (_bll.getAllCount() + 1).ToString("00000");
                str.CUSTOM_ID = this.cbxMKM_ORDER.SelectedItem.Text;
                str.CUSTOM_CONTACTOR = this.cbxCONTACTOR.SelectedItem.Text;
                str.CUSTOM_TELPHONE = this.txtTelPhone.Text;
                str.MATERIAL_ID = this.cbxProductOrder.SelectedItem.Value;
                str.MATERIAL_NAME = this.cbxProductOrder.SelectedItem.Text;
                // New tasks start with status 0.
                str.TASK_STATUS = 0;
                str.ORDER_ID = this.ComboBox1.SelectedItem.Value;
                str.BATCH_CODE = this.cbxBATCH_CODE.SelectedItem.Text;
                str.PROBLEM_DSCR = this.txtProblemDscr.Text;
                str.REASON = this.txtReason.Text;
                str.HANDLE_METHOD = this.cbxHandleMethod.SelectedItem.Value;
                str.HANDLE_RESULT = this.txtHandleResult.Text;
                str.CUSTOMER_EVALUATION = this.txtCustomerEvaluation.Text;
                str.SATISFACTION_TYPE = Convert.ToInt32(this.cbxSatisfactionType.Value);
                str.HANDLE_PERSON = this.txtHANDLE_PERSON.Text;
                // Convert.ToDateTime parses the date field text with the current culture and
                // throws on text it cannot read, because none of the checks above cover this
                // field.
                str.HANDLE_DATE = Convert.ToDateTime(this.DateHandleDate.Text);
                // The creating user comes from the current login info, not from a form field.
                str.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                str.CREATE_DATE = DateTime.Now;
                str.GUARANTEE_FLAG = Convert.ToInt32(this.cbxGuaranteeFlag.Value);
                // A return value above zero counts as success; any other value shows the failure
                // alert.
                if (_bll.SaveAfterSales(str) > 0)
                {
                    // Keeps the generated task ID on the page in the hidden field after a
                    // successful save.
                    this.hidTask_ID.Text = str.TASK_ID;

                    X.MessageBox.Alert("提示", "保存成功！").Show();


                }
                else
                {
                    X.MessageBox.Alert("提示", "保存失败！").Show();
                }
            }
        }
        #endregion
    }
}
