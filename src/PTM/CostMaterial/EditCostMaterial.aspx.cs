/*
 * Loads one material record into an edit form, shows a grid of bill-of-materials lines traced from
 * the record's task, and writes edits back through updateMaterialByID. On the first request,
 * Page_Load fills the form and the hidden ID and audit fields from the record. The grid's store
 * read later uses the hidden task ID to build its list. A chosen grid row can be copied into the
 * form by LoadShow and saved with btnSave_Click, or saved directly by AddPcureNeedMaterialSelect.
 * Both save paths reuse the hidden P_ID, TASK_ID and creation fields, so LoadMaterialOne must have
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace ALSAREL.Site.PTM.CostMaterial
{
    public class EditCostMaterial : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager ResourceManager1;
        protected Ext.Net.Hidden hidTask_ID;
        protected Ext.Net.Hidden hidP_ID;
        protected Ext.Net.Viewport Viewport1;
        protected Ext.Net.TextField txtMATERIAL_ID;
        protected Ext.Net.TextField txtMATERIAL_NAME;
        protected Ext.Net.TextField txtSPEC_DSCR;
        protected Ext.Net.TextField txtTEXTURE_DSCR;
        protected Ext.Net.NumberField txtMATERIAL_NUM;
        protected Ext.Net.NumberField txtMATERIAL_PRICE;
        protected Ext.Net.TextArea txtREMARK;
        protected Ext.Net.Hidden hidCREATE_USER;
        protected Ext.Net.Hidden hidCREATE_DATE;
        protected Ext.Net.Hidden hidMODIFY_USER;
        protected Ext.Net.Hidden hidMODIFY_DATE;
        protected Ext.Net.GridPanel gpnl;
        protected Ext.Net.Toolbar Toolbar3;
        protected Ext.Net.Button btnAdd;
        protected Ext.Net.Store Store;
        protected Ext.Net.GridView GridView;

        /// <summary>
        /// Business helpers are created with each page instance, so every request gets new ones.
        /// </summary>
        private Core.Bussiness.PTM.bllDataHandle _bllDataHandle = new Core.Bussiness.PTM.bllDataHandle();
        private Core.Bussiness.PTM.bllHandleMaterial _bllHandleMaterial = new Core.Bussiness.PTM.bllHandleMaterial();
        private Core.Bussiness.MKM.bllMarketOrder _bllMarketOrder = new Core.Bussiness.MKM.bllMarketOrder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A missing TaskId or P_ID query parameter makes ToString throw here. The TaskId
                // value is only provisional, because LoadMaterialOne overwrites it with the
                // record's TASK_ID.
                hidTask_ID.Text = Request.QueryString["TaskId"].ToString();
                hidP_ID.Text = Request.QueryString["P_ID"].ToString();
                LoadMaterialOne(hidP_ID.Text);
            }
        }

        /// <summary>
        /// 加载物料
        /// </summary>
        /// <param name="Task_ID"></param> 
        private void BindData(string Task_ID)
        {
            // Builds the grid in three lookups: after-sales row to ORDER_ID, order details to
            // P_ID, and MMS order to BILL_ID. Each lookup reads Rows[0], so an empty result at any
            // step throws instead of showing an empty grid.
            DataTable dt = _bllDataHandle.getAfterSalesOne(Task_ID);
            // 用OrderID查出物料订单的ID，用ID查出BOMID,得到ＢＯＭ清单
            DataTable dt_order = _bllMarketOrder.GetDetails(dt.Rows[0]["ORDER_ID"].ToString());
            DataTable dt_bomorder = _bllDataHandle.GetMMS_ORDER(dt_order.Rows[0]["P_ID"].ToString());

            // The BILL_ID from the last lookup selects which bill the producer loads for the grid.
            Core.Bussiness.bllMaterialProduce _bllBOM = new Core.Bussiness.bllMaterialProduce(dt_bomorder.Rows[0]["BILL_ID"].ToString(), true, true);
            //模板生产
            List<Core.Model.BomMaterialBill> list = _bllBOM.GetProduceBillConfirm(null).Where(x => x.ACTIVE_FLAG == 1).ToList();
            // Active lines are preferred, and the full list is shown only when none are active.
            // For example, flags 0,1,1 show two lines, while flags 0,0 show both inactive lines.
            // The fallback calls GetProduceBillConfirm a second time.
            if (list.Count == 0)
            {
                List<Core.Model.BomMaterialBill> list1 = _bllBOM.GetProduceBillConfirm(null).ToList();
                Ext.Net.Store gStore = this.gpnl.GetStore();
                gStore.DataSource = list1;
                gStore.DataBind();
            }
            else
            {
                Ext.Net.Store gStore = this.gpnl.GetStore();
                gStore.DataSource = list;
                gStore.DataBind();
            }
        }

        /// <summary>
        /// The store reads from the hidden task ID when the grid loads. That value comes from the
        /// record's TASK_ID set in LoadMaterialOne, not directly from the query string.
        /// </summary>
        protected void Store_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            BindData(hidTask_ID.Text);
        }

        #region 加载详细页
        public void LoadMaterialOne(string P_ID)
        {
            // Expects at least one row for P_ID and uses only the first. An empty table throws on
            // Rows[0].
            DataTable dt = _bllHandleMaterial.getMaterialById(P_ID);

            hidP_ID.Text = dt.Rows[0]["P_ID"].ToString();

            hidTask_ID.Text = dt.Rows[0]["TASK_ID"].ToString();

            this.txtMATERIAL_ID.Text = dt.Rows[0]["MATERIAL_ID"].ToString();
            this.txtMATERIAL_NAME.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();

            this.txtSPEC_DSCR.Text = dt.Rows[0]["SPEC_DSCR"].ToString();
            this.txtTEXTURE_DSCR.Text = dt.Rows[0]["TEXTURE_DSCR"].ToString();   

            this.txtMATERIAL_NUM.Text = dt.Rows[0]["MATERIAL_NUM"].ToString();
            this.txtMATERIAL_PRICE.Text = dt.Rows[0]["MATERIAL_PRICE"].ToString();
            this.txtREMARK.Text = dt.Rows[0]["REMARK"].ToString();


            // The creation and modification values are kept in hidden fields so the save handlers
            // can send them back unchanged. CREATE_DATE is stored as the row value's string form,
            // and the save handlers parse it back.
            hidCREATE_USER.Text = dt.Rows[0]["CREATE_USER"].ToString();
            hidCREATE_DATE.Text = dt.Rows[0]["CREATE_DATE"].ToString();
            hidMODIFY_USER.Text = dt.Rows[0]["MODIFY_USER"].ToString();
            hidMODIFY_DATE.Text = dt.Rows[0]["MODIFY_DATE"].ToString();
        }
        #endregion
               
        [Ext.Net.DirectMethod]
        public void LoadShow(string values)
        {
            // The client sends a JSON array of string maps. Each row overwrites the same four
            // fields, so with several rows only the last one stays in the form. Quantity, price
            // and remark are left as they are.
            var rows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (rows.Count<Dictionary<string, string>>() == 0)
            {

            }
            else
            {
                foreach (var row in rows)
                {
                    this.txtMATERIAL_ID.Text = row["MATERIAL_ID"].ToString();
                    // A key that is present with a null value gives null text. A key that is
                    // absent from the map makes the indexer throw.
                    this.txtMATERIAL_NAME.Text = row["MATERIAL_NAME"] == null ? null : row["MATERIAL_NAME"].ToString();
                    this.txtSPEC_DSCR.Text = row["SPEC_DSCR"] == null ? null : row["SPEC_DSCR"].ToString();
                    this.txtTEXTURE_DSCR.Text = row["TEXTURE_DSCR"] == null ? null : row["TEXTURE_DSCR"].ToString();
                }
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty quantity or price stops the save with an alert, and so does a value of "0"
            // in the next branch. The comparison is on the exact text, so only the literal "0" is
            // caught there.
            if (txtMATERIAL_NUM.Text == "" || txtMATERIAL_PRICE.Text == "")
            {
              
                    
                    Ext.Net.X.Msg.Alert("提示", "请输入物料数量或物料单价!").Show();
              
            }
            else if (txtMATERIAL_NUM.Text == "0" || txtMATERIAL_PRICE.Text == "0")
            {


                Ext.Net.X.Msg.Alert("提示", "请输入物料数量或物料单价!").Show();

            }
            else
            {

                ALSAREL.Core.Model.PTM_MATERIAL_BILL ptmMaterialBill = new Core.Model.PTM_MATERIAL_BILL();

                ptmMaterialBill.MATERIAL_ID = txtMATERIAL_ID.Text;
                ptmMaterialBill.MATERIAL_NAME = txtMATERIAL_NAME.Text;
                // Quantity is parsed as an integer and price as a decimal from the field text.
                ptmMaterialBill.MATERIAL_NUM = Convert.ToInt32(txtMATERIAL_NUM.Text);
                ptmMaterialBill.MATERIAL_PRICE = Convert.ToDecimal(txtMATERIAL_PRICE.Text);
                ptmMaterialBill.P_ID = hidP_ID.Text;
                ptmMaterialBill.TASK_ID = hidTask_ID.Text;

                ptmMaterialBill.SPEC_DSCR = txtSPEC_DSCR.Text;
                ptmMaterialBill.TEXTURE_DSCR = txtTEXTURE_DSCR.Text;

                ptmMaterialBill.REMARK = txtREMARK.Text;
                ptmMaterialBill.CREATE_USER = hidCREATE_USER.Text;
                // The creation user and date come from the hidden fields, so the update keeps the
                // original values. The modifier is the current login and the current time.
                ptmMaterialBill.CREATE_DATE = Convert.ToDateTime(hidCREATE_DATE.Text);
                ptmMaterialBill.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
                ptmMaterialBill.MODIFY_DATE = System.DateTime.Now;

                // Success means the update reported more than zero affected rows. The visible
                // fields are then cleared, but the hidden P_ID and TASK_ID stay set.
                if (_bllHandleMaterial.updateMaterialByID(ptmMaterialBill) > 0)
                {
                    Ext.Net.X.Msg.Alert("提示", "保存成功!").Show();

                    this.txtMATERIAL_ID.Text = "";
                    this.txtMATERIAL_NAME.Text = "";
                    this.txtSPEC_DSCR.Text = "";
                    this.txtTEXTURE_DSCR.Text = "";
                    this.txtMATERIAL_NUM.Value = null;
                    this.txtMATERIAL_PRICE.Value = null;
                    this.txtREMARK.Text = "";

                }
                else
                {
                    Ext.Net.X.Msg.Alert("提示", "保存失败!").Show();
                }
               
            }
        }

        //接收添加的数据
        [Ext.Net.DirectMethod]
        public void AddPcureNeedMaterialSelect(string Values)
        {
            // Saves a selection sent from the client as a JSON array of string maps. Each row
            // overwrites the one shared bill object, so only the last row's values reach
            // updateMaterialByID. The quantity is read from the MATERIAL_NUMS key and the remark
            // from MATERIAL_REMARK.
            var rows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (rows.Count<Dictionary<string, string>>() == 0)
            {

            }
            else
            {
                ALSAREL.Core.Model.PTM_MATERIAL_BILL ptmMaterialBill = new Core.Model.PTM_MATERIAL_BILL();
                foreach (var row in rows)
                {
                    ptmMaterialBill.MATERIAL_ID = row["MATERIAL_ID"].ToString();
                    ptmMaterialBill.MATERIAL_NAME = row["MATERIAL_NAME"].ToString();
                    ptmMaterialBill.MATERIAL_NUM = Convert.ToInt32(row["MATERIAL_NUMS"].ToString());
                    ptmMaterialBill.MATERIAL_PRICE = Convert.ToDecimal(row["MATERIAL_PRICE"].ToString());
                    ptmMaterialBill.P_ID = hidP_ID.Text;
                    ptmMaterialBill.TASK_ID = hidTask_ID.Text;
                    ptmMaterialBill.SPEC_DSCR = row["SPEC_DSCR"] == null ? null : row["SPEC_DSCR"].ToString();
                    ptmMaterialBill.TEXTURE_DSCR = row["TEXTURE_DSCR"] == null ? null : row["TEXTURE_DSCR"].ToString();
                    ptmMaterialBill.REMARK = row["MATERIAL_REMARK"] == null ? null : row["MATERIAL_REMARK"].ToString();

                    ptmMaterialBill.CREATE_USER = hidCREATE_USER.Text;
                    // Creation fields are reused from the hidden values loaded with the record, as
                    // in btnSave_Click.
                    ptmMaterialBill.CREATE_DATE = Convert.ToDateTime(hidCREATE_DATE.Text);
                    ptmMaterialBill.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
                    ptmMaterialBill.MODIFY_DATE = System.DateTime.Now;
                }
                // The update runs once, after the loop, with whichever row was written last.
                if (_bllHandleMaterial.updateMaterialByID(ptmMaterialBill) > 0)
                {
                    Ext.Net.X.Msg.Alert("提示", "保存成功！").Show();
                    // On success, a script closes the top window of the parent page, so this form
                    // is expected to be hosted inside that window.
                    Ext.Net.X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
                else
                {
                    Ext.Net.X.Msg.Alert("提示", "保存失败！").Show();
                }
            }

        }
    }
}
