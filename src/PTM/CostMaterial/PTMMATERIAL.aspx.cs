/*
 * Shows a task's material requirements with stock and purchase figures, inside a workflow approval
 * step. First load turns the ProcessInstanceID query value into a task ID through the process
 * record, keeps it in a hidden field, fills the read-only task form and points the attachment
 * uploader at the same ID. LoadGrp then works out, for each unconfirmed row, whether stock covers
 * the need and how much must be bought. SaveOrderBill marks rows confirmed with their purchase
 * numbers, DeleteMaterial removes rows, and both reload the grid afterwards, which runs LoadGrp
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using Ext.Net;

using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;
namespace ALSAREL.Site.PTM.CostMaterial
{
    public class PTMMaterial : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager ResourceManager1;
        /// <summary>
        /// The task ID lives here across requests; Page_Load and every store read pass it to
        /// LoadGrp.
        /// </summary>
        protected Ext.Net.Hidden hidtaskid;
        protected Ext.Net.Viewport Viewport1;
        protected Ext.Net.Panel Panel1;
        protected Ext.Net.Panel Panel4;
        protected Ext.Net.TextField txtTASK_ID;
        protected Ext.Net.TextField txtMATERIAL_NAME;
        protected Ext.Net.TextField txtBATCH_CODE;
        protected Ext.Net.TextField txtORDER_ID;
        protected Ext.Net.Panel Panel5;
        protected Ext.Net.TextArea txtPROBLEM_DSCR;
        protected Ext.Net.TextArea txtREASON;
        protected Ext.Net.TabPanel TabPanel1;
        protected Ext.Net.Panel Panel2;
        protected Ext.Net.GridPanel GridPanel1;
        protected Ext.Net.Button btnAdd;
        protected Ext.Net.Button btnDel;
        protected Ext.Net.Button btnSave;
        protected Ext.Net.Store storeMaterial;
        protected Ext.Net.Panel Panel3;
        protected ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;

        private Core.Bussiness.PTM.bllDataHandle _bllDataHandle = new Core.Bussiness.PTM.bllDataHandle();
        private Core.Bussiness.PTM.bllHandleMaterial _bllHandleMaterial = new Core.Bussiness.PTM.bllHandleMaterial();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string ProcessInstanceID = Request.QueryString["ProcessInstanceID"];

                // When the parameter is absent nothing is loaded and hidtaskid stays empty, so
                // LoadGrp is skipped below.
                if (ProcessInstanceID == null)
                {
                }
                else
                {

                    // The value must parse as an int, or int.Parse throws.
                    int processid = int.Parse(Request.QueryString["ProcessInstanceID"]);
                    bllAfterMaterialProcess bllProcess = new bllAfterMaterialProcess();

                    string taskid =
                        bllProcess.GetProcureProcess(processid).RECORDGUID;//售前订单ID
                    this.hidtaskid.Text = taskid;
                    SetForm(taskid);//表单设置
                    this.wucAttachmentUploaderExtend.ObjectID = taskid;//附件设置
                    AddAppendColumns();
                }

                 //工作流审批权限控制
                if (Request.QueryString["ActivityGUID"]!=null)
                {
                 // On the one activity matched here, adding and deleting are hidden and saving
                 // stays; on any other activity only saving is hidden. Without ActivityGUID all
                 // three buttons stay visible.
                 if (Request.QueryString["ActivityGUID"].ToString() != "fb490b68-01be-465a-b9fb-f8f46fd884f1")
                 {
                     this.btnSave.Hidden=true;
                 }
                 else
                 {
                     this.btnAdd.Hidden = true;
                     this.btnDel.Hidden = true; 
                 }

                }
                
            }

            // Runs on postbacks too, so every request rebinds the grid while the hidden field
            // holds a task ID.
            if (this.hidtaskid.Text != "")
            {
                LoadGrp(this.hidtaskid.Text);
            }
        }

        protected void storeMaterial_ReadData(object sender, StoreReadDataEventArgs e)
        {
            LoadGrp(this.hidtaskid.Text);
        }

        //表单设置
        private void SetForm(string orderID)
        {
            DataTable dt = _bllDataHandle.GetOne(orderID);
            // An unknown order ID leaves the form fields empty instead of failing.
            if (dt.Rows.Count == 0) return;

            this.txtTASK_ID.Text = dt.Rows[0]["TASK_ID"].ToString();
            this.txtMATERIAL_NAME.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();
            this.txtBATCH_CODE.Text = dt.Rows[0]["BATCH_CODE"].ToString();
            this.txtORDER_ID.Text = dt.Rows[0]["ORDER_ID"].ToString();
            this.txtPROBLEM_DSCR.Text = dt.Rows[0]["PROBLEM_DSCR"].ToString();
            this.txtREASON.Text = dt.Rows[0]["REASON"].ToString();

        }

        /// <summary>
        /// 加载BOM表DATAGRID
        /// </summary>
        /// <param name="TASK_ID"></param>
        private void LoadGrp(string TASK_ID)
        {
            Ext.Net.Store gStore = this.GridPanel1.GetStore();

            DataTable dt_copy = _bllHandleMaterial.getWMS_MATERIAL(TASK_ID);
          
            for (int i = 0; i < dt_copy.Rows.Count; i++)
            {
                int IsInstock = 0;

                // DBNull and 0 both mean not confirmed; only 1 marks a row confirmed, and any
                // other value also leaves it unconfirmed.
                if (dt_copy.Rows[i]["BILL_CONFIRM_FLAG"] == DBNull.Value)
                    IsInstock = 0;
                else
                    if (int.Parse(dt_copy.Rows[i]["BILL_CONFIRM_FLAG"].ToString()) == 0)
                        IsInstock = 0;
                    else if (int.Parse(dt_copy.Rows[i]["BILL_CONFIRM_FLAG"].ToString()) == 1)
                        IsInstock = 1;
                // Confirmed rows keep the figures stored in the database and are not recalculated.
                if (IsInstock > 0)//已经入库
                {
                }
                else
                {
                    // The casts require these columns to hold decimal values; DBNull counts as
                    // zero.
                    decimal MATERIAL_NUM =dt_copy.Rows[i]["MATERIAL_NUM"] == DBNull.Value ? 0 : (decimal)dt_copy.Rows[i]["MATERIAL_NUM"];
                    decimal INVENTORY_NUM = dt_copy.Rows[i]["INVENTORY_NUM"] == DBNull.Value ? 0 : (decimal)dt_copy.Rows[i]["INVENTORY_NUM"];
                    decimal DISTRIBUTE_NUM = dt_copy.Rows[i]["DISTRIBUTE_NUM"] == DBNull.Value ? 0 : (decimal)dt_copy.Rows[i]["DISTRIBUTE_NUM"];//数据库已配数量

                    // Free stock for the row is INVENTORY_NUM minus DISTRIBUTE_NUM; with need 10,
                    // inventory 8 and 3 already distributed, 5 are free, so the status is "0".
                    dt_copy.Rows[i]["INVENTORY_STATUS"] = INVENTORY_NUM - DISTRIBUTE_NUM >= MATERIAL_NUM ? "1" : "0";//是否足量

                    // Continuing that example, the purchase is 10 - 5 = 5; with inventory 20 the
                    // free stock is 17, the status is "1", and the difference of -7 is raised to 0
                    // on the next line.
                    dt_copy.Rows[i]["PURCHASE_NUM"] = MATERIAL_NUM - (INVENTORY_NUM - DISTRIBUTE_NUM);//采购差额=MATERIAL_NUM-(INVENTORY_NUM-DISTRIBUTE_NUM)
                    dt_copy.Rows[i]["PURCHASE_NUM"] = decimal.Parse(dt_copy.Rows[i]["PURCHASE_NUM"].ToString()) > 0 ? dt_copy.Rows[i]["PURCHASE_NUM"] : 0;
                }

                }
            gStore.DataSource = dt_copy;

            gStore.DataBind();
        }

        /// <summary>
        /// 接收GRID数据--物料需求提交
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void SaveOrderBill(string Values)
        {
            // Expects a JSON array of row objects; P_ID, INVENTORY_STATUS and REMARK2 must be
            // present, and PURCHASE_NUM too when the status is "0".
            var rows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (rows.Count<Dictionary<string, string>>() == 0)
            {

            }
            else
            {
                List<Core.Model.PTM_MATERIAL_BILL> list = new List<Core.Model.PTM_MATERIAL_BILL>();
                foreach (var row in rows)
                {
                    Core.Model.PTM_MATERIAL_BILL _entity = new Core.Model.PTM_MATERIAL_BILL();
                    _entity.P_ID = row["P_ID"];
                    _entity.INVENTORY_STATUS = row["INVENTORY_STATUS"];
                    // Only rows short of stock carry a purchase number; rows with enough stock are
                    // saved with 0 whatever the grid showed.
                    if (_entity.INVENTORY_STATUS == "0")
                    {
                        _entity.PURCHASE_NUM = double.Parse(row["PURCHASE_NUM"].ToString());//采购数量
                    }
                    else
                    {
                        _entity.PURCHASE_NUM =0;
                    }
                    
                    // Setting the flag to 1 makes LoadGrp treat these rows as confirmed and stop
                    // recalculating them.
                    _entity.BILL_CONFIRM_FLAG = 1;
                    _entity.REMARK2 = row["REMARK2"];//交期日期
                 
                    list.Add(_entity);
                }
                int result = _bllHandleMaterial.UpdatePtmBillInstock(list);
                // Any result from 0 upward is reported as success, including a save that changed
                // no rows.
                if (result > -1)
                {
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "保存成功");
                    // Reload fires storeMaterial_ReadData, which runs LoadGrp with the current
                    // task ID.
                    GridPanel1.GetStore().Reload();
                }
                else
                {
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "保存失败");
                }
            }
        }

        private void AddAppendColumns()
        {
        }

        //删除物料
        [DirectMethod]
        public void DeleteMaterial(string values)
        {
            var rows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (rows.Count<Dictionary<string, string>>() == 0)
            {

            }
            else
            {
                List<string> list = new List<string>();
                foreach (var row in rows)
                {
                    // Only the P_ID of each selected row is passed to the delete.
                    list.Add(row["P_ID"].ToString());
                }
                // The grid is reloaded only when at least one row was deleted.
                if (_bllHandleMaterial.delMaterialByID(list) > 0)
                {
                    GridPanel1.GetStore().Reload();
                }
                else
                {
                    Ext.Net.X.Msg.Alert("提示", "删除失败！").Show();
                }
            }

        }
    }
}
