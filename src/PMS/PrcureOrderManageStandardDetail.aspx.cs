/*
 * Backs a procurement order detail page built on Ext.Net. On the first request it fills the header
 * fields, either from an existing order named by the orderId query value or with a freshly
 * generated number and company defaults, and then binds the supplier list. Changing the supplier
 * reloads the order grid, whose read handler picks its query by orderType. SaveGridOrderAdd turns
 * grid rows posted as JSON into line records, demand links and an order header, checks each demand
 * against the supplier's current list and saves them in one call. Submit requires saved lines,
 * starts the approval workflow and only then marks the order submitted. The orderId, orderType and
 * isSubmit query values are read with ToString() throughout, so a missing one throws.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManageStandardDetail : PageBase
    {
        /// <summary>
        /// Business-layer object behind every order read and write on this page; a new one is
        /// created with each page instance.
        /// </summary>
        bllPrcureOrderManage bll = new bllPrcureOrderManage();
        /// <summary>
        /// Used only by Submit, to start the approval workflow for the order.
        /// </summary>
        bllProcureProcess _bllProcureProcess = new bllProcureProcess();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialise only on the first request. Running initData on a postback would reset the
            // fields and append the invoice ids to the text already in txtInvoiceCode.
            if (!this.Page.IsPostBack)
            {
                // The order number is never typed by the user; it comes from the query string or
                // from the generator in initData.
                txtOrderId.Disabled = true;
                initData();
                if (Request.QueryString["isSubmit"].ToString() == "SUBMIT")
                {
                }
            }
        }

        #region 初始化订单基本信息   声明
        public void initData()
        {
            DataSet ds = new DataSet();
            // A non-empty orderId opens an existing order, and clearing Session["orderAdd"] marks
            // the edit case. An empty one builds a new order and sets the flag to "ADD".
            if (Request.QueryString["orderId"].ToString() != "")
            {
                this.Session["orderAdd"] = null;
                txtOrderId.Text = Request.QueryString["orderId"].ToString();
                // Header fields come from the first row only. Every row contributes one invoice id
                // and amount to the loop below.
                ds = bll.GetCompanyInfo(txtOrderId.Text);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    txtArrivalAddress.Text = ds.Tables[0].Rows[0]["ARRIVAL_ADDRESS"].ToString();
                    txtArrivalContractor.Text = ds.Tables[0].Rows[0]["ARRIVAL_CONTACTOR"].ToString();
                    txtArrivalTelphone.Text = ds.Tables[0].Rows[0]["ARRIVAL_TELPHONE"].ToString();
                    txtContractCode.Text = ds.Tables[0].Rows[0]["CONTRACT_CODE"].ToString();
                    // CREATE_DATE is parsed from its text form and reformatted, so a value
                    // DateTime.Parse cannot read throws here.
                    TxtDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["CREATE_DATE"].ToString()).ToString("yyyy-MM-dd");
                    txtDiscount.Text = ds.Tables[0].Rows[0]["DISCOUNT"].ToString();
                    txtRemark.Text = ds.Tables[0].Rows[0]["REMARK"].ToString();
                    sbxSupplier.SelectedItem.Value = ds.Tables[0].Rows[0]["SUPPLIER_ID"].ToString();
                    cbxCurrency.SelectedItem.Value = ds.Tables[0].Rows[0]["CURRENCY"].ToString();
                    Decimal s = new Decimal();
                    // Joins the invoice ids with commas, with none after the last, and sums the
                    // amounts. Example: rows A1/100, B2/50.5 and C3/20 give "A1,B2,C3" and a
                    // contract price of 170.5.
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

                        // A database null becomes "" through ToString(), and Decimal.Parse throws
                        // on that.
                        s = s + Decimal.Parse(ds.Tables[0].Rows[i]["INVOICE_AMOUNT"].ToString());
                    }
                    txtContractPrice.Text = s.ToString();
                    // STATUS "0" is the value every save writes and keeps the order editable. Any
                    // other status locks the supplier and disables both save and submit.
                    if (ds.Tables[0].Rows[0]["STATUS"].ToString() == "0")
                    {
                        btnAddSave.Disabled = false;
                        btnSubmit.Disabled = false;
                    }
                    else
                    {
                        sbxSupplier.ReadOnly = true;
                        btnAddSave.Disabled = true;
                        btnSubmit.Disabled = true;
                    }
                }
                else
                {
                    // An order id with no matching rows leaves the fields blank but allows saving
                    // and submitting.
                    btnAddSave.Disabled = false;
                    btnSubmit.Disabled = false;
                }
            }
            else
            {
                btnAddSave.Disabled = false;
                // Submit stays disabled for a new order until a successful save in
                // SaveGridOrderAdd enables it.
                btnSubmit.Disabled = true;
                Session["orderAdd"] = "ADD";
                // The new number is the first cell of the first table from GetElnetoOrderNo, after
                // the fixed prefix.
                txtOrderId.Text = "ELNETO" + bll.GetElnetoOrderNo().Tables[0].Rows[0][0].ToString();
                sbxSupplier.SelectedItem.Index = -1;
                TxtDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                // Called with an empty order id. Only the arrival fields and the currency are
                // taken from its first row; the other fields are reset to empty or zero.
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
            // Must run after txtOrderId is set, because the supplier query is keyed on the order
            // number.
            InitsbxSupplier();
            initSbxSupplierSelect();
        }
        #endregion
        
        #region 带出供应商其他信息
        public void InitsbxSupplier()
        {
            DataSet ds = new DataSet();
            // An orderType of "0" passes "0"; any other value passes "1".
            if (Request.QueryString["orderType"].ToString() == "0")
            {
                ds = bll.GetSupplier(txtOrderId.Text.Trim().ToUpper(), "0");
            }
            else
            {
                ds = bll.GetSupplier(txtOrderId.Text.Trim().ToUpper(), "1");
            }
            // The supplier box's store is bound server-side to the returned DataSet.
            this.sbxSupplier.GetStore().DataSource = ds;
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
        #endregion

        #region 选择供应商查询相关信息
        protected void sbxSupplier_DirectChange(object sender, DirectEventArgs e)
        {
            DataSet ds = new DataSet();
            // Reached when the user picks another supplier; the grid reload below re-queries the
            // lines for that supplier.
            ds = bll.GetSupplierData(this.sbxSupplier.SelectedItem.Value);
            if (ds.Tables[0].Rows.Count > 0)
            {

            }
            InitSupplierOrderRefresh();
        }
        #endregion

        #region 绑定订单内容
        public void InitSupplierOrderRefresh()
        {
            // Reloading the grid's store makes the client request its data again, and the store's
            // read handler serves that request.
            this.gpOrder.GetStore().Reload();
        }
        protected void InitSupplierOrder(object sender, StoreReadDataEventArgs e)
        {
            DataSet ds = new DataSet();
            // Both queries take the upper-cased order id, the selected supplier and the isSubmit
            // query value. The choice between them follows orderType, as in InitsbxSupplier.
            if (Request.QueryString["orderType"].ToString() == "0")
            {
                ds = bll.GetSupplierOrderData(txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            else
            {
                ds = bll.GetSupplierOrderStandardData(txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
            }
            this.gpOrder.GetStore().DataSource = ds;
            gpOrder.GetStore().DataBind();
        }
        #endregion

        #region 保存订单内容
        [DirectMethod]
        public void SaveGridOrderAdd(string Values)
        {
            Dictionary<string, string>[] data;
            // The client posts the chosen grid rows as a JSON array of string dictionaries. Each
            // row must carry every key read below, otherwise the indexer throws before the try
            // block.
            data = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection only shows a prompt, and nothing is saved.
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>请至少选择一条需要保存的数据！</font>");
            }
            else
            {
                bool is_result = false;
                //保存订单详细清单
                List<PMS_ORDER_DETAIL> order_detail_list = new List<PMS_ORDER_DETAIL>();
                List<PMS_ORDER_DEMAND_RELATION> order_line_list = new List<PMS_ORDER_DEMAND_RELATION>();
                foreach (Dictionary<string, string> row in data)
                {
                    PMS_ORDER_DETAIL order_detailinfo = new PMS_ORDER_DETAIL();
                    order_detailinfo.ORDER_ID = txtOrderId.Text.Trim().ToUpper();
                    order_detailinfo.CREATE_DATE = DateTime.Now;
                    order_detailinfo.CREATE_USER = (new PageBase.LoginUserInfo()).UserID;
                    order_detailinfo.CURRENCY = row["CURRENCY"];
                    // Each line's discount is fixed at 1. The order-level discount comes from
                    // txtDiscount.
                    order_detailinfo.DISCOUNT = 1;
                    // GetPOrderNo is called once per row, so each line gets its own "P"-prefixed
                    // item id.
                    order_detailinfo.ITEM_ID = "P" + bll.GetPOrderNo().Tables[0].Rows[0][0].ToString();
                    order_detailinfo.MATERIAL_ID = row["MATERIAL_ID"];
                    order_detailinfo.MATERIAL_NAME = row["MATERIAL_NAME"];
                    // Price, arrival date and sequence are parsed outside the try block, so
                    // unreadable text throws out of the direct method instead of showing the
                    // save-failed message.
                    order_detailinfo.MATERIAL_PRICE = decimal.Parse(row["MATERIAL_PRICE"]);
                    // The new GUID is copied into the relation record, which links this line to
                    // its demand.
                    order_detailinfo.P_ID = CommonHelper.GetGuid;
                    order_detailinfo.PLAN_ARRIVAL_DATE = DateTime.Parse(row["PLAN_ARRIVAL_DATE"]);
                    order_detailinfo.REMARK = row["REMARK"];
                    order_detailinfo.SEQ_NO = decimal.Parse(row["SEQ_NO"]);
                    order_detailinfo.SPEC_DSCR = row["SPEC_DSCR"];
                    order_detailinfo.TEXTURE_DSCR = row["TEXTURE_DSCR"];
                    order_detailinfo.SUPPLIER_ID = this.sbxSupplier.SelectedItem.Value;
                    // One row without a quantity aborts the whole save, and the lines built so far
                    // are discarded.
                    if ((row["MATERIAL_NUM"] == null) || (row["MATERIAL_NUM"] == ""))
                    {
                        ShowMsgHelper.ShowMessageBoxAlert("提示", "请输入数量！");
                        return;
                    }
                    else
                    {
                        order_detailinfo.MATERIAL_NUM = decimal.Parse(row["MATERIAL_NUM"]);
                    }
                    order_detail_list.Add(order_detailinfo);
                    PMS_ORDER_DEMAND_RELATION order_line = new PMS_ORDER_DEMAND_RELATION();
                    order_line.P_ID = order_detailinfo.P_ID;
                    // The relation stores the generated item id as PCM_ID next to the demand the
                    // row came from.
                    order_line.PCM_ID = order_detailinfo.ITEM_ID;
                    order_line.DEMAND_ID = row["DEMAND_ID"];
                    order_line_list.Add(order_line);

                }
                //保存订单信息
                PMS_ORDER orderinfo = new PMS_ORDER();
                orderinfo.ARRIVAL_ADDRESS = txtArrivalAddress.Text;
                orderinfo.ARRIVAL_CONTACTOR = txtArrivalContractor.Text;
                orderinfo.ARRIVAL_TELPHONE = txtArrivalTelphone.Text.Trim();
                orderinfo.CONTRACT_CODE = txtContractCode.Text;
                // An empty price or discount is saved as 0; non-numeric text throws outside the
                // try block.
                orderinfo.CONTRACT_PRICE = decimal.Parse(txtContractPrice.Text == "" ? "0" : txtContractPrice.Text);
                orderinfo.CREATE_DATE = DateTime.Now;
                orderinfo.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                orderinfo.CURRENCY = cbxCurrency.Text;
                orderinfo.DISCOUNT = decimal.Parse(txtDiscount.Text=="" ?"0":txtDiscount.Text);
                orderinfo.INVOICE_CODE = txtInvoiceCode.Text.Trim().ToUpper();
                orderinfo.ORDER_ID = txtOrderId.Text.Trim().ToUpper();
                // Every save writes ORDER_TYPE 1, SEQ_NO 1 and STATUS 0, whatever the orderType
                // query value is.
                orderinfo.ORDER_TYPE = 1;
                orderinfo.REMARK = txtRemark.Text;
                orderinfo.SEQ_NO = 1;
                orderinfo.STATUS = 0;
                orderinfo.SUPPLIER_ID = this.sbxSupplier.SelectedItem.Value;
                orderinfo.SUPPLIER_NAME = this.sbxSupplier.SelectedItem.Text;

                // The header and lines are already built at this point; an empty order id only
                // stops the database write.
                if (txtOrderId.Text.Trim() == "")
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>订单编号不能为空！</font>");
                }
                else
                {
                    try
                    {
                        DataSet ds = new DataSet();
                        // Check against the supplier's current list: each posted DEMAND_ID must
                        // still appear in it. Example: posted D1 and D2 against a current list
                        // holding only D1 fails on D2, reloads the grid and saves nothing. When
                        // the list is empty the check is skipped.
                        ds = bll.GetSupplierOrderStandardData(txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
                        foreach (PMS_ORDER_DEMAND_RELATION line2 in order_line_list)
                        {
                            bool isSave = false;
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int m = 0; m <= ds.Tables[0].Rows.Count - 1; m++)
                                {
                                    if (line2.DEMAND_ID == ds.Tables[0].Rows[m]["DEMAND_ID"].ToString())
                                    {
                                        isSave = true;
                                        break;
                                    }
                                }
                                if (isSave == false)
                                {
                                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>数据有冲突，系统已更新！</font>");
                                    this.gpOrder.GetStore().Reload();
                                    return;
                                }
                            }
                        }
                        if (this.Session["orderAdd"] == null)
                        {

                            // Header, detail lines and demand links go to the business layer
                            // together in one call, which reports the outcome as a bool.
                            is_result = bll.SaveSupplierAllOrderData(txtOrderId.Text.Trim().ToUpper(), orderinfo, order_detail_list, order_line_list);
                        }
                        else
                        {
                            is_result = bll.SaveSupplierAllOrderData(txtOrderId.Text.Trim().ToUpper(), orderinfo, order_detail_list, order_line_list);
                        }
                        // After a successful save the grid shows the stored lines and submit
                        // becomes available, which is how a new order reaches the submittable
                        // state.
                        if (is_result)
                        {

                            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                            this.gpOrder.GetStore().Reload();
                            btnAddSave.Disabled = false;
                            btnSubmit.Disabled = false;
                        }
                        else
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                        }
                    }
                    catch (Exception ex)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                    }
                }

            }

        }
        #endregion

        #region 提交订单申请
        [DirectMethod]
        public void Submit()
        {
            try
            {
                DataSet ds = new DataSet();
                // Always uses the standard-data query, whatever the orderType value is. No rows
                // means nothing has been saved yet.
                ds = bll.GetSupplierOrderStandardData(txtOrderId.Text.Trim().ToUpper(), this.sbxSupplier.SelectedItem.Value, Request.QueryString["isSubmit"].ToString());
                if (ds.Tables[0].Rows.Count > 0)
                {

                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存！</font>");
                    return;
                }
                bool is_result = false;
                // The user number is converted to int, and a non-numeric value throws into the
                // catch below.
                WfExecutedResult result = _bllProcureProcess.StartProcureProcess(txtOrderId.Text.ToUpper(), Convert.ToInt32((new PageBase.LoginUserInfo()).UserNum), null);
                if (result.Status == WfExecutedStatus.Success)
                {
                    is_result = bll.submitPmsOrder(txtOrderId.Text.ToUpper());
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>启动审批流程失败！</font>");
                    return;
                }
                // If the workflow started but submitPmsOrder returned false, the user sees the
                // failure message while the workflow remains started.
                if (is_result)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>提交成功，已启动审批流程！</font>");
                    // Disables both buttons, the same locked state initData applies to orders
                    // whose status is not "0".
                    btnAddSave.Disabled = true;
                    btnSubmit.Disabled = true;
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
                }
            }
            catch (Exception ex)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>提交失败！</font>");
            }

        }
        #endregion

        #region 验证订单编码是否已经存在
        /// <summary>
        /// Remote validation of the order number field. With an orderId in the query string it
        /// always fails with the "cannot be empty" message. Otherwise it passes only when
        /// CheckOrderId returns true for the upper-cased text, and fails with "already exists" when
        /// it returns false.
        /// </summary>
        protected void CheckField(object sender, Ext.Net.RemoteValidationEventArgs e)
        {
            TextField field = (TextField)sender;
            if (Request.QueryString["orderId"].ToString() != "")
            {
                e.Success = false;
                e.ErrorMessage = "编码不能为空！";
            }
            else
            {
                if (bll.CheckOrderId(field.Text.ToUpper()))
                {
                    e.Success = true;
                }
                else
                {
                    e.Success = false;
                    e.ErrorMessage = "编码已经存在！";
                }
            }
            // Holds the request thread for one second before the validation result is returned.
            System.Threading.Thread.Sleep(1000);
        }
        #endregion
        #region 文件上传
        protected void MultiUpload1_FileUpload(object sender, FileUploadEventArgs e)
        {
            // An upload with an empty file name does nothing and leaves the upload window open.
            if (e.FileName == "")
            {
            }
            else
            {
                string path = txtFilePath.Text;
                // The target folder comes from txtFilePath. A folder outside the upload root stops
                // with an alert, nothing is stored and the window stays open.
                if (!uploadServer(path))
                {
                    X.Msg.Alert("提示", "只能保存到上传目录之下！").Show();
                    return;
                }
                this.winFileUpload.Hidden = true;
                X.Msg.Notify("文件上传成功", "文件名: " + e.FileName).Show();
            }
        }

        /// <summary>
        /// Saves every file in the current request under the resolved subfolder and creates the
        /// folder when it is missing. It returns false only when the path cannot be resolved under
        /// the upload root.
        /// </summary>
        private bool uploadServer(string path)
        {
            HttpFileCollection uploadFiles = HttpContext.Current.Request.Files;

            // 目录是上传根目录之下的子目录，出了上传根目录的不存
            string physicalStoragePath = UserControls.FileHelper.GetUploadSubPath(path);
            // GetUploadSubPath returns null for a path outside the upload root, and in that case
            // no directory is created.
            if (physicalStoragePath == null)
            {
                return false;
            }
            if (!System.IO.Directory.Exists(physicalStoragePath))
            {
                System.IO.Directory.CreateDirectory(physicalStoragePath);
            }
            for (int i = 0; i < uploadFiles.Count; i++)
            {
                HttpPostedFile userPostedFile = uploadFiles[i];
                // Path.GetFileName drops any client-side directory part. Entries posted without a
                // file have an empty name and are skipped.
                string fileName = Path.GetFileName(userPostedFile.FileName);
                if (fileName != "")
                {
                    userPostedFile.SaveAs(Path.Combine(physicalStoragePath, fileName));
                }
            }
            return true;
        }
        #endregion

    }
}
