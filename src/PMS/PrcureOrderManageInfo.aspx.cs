/*
 * Runs a page for creating or editing a procurement order. On first load it fills the header
 * fields from the stored order, or from defaults and a newly generated order number for a new
 * order. It then binds the supplier combo box and the order-line grid, and puts the workflow
 * process and its first activity into hidden fields. The query-string keys orderId, orderType,
 * isSubmit and hide decide what is loaded and which buttons are enabled. Ext.Net direct methods
 * called from the client save the checked grid rows as an order with details and demand links,
 * start the approval workflow and mark the order submitted, or delete a demand line.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManageInfo : PageBase
    {
        /// <summary>
        /// A page instance is created for each request, so each request gets its own business
        /// object.
        /// </summary>
        bllPrcureOrderManage bll = new bllPrcureOrderManage();
        /// <summary>
        /// Supplies the procurement process id here and starts the approval workflow in Submit.
        /// </summary>
        bllProcureProcess _bllProcureProcess = new bllProcureProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on the first request only; direct events and postbacks keep the control state
            // they already have.
            if (!Page.IsPostBack)
            {
                // initData must run before InitSupplierOrderRefresh, because it sets txtOrderId
                // and the supplier selection that the grid query filters on.
                initData();
                InitSupplierOrderRefresh();
                //控制暂存时待到货信息不刷新
                if (Request.QueryString["hide"] != null)
                {
                    // The hide key only needs to be present, whatever its value, to blank the
                    // contact and phone that initData just loaded.
                    txtArrivalContractor.Text = "";
                    txtArrivalTelphone.Text = "";
                }
                // isSubmit is read with ToString here and throughout, so every request URL for
                // this page is expected to carry that key.
                if (Request.QueryString["isSubmit"].ToString() == "SUBMIT")
                {
                }
                // The process id must parse as a Guid, or Guid.Parse below throws and the hidden
                // activity field stays unset.
                this.hdProcessGUID.Value = _bllProcureProcess.ProcureProcessId;
                PeltaroWf.Engine.Service.WorkflowService _wfService = new PeltaroWf.Engine.Service.WorkflowService();
                PeltaroWf.Engine.Xpdl.ActivityEntity act = _wfService.GetFirstActivity(Guid.Parse(_bllProcureProcess.ProcureProcessId));
                this.hdActivityGUID.Value = act.ActivityGUID.ToString();
            }
        }

        /// <summary>
        /// 初始化界面数据
        /// </summary>
        public void initData()
        {
            DataSet ds = new DataSet();
            // A non-empty orderId means edit mode and an empty one means a new order; the key
            // itself must be present.
            if (Request.QueryString["orderId"].ToString() != "")
            {
                // A null orderAdd marks the session as editing an existing order, while new orders
                // set it to "ADD" below.
                Session["orderAdd"] = null;
                //编辑页的时候加载的表头数据
                this.txtOrderId.Text = Request.QueryString["orderId"].ToString();

                // The header fields come from the first returned row, and the remaining rows only
                // contribute their invoice ids.
                ds = bll.GetCompanyInfo(this.txtOrderId.Text);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtArrivalAddress.Text = ds.Tables[0].Rows[0]["ARRIVAL_ADDRESS"].ToString();
                    txtArrivalContractor.Text = ds.Tables[0].Rows[0]["ARRIVAL_CONTACTOR"].ToString();
                    txtArrivalTelphone.Text = ds.Tables[0].Rows[0]["ARRIVAL_TELPHONE"].ToString();
                    txtContractCode.Text = ds.Tables[0].Rows[0]["CONTRACT_CODE"].ToString();
                    // CREATE_DATE is parsed from its string form and reformatted as yyyy-MM-dd, so
                    // an unparsable value throws here.
                    TxtDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["CREATE_DATE"].ToString()).ToString("yyyy-MM-dd");
                    txtDiscount.Text = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                    txtRemark.Text = ds.Tables[0].Rows[0]["REMARK"].ToString();
                    // Setting the selected value here lets InitsbxSupplier and the grid queries
                    // filter by the order's stored supplier.
                    this.sbxSupplier.SelectedItem.Value = ds.Tables[0].Rows[0]["SUPPLIER_ID"].ToString();
                    // GYS keeps the stored supplier id so sbxSupplier_DirectChange can tell
                    // whether the user picked a different supplier.
                    GYS.Text = ds.Tables[0].Rows[0]["SUPPLIER_ID"].ToString();
                   
                    cbxCurrency.SelectedItem.Value = ds.Tables[0].Rows[0]["CURRENCY"].ToString();
                    txtContractPrice.Text = ds.Tables[0].Rows[0]["CONTRACT_PRICE"].ToString();
                    decimal SBAkey = 0;
                    // Appends each row's INVOICE_ID to the current text, with commas between but
                    // not after the last; rows A1, B2, C3 give "A1,B2,C3".
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        if (i == ds.Tables[0].Rows.Count - 1)
                        {
                            txtInvoiceCode.Text = txtInvoiceCode.Text + ds.Tables[0].Rows[i]["INVOICE_ID"].ToString();
                        }
                        else
                        {
                            txtInvoiceCode.Text = txtInvoiceCode.Text + ds.Tables[0].Rows[i]["INVOICE_ID"].ToString() + ",";
                        }

                    }
                    // Status "0" or "3" keeps save and submit available, and any other status
                    // locks both.
                    if (ds.Tables[0].Rows[0]["STATUS"].ToString() == "0" || ds.Tables[0].Rows[0]["STATUS"].ToString() == "3")
                    { 
                        this.btnAddSave.Disabled = false;
                        this.btnSubmit.Disabled = false;
                    }
                    else
                    { 
                        this.btnAddSave.Disabled = true;
                        this.btnSubmit.Disabled = true;
                    }
                }
                else
                {
                    // An order id with no stored rows is treated as editable.
                    this.btnAddSave.Disabled = false;
                    this.btnSubmit.Disabled = false;
                }
            }
            else
            {
                // For a new order submit stays off until a save succeeds, and SaveAllDataNew
                // enables it then.
                this.btnAddSave.Disabled = false;
                this.btnSubmit.Disabled = true;
                Session["orderAdd"] = "ADD";
                //新增页面的时候加载的表头数据
                this.txtOrderId.Text = "ELNETO" + bll.GetElnetoOrderNo().Tables[0].Rows[0][0].ToString();
                // Index -1 leaves no supplier chosen, so a save is refused until the user picks
                // one.
                this.sbxSupplier.SelectedItem.Index = -1;
                TxtDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                
                // An empty id loads the default arrival address, contact, phone and currency, and
                // the order-specific fields are reset.
                ds = bll.GetCompanyInfo("");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtArrivalAddress.Text = ds.Tables[0].Rows[0]["ARRIVAL_ADDRESS"].ToString();
                    txtArrivalContractor.Text = ds.Tables[0].Rows[0]["ARRIVAL_CONTACTOR"].ToString();
                    txtArrivalTelphone.Text = ds.Tables[0].Rows[0]["ARRIVAL_TELPHONE"].ToString();
                    txtContractCode.Text = "";
                    txtContractPrice.Text = "0";
                    txtDiscount.Text = "0";
                    txtInvoiceCode.Text = "";
                    txtRemark.Text = "";
                    cbxCurrency.SelectedItem.Value = ds.Tables[0].Rows[0]["CURRENCY"].ToString();
                }

            }
            // InitTopButton reads the Disabled flags set above, and the supplier store is bound
            // only after txtOrderId has its final value.
            InitTopButton();
            InitsbxSupplier();
            initSbxSupplierSelect();
        }
        /// <summary>
        /// 初始化供应商数据
        /// </summary>
        public void InitsbxSupplier()
        {
            DataSet ds = new DataSet();
            // With orderType "0", "0" is passed as the second filter; any other orderType passes
            // an empty string.
            if (Request.QueryString["orderType"].ToString() == "0")
            {
                ds = bll.GetSupplier(this.txtOrderId.Text.Trim().ToUpper(),"0");
            }
            else
            {
                ds = bll.GetSupplier(this.txtOrderId.Text.Trim().ToUpper(), "");
            }
            sbxSupplier.GetStore().DataSource = ds;
            sbxSupplier.GetStore().DataBind();
        }
        public void initSbxSupplierSelect()
        {
            DataSet ds = new DataSet();
            ds = bll.GetSupplierData(this.sbxSupplier.SelectedItem.Value);

            if (ds.Tables[0].Rows.Count > 0)
            {
            }
        }
        /// <summary>
        /// When the user picks a supplier, its contact and phone are copied into the arrival
        /// fields, unless hide is present.
        /// </summary>
        protected void sbxSupplier_DirectChange(object sender, Ext.Net.DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            ds = bll.GetSupplierData(this.sbxSupplier.SelectedItem.Value);

            if (ds.Tables[0].Rows.Count > 0)
            {
                if (Request.QueryString["hide"] == null)
                {
                    if (!string.IsNullOrEmpty(txtOrderId.Text))
                    {
                        // Re-selecting the supplier held in GYS keeps the arrival contact and
                        // phone that were loaded with the order.
                        if (sbxSupplier.SelectedItem.Value == GYS.Text) return;
                    }
                    // These checks compare with C# null; a database null is DBNull, passes the
                    // check, and its ToString gives an empty string.
                    if (ds.Tables[0].Rows[0]["SUPPLIER_CONTACTOR"] != null) txtArrivalContractor.Text = ds.Tables[0].Rows[0]["SUPPLIER_CONTACTOR"].ToString();
                    if (ds.Tables[0].Rows[0]["TELPHONE"] != null) txtArrivalTelphone.Text = ds.Tables[0].Rows[0]["TELPHONE"].ToString();
                }
            }

        }
        /// <summary>
        /// 界面加载
        /// </summary>
        public void InitSupplierOrderRefresh()
        {
            // With orderType "0" it uses GetSupplierOrderData, otherwise the standard variant,
            // filtered by order id, supplier and isSubmit. It runs on first load, after a
            // successful save and after a delete.
            DataSet ds = new DataSet();
            if (Request.QueryString["orderType"].ToString() == "0")
            {
                ds = bll.GetSupplierOrderData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            else
            {
                ds = bll.GetSupplierOrderStandardData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            gpOrder.GetStore().DataSource = ds;
            gpOrder.GetStore().DataBind();

        }
        /// <summary>
        /// Store read handler used when the client reloads the grid, as the save path does; its
        /// query matches InitSupplierOrderRefresh, so the two should change together.
        /// </summary>
        protected void InitSupplierOrder(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            DataSet ds = new DataSet();
            if (Request.QueryString["orderType"].ToString() == "0")
            {
                ds = bll.GetSupplierOrderData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            else
            {
                ds = bll.GetSupplierOrderStandardData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            gpOrder.GetStore().DataSource = ds;
            gpOrder.GetStore().DataBind();
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="Values"></param>
        [Ext.Net.DirectMethod]
        public void SaveGridOrderAdd(string Values)
        {
            // Values is the grid's rows as a JSON array of string maps sent from the client.
            SaveAllDataNew(Values);
        }

        public void SaveAllDataNew(string Values)
        {
            // Every row must carry the keys read below (FLAG, CURRENCY, MATERIAL_ID and the rest),
            // or the dictionary indexer throws.
            Dictionary<string, string>[] rows = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);

            if (rows.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
                return;
            }
            if (sbxSupplier.SelectedItem.Text == "" || sbxSupplier.SelectedItem.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请选择供应商！</font>");
                return;
            }
            bool bol = false;
            List<PMS_ORDER_DETAIL> pmsOrderDetail = new List<PMS_ORDER_DETAIL> { };
            List<PMS_ORDER_DEMAND_RELATION> pmsOrderDemandRelation = new List<PMS_ORDER_DEMAND_RELATION> { };
            PMS_ORDER pmsOrder;
            foreach (Dictionary<string, string> f in rows)
            {
                // Only rows whose FLAG reads "true", in any letter case, are saved.
                if (f["FLAG"].ToUpper() == "TRUE")
                {
                    // Each line gets a new GUID P_ID and an item id of "P" plus a number from
                    // GetPOrderNo, fetched once per row. Line DISCOUNT is always 1.0, and the
                    // price, date and sequence parses throw on bad text, outside the try below.
                    PMS_ORDER_DETAIL pmsorderdetail = new PMS_ORDER_DETAIL() { ORDER_ID = this.txtOrderId.Text.Trim().ToUpper(), CREATE_DATE = DateTime.Now, CREATE_USER = new LoginUserInfo().UserID, CURRENCY = f["CURRENCY"], DISCOUNT = 1.0, ITEM_ID = "P" + bll.GetPOrderNo().Tables[0].Rows[0][0].ToString(), MATERIAL_ID = f["MATERIAL_ID"], MATERIAL_NAME = f["MATERIAL_NAME"], MATERIAL_PRICE = decimal.Parse(f["MATERIAL_PRICE"]), P_ID = CommonHelper.GetGuid, PLAN_ARRIVAL_DATE = DateTime.Parse(f["PLAN_ARRIVAL_DATE"]), REMARK = f["REMARK"], SEQ_NO = decimal.Parse(f["SEQ_NO"]), SPEC_DSCR = f["SPEC_DSCR"], TEXTURE_DSCR = f["TEXTURE_DSCR"], SUPPLIER_ID = this.sbxSupplier.SelectedItem.Value };

                    // One checked row with an empty quantity aborts the whole save, and any lines
                    // already built are discarded.
                    if ((f["MATERIAL_NUM"] == null) || (f["MATERIAL_NUM"] == ""))
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请输入数字！</font>");
                        return;
                    }
                    else
                    {
                        pmsorderdetail.MATERIAL_NUM = decimal.Parse(f["MATERIAL_NUM"]);
                        pmsOrderDetail.Add(pmsorderdetail);
                        // The relation ties the new line's P_ID and item id to the grid row's
                        // DEMAND_ID, which the conflict check below uses.
                        PMS_ORDER_DEMAND_RELATION pmsOrderDemandrelation = new PMS_ORDER_DEMAND_RELATION() { P_ID = pmsorderdetail.P_ID, PCM_ID = pmsorderdetail.ITEM_ID, DEMAND_ID = f["DEMAND_ID"] };
                        pmsOrderDemandRelation.Add(pmsOrderDemandrelation);
                    }
                }
            }
            // Rows were sent, but none were checked.
            if (pmsOrderDemandRelation.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
                return;
            }
            pmsOrder = new PMS_ORDER();
            pmsOrder.ARRIVAL_ADDRESS = txtArrivalAddress.Text;
            pmsOrder.ARRIVAL_CONTACTOR = txtArrivalContractor.Text;
            pmsOrder.ARRIVAL_TELPHONE = txtArrivalTelphone.Text.Trim();
            pmsOrder.CONTRACT_CODE = txtContractCode.Text;
            // An empty contract price or discount is stored as 0, while any other unparsable text
            // throws.
            pmsOrder.CONTRACT_PRICE = decimal.Parse(txtContractPrice.Text == "" ? "0" : txtContractPrice.Text);
            pmsOrder.CREATE_DATE = DateTime.Now;
            pmsOrder.CREATE_USER = new LoginUserInfo().UserID;
            pmsOrder.CURRENCY = cbxCurrency.Text;
            pmsOrder.DISCOUNT = decimal.Parse(txtDiscount.Text == "" ? "0" : txtDiscount.Text);
            pmsOrder.INVOICE_CODE = txtInvoiceCode.Text.Trim().ToUpper();
            pmsOrder.ORDER_ID = this.txtOrderId.Text.Trim().ToUpper();
            // The header is always stored with type 0, sequence 1 and status 0, whatever orderType
            // says.
            pmsOrder.ORDER_TYPE = 0;
            pmsOrder.REMARK = txtRemark.Text;
            pmsOrder.SEQ_NO = 1;
            pmsOrder.STATUS = 0;
            pmsOrder.SUPPLIER_ID = this.sbxSupplier.SelectedItem.Value;
            pmsOrder.SUPPLIER_NAME = this.sbxSupplier.SelectedItem.Text;
            if (this.txtOrderId.Text.Trim() == "")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>订单编号不能为空！</font>");
                return;
            }
            try
            {
                DataSet ds = new DataSet();
                // Re-reads the current lines so each selected DEMAND_ID can be matched against
                // what is stored now.
                ds = bll.GetSupplierOrderData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
                 
                foreach (PMS_ORDER_DEMAND_RELATION ii in pmsOrderDemandRelation)
                {
                    bool bIsExist = false;
                    // If the re-read returns no rows the check is skipped; otherwise a selected
                    // demand D7 missing from the rows stops the save, shows a conflict message and
                    // reloads the grid.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                        { 
                            if (ii.DEMAND_ID == ds.Tables[0].Rows[i]["DEMAND_ID"].ToString())
                            {
                                bIsExist = true;
                                break;
                            }
                        }
                        if (bIsExist == false)
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>数据有冲突，系统已更新！</font>");
                            gpOrder.GetStore().Reload();
                            return;
                        }
                    }
                }
                if (Session["orderAdd"] == null)
                {
                    bol = bll.SaveSupplierAllOrderData(this.txtOrderId.Text.Trim().ToUpper(), pmsOrder, pmsOrderDetail, pmsOrderDemandRelation);
                }
                else
                {
                    bol = bll.SaveSupplierAllOrderData(this.txtOrderId.Text.Trim().ToUpper(), pmsOrder, pmsOrderDetail, pmsOrderDemandRelation);
                }

                // After a successful save the grid is rebound and both buttons enabled, and
                // InitTopButton then turns submit off again when isSubmit is SUBMIT.
                if (bol)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                    InitSupplierOrderRefresh();
                    this.btnAddSave.Disabled = false;
                    this.btnSubmit.Disabled = false;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
                InitTopButton();
            }
            catch (Exception ex)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                gpOrder.GetStore().Reload();
            }
        }

        /// <summary>
        /// 流程提交
        /// </summary>
        [Ext.Net.DirectMethod]
        public void Submit(string AllUsers)
        {
            try
            {
                DataSet ds = new DataSet();
                ds = bll.GetSupplierOrderData(this.txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
                if (ds.Tables[0].Rows.Count > 0)
                { }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存！</font>");
                    return;
                }

                bool bol = false;

                // UserNum must convert to Int32, or the exception goes to the catch below.
                PeltaroWf.Engine.Core.Result.WfExecutedResult r = _bllProcureProcess.StartProcureProcess(this.txtOrderId.Text.ToUpper(), Convert.ToInt32(new LoginUserInfo().UserNum), AllUsers);
                if (r.Status == PeltaroWf.Engine.Core.Result.WfExecutedStatus.Success)
                {
                    bol = bll.submitPmsOrder(this.txtOrderId.Text.ToUpper());
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>启动审批流程失败！</font>");
                    return;
                }

                // If the workflow has started but submitPmsOrder returns false, only the failure
                // message is shown.
                if (bol)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>提交成功，已启动审批流程！</font>");
                    // A submitted order can no longer be saved or submitted from this page.
                    this.btnAddSave.Disabled = true;
                    this.btnSubmit.Disabled = true;
                }
                else
                {

                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
                }
                InitTopButton();
            }
            catch (Exception ex)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
            }
        }
        /// <summary>
        /// Remote validation for the order code field. With a non-empty orderId in the URL it
        /// always fails with the fixed message; otherwise CheckOrderId decides, and false reports
        /// that the code already exists.
        /// </summary>
        protected void CheckField(object sender, Ext.Net.RemoteValidationEventArgs e)
        {
            Ext.Net.TextField tf = (Ext.Net.TextField)sender;
            if (Request.QueryString["orderId"].ToString() != "")
            {
                e.Success = false;
                e.ErrorMessage = "编码不能为空！";
            }
            else
            {
                if (bll.CheckOrderId(tf.Text.ToUpper()))
                {
                    e.Success = true;
                }
                else
                {
                    e.Success = false;
                    e.ErrorMessage = "编码已经存在！";
                }
            }

            // Every validation response is delayed by one second.
            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// An empty file name does nothing. Otherwise the files go to the path typed in
        /// txtFilePath, and a rejected path shows an alert and leaves the upload window open.
        /// </summary>
        protected void MultiUpload1_FileUpload(object sender, Ext.Net.FileUploadEventArgs e)
        {
            if (e.FileName == "")
            {
            }
            else
            {
                string path = txtFilePath.Text;
                if (!uploadServer(path))
                {
                    Ext.Net.X.Msg.Alert("提示", "只能保存到上传目录之下！").Show();
                    return;
                }
                winFileUpload.Hidden = true;
                Ext.Net.X.Msg.Notify("文件上传成功", "文件名: " + e.FileName).Show();
            }
        }

        /// <summary>
        /// GetUploadSubPath returns null for a path outside the upload root, which makes this
        /// return false before anything is written.
        /// </summary>
        private bool uploadServer(string path)
        {
            System.Web.HttpFileCollection hfc = System.Web.HttpContext.Current.Request.Files;
            // 目录是上传根目录之下的子目录，出了上传根目录的不存
            string uploadPath = UserControls.FileHelper.GetUploadSubPath(path);
            if (uploadPath == null)
            {
                return false;
            }
            if (!Directory.Exists(uploadPath))
            {
                Directory.CreateDirectory(uploadPath);
            }
            // Saves every file in the request, not only the one named in the event, each under its
            // base name with the client directory removed.
            for (int i = 0; i < hfc.Count; i++)
            {
                HttpPostedFile hpf = hfc[i];
                string filename = System.IO.Path.GetFileName(hpf.FileName);
                if (filename != "")
                {
                    string name = System.IO.Path.GetExtension(filename);
                    string back = "";
                    back += hpf.ContentType.ToString() + "<br>";
                    back += hpf.FileName + "<br>";
                    back += filename + "<br>";
                    back += name + "<br>";
                    hpf.SaveAs(Path.Combine(uploadPath, filename));
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the demand line by id and rebinds the grid from the current query.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void Delete(string DEMAND_ID)
        {
            bll.Delete(DEMAND_ID);
            InitSupplierOrderRefresh();
        }
        /// <summary>
        /// An enabled submit button forces save on, and isSubmit equal to SUBMIT forces submit off.
        /// For example, a new order opened with SUBMIT keeps save on and submit off, and a missing
        /// key just compares as null.
        /// </summary>
        public void InitTopButton()
        {
            if (!this.btnSubmit.Disabled)
                this.btnAddSave.Disabled = false;
            if (Request.QueryString["isSubmit"] == "SUBMIT")
                this.btnSubmit.Disabled = true;
        }
    }
}
