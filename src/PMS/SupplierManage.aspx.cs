/*
 * Code-behind for an Ext.Net supplier maintenance page. Store read handlers load suppliers, their
 * materials and their product categories through bllSupplierManage, and direct methods called from
 * the browser open the edit window, save and delete. The session key SUPPLIERADD carries the mode
 * between requests: SupplierAdd sets it and RowSelect clears it. Both save methods insert when it
 * is set and update when it is null. The supplier code in txtSupplierId is the shared key that the
 * save methods, the material and category readers and the remote check all read. Save results
 * reach the user through ShowMsgHelper message boxes.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.PMS
{
    public partial class SupplierManage : PageBase
    {
        /// <summary>
        /// Business-layer object used for every read, save, check and delete on this page; a new
        /// one is created with each page instance.
        /// </summary>
        bllSupplierManage bll = new bllSupplierManage();

        #region 初始化READ
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (!X.IsAjaxRequest)
                {
                }
            }
        }
        #endregion

        #region 供应商信息区域
        //刷新用
        private void InitgpSupplierRefresh()
        {
            try
            {
                // Binds the full supplier list and then asks the store to reload. Any exception is
                // caught and ignored, so a failed query shows no message.
                DataSet ds = bll.GetSupplierInfo();
                this.gpSupplier.GetStore().DataSource = ds;
                this.gpSupplier.GetStore().DataBind();
                gpSupplier.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Read handler for the supplier grid's store. Each read fetches the whole supplier list
        /// again and binds it, and failures are ignored silently.
        /// </summary>
        protected void InitgpSupplier(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.GetSupplierInfo();
                this.gpSupplier.GetStore().DataSource = ds;
                this.gpSupplier.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }

        [DirectMethod]
        public void SupplierAdd()
        {
            // Switches the window to insert mode. The code field becomes editable, and the
            // SUPPLIERADD flag makes the next save insert rather than update.
            txtSupplierId.Disabled = false;
            Session["SUPPLIERADD"] = "ADD";
            txtSupplierId.Text = "";
            txtAddress.Text = "";
            txtCountry.Value = "";
            txtCurrency.Text = "";
            txtFax.Text = "";
            txtMail.Text = "";
            txtResponsiblePerson.Value = "";
            txtShortName.Text = "";
            txtSupplierContractor.Value = "";
            txtSupplierEn.Text = "";
            txtSupplierName.Text = "";
            txtTelphone.Text = "";
            WinSupplierAdd.Hidden = false;
            // txtSupplierId is now blank, so this reload asks for the categories of an empty
            // supplier code.
            InitSupplierPrdctInfoRefresh();
        }

        [DirectMethod]
        public void SupplierEdit()
        {
           
            // Leaves SUPPLIERADD and the form fields as RowSelect set them, so the save that
            // follows updates the selected supplier. The code field is locked because it
            // identifies the record.
            WinSupplierAdd.Hidden = false;
            txtSupplierId.Disabled = true;
        }

        protected void btngpSupplierAddSave_Click(object sender, DirectEventArgs e)
        {

        }

        /// <summary>
        /// 供应商保存directMethod
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void gpSupplierAddSave(string Values)
        {
            PMS_SUPPLIER supplier = new PMS_SUPPLIER();

            // The supplier code is trimmed and upper-cased here, and the material rows take the
            // same code; the empty check below uses the raw text.
            supplier.SUPPLIER_ID = txtSupplierId.Text.Trim().ToUpper();
            supplier.ADDRESS = txtAddress.Text;
            supplier.COUNTRY = txtCountry.Text;
            supplier.CREATE_DATE = DateTime.Now;
            supplier.CREATE_USER = "";
            supplier.FAX = txtFax.Text;
            supplier.MAIL = txtMail.Text;
            supplier.RESPONSIBLE_PERSON = txtResponsiblePerson.Text;
            supplier.SHORT_NAME = txtShortName.Text;
            supplier.SUPPLIER_CONTACTOR = txtSupplierContractor.Text;
            supplier.SUPPLIER_EN = txtSupplierEn.Text;
            supplier.SUPPLIER_NAME = txtSupplierName.Text;
            supplier.TELPHONE = txtTelphone.Text;

            if (txtSupplierId.Text == "")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>供应商编号不能为空！</font>");
            }
            else
            {
                // Values is a JSON array with one object per material row. Each object must carry
                // every key read below, because the dictionary indexer throws when a key is
                // missing.
                Dictionary<String, String>[] data = JSON.Deserialize<Dictionary<String, String>[]>(Values);
                List<PMS_SUPPLIER_MATERIAL> listSupplierMateral = new List<PMS_SUPPLIER_MATERIAL>();
                if (data.Count() > 0)
                {
                    foreach (var columns in data)
                    {
                        PMS_SUPPLIER_MATERIAL m_SupplierMaterial = new PMS_SUPPLIER_MATERIAL();
                        m_SupplierMaterial.SUPPLIER_ID = supplier.SUPPLIER_ID;
                        // Rows without a P_ID get a new GUID in format "N", which is 32 hex digits
                        // with no hyphens. Rows that already have an id keep it.
                        m_SupplierMaterial.P_ID = columns["P_ID"] == "" ? Guid.NewGuid().ToString("N") : columns["P_ID"];
                        m_SupplierMaterial.CREATE_USER = (new LoginUserInfo()).UserID;
                        m_SupplierMaterial.CURRENCY = columns["CURRENCY"];
                        m_SupplierMaterial.MATERIAL_ID = columns["MATERIAL_ID"];
                        m_SupplierMaterial.MATERIAL_NAME = columns["MATERIAL_NAME"];
                        // Decimal.Parse uses the server's current culture and throws on empty or
                        // non-numeric text. This loop runs outside the try block below.
                        m_SupplierMaterial.MIN_BUY = Decimal.Parse(columns["MIN_BUY"]);
                        m_SupplierMaterial.PRICE = Decimal.Parse(columns["PRICE"]);
                        m_SupplierMaterial.SPEC_DSCR = columns["SPEC_DSCR"];
                        m_SupplierMaterial.TEXTURE_DSCR = columns["TEXTURE_DSCR"];
                        listSupplierMateral.Add(m_SupplierMaterial);
                    }

                }

                try
                {
                    bool result = false;
                    // A null flag means RowSelect filled the form, so the supplier and its
                    // material list are updated; otherwise this is a new supplier.
                    if (Session["SUPPLIERADD"] == null)
                    {
                        result = bll.UpdateSupplierOneData(supplier, listSupplierMateral);
                    }
                    else
                    {
                        // The code must not exist yet. Any row returned for it stops the save with
                        // a message before anything is written.
                        DataSet ds = bll.getSupplierName(supplier.SUPPLIER_ID);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>编码已存在，请重新输入！</font>");
                            return;
                        }
                        else
                        {
                            result = bll.InsertSupplierOneData(supplier, listSupplierMateral);
                        }

                    }
                    if (result)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                        // Reloading lets the supplier grid show the saved row.
                        gpSupplier.GetStore().Reload();

                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>保存失败！</font>");
                    }
                }
                catch (Exception)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }

        }
        //供应商设置新增
        [DirectMethod]
        public void gpSupplierAddSaveNew(string Values)
        {
            // Unlike gpSupplierAddSave, this version records the current user as creator on the
            // supplier. It saves the chosen product categories instead of material rows.
            if (txtSupplierId.Text == "")
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>供应商编号不能为空！</font>");
            }
            else
            {
                PMS_SUPPLIER supplier = new PMS_SUPPLIER();
                supplier.SUPPLIER_ID = txtSupplierId.Text.Trim().ToUpper();
                supplier.ADDRESS = txtAddress.Text;
                supplier.COUNTRY = txtCountry.Text;
                supplier.CREATE_DATE = DateTime.Now;
                supplier.CREATE_USER = new LoginUserInfo().UserID;
                supplier.FAX = txtFax.Text;
                supplier.MAIL = txtMail.Text;
                supplier.RESPONSIBLE_PERSON = txtResponsiblePerson.Text;
                supplier.SHORT_NAME = txtShortName.Text;
                supplier.SUPPLIER_CONTACTOR = txtSupplierContractor.Text;
                supplier.SUPPLIER_EN = txtSupplierEn.Text;
                supplier.SUPPLIER_NAME = txtSupplierName.Text;
                supplier.TELPHONE = txtTelphone.Text;
                string strSortId = "";
                // Values holds the category grid rows. Only rows whose SORT_SELECT reads "true",
                // in any letter case, are kept.
                Dictionary<string, string>[] data = JSON.Deserialize<Dictionary<string, string>[]>(Values);
                if (data.Count() > 0)
                {
                    foreach (Dictionary<string, string> d in data)
                    {
                        if (d["SORT_SELECT"].ToUpper() == "TRUE")
                        {
                            // Selected ids are wrapped in brackets and joined. For example, rows
                            // A01 (selected), B02 (not) and C03 (selected) give "[A01][C03]", and
                            // with none selected PRDCT_SORT is the empty string.
                            strSortId = strSortId + "[" + d["SORT_ID"] + "]";
                        }
                    }
                }
                supplier.PRDCT_SORT = strSortId;
                try
                {
                    bool result = false;
                    if (Session["SUPPLIERADD"] == null)
                    {
                        result = bll.UpdateSupplierOneDataNew(supplier);
                    }
                    else
                    {
                        DataSet ds = bll.getSupplierName(supplier.SUPPLIER_ID);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>编码已存在，请重新输入！</font>");
                            return;
                        }

                        // Reached only when the lookup above found no row, since an existing code
                        // returns early.
                        result = bll.InsertSupplierOneDataNew(supplier);

                    }
                    if (result)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                        gpSupplier.GetStore().Reload();
                        // Both grids reload, so the supplier list and the category selection show
                        // what was saved.
                        gpnlSupplierPrdctSort.GetStore().Reload();


                    }
                    else
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>保存失败！</font>");
                    }
                }
                catch (Exception)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
        }

        /// <summary>
        /// 行选中带出选中具体的表格信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
            // Selecting a grid row puts the form into edit mode. The code field is locked, and
            // clearing SUPPLIERADD makes the next save an update.
            txtSupplierId.Disabled = true;
            Session["SUPPLIERADD"] = null;
            String gpParam = e.ExtraParams["Values"];
            // Values carries the selected rows as a JSON array, and only the first row is copied
            // into the form. An empty array leaves the fields unchanged.
            Dictionary<String, String>[] data = JSON.Deserialize<Dictionary<String, String>[]>(gpParam);
            if (data.Length > 0)
            {
                // SUPPLIER_ID is read directly, while the fields below fall back to an empty
                // string when their value is null.
                txtSupplierId.Text = data[0]["SUPPLIER_ID"].ToString();
                txtAddress.Text = data[0]["ADDRESS"] == null ? "" : data[0]["ADDRESS"].ToString();
                txtCountry.Value = data[0]["COUNTRY"] == null ? "" : data[0]["COUNTRY"].ToString();
                txtFax.Text = data[0]["FAX"] == null ? "" : data[0]["FAX"].ToString();
                txtMail.Text = data[0]["MAIL"] == null ? "" : data[0]["MAIL"].ToString();
                txtResponsiblePerson.Value = data[0]["RESPONSIBLE_PERSON"] == null ? "" : data[0]["RESPONSIBLE_PERSON"].ToString();
                txtShortName.Text = data[0]["SHORT_NAME"] == null ? "" : data[0]["SHORT_NAME"].ToString();
                txtSupplierContractor.Value = data[0]["SUPPLIER_CONTACTOR"] == null ? "" : data[0]["SUPPLIER_CONTACTOR"].ToString(); ;
                txtSupplierEn.Text = data[0]["SUPPLIER_EN"] == null ? "" : data[0]["SUPPLIER_EN"].ToString();
                txtSupplierName.Text = data[0]["SUPPLIER_NAME"] == null ? "" : data[0]["SUPPLIER_NAME"].ToString();
                txtTelphone.Text = data[0]["TELPHONE"] == null ? "" : data[0]["TELPHONE"].ToString();

                // Runs after txtSupplierId is set, so the category store reloads for the selected
                // supplier.
                InitSupplierPrdctInfoRefresh();
            }

        }


        /// <summary>
        /// 删除选中供应商信息
        /// </summary>
        [DirectMethod]
        public void DelSupplier()
        {
            // Each selected row of the primary selection model is deleted by its RecordID. The
            // store reloads afterwards so the deleted rows leave the grid.
            gpSupplier.GetStore().Reload();
            RowSelectionModel sm;
            sm = this.gpSupplier.SelectionModel.Primary as RowSelectionModel;
            foreach (SelectedRow row in sm.SelectedRows)
            {
                bll.DeleteSupplier(row.RecordID);
            }
            gpSupplier.GetStore().Reload();
        }


        /// <summary>
        /// 导出
        /// </summary>
        protected void ToExcel(object sender, EventArgs e)
        {
            String jsonStr = this.hidJson.Value.ToString();
        }

        #endregion

        #region 供应商物料信息

        //供应商物料清单Init
        protected void InitSupplierPrdctInfo(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Material rows are read for the trimmed code in txtSupplierId. Errors are
                // ignored, leaving the store without new data.
                DataSet ds = bll.GetSupplierPrdctInfo(txtSupplierId.Text.Trim());
                this.sreSupplierPrdct.DataSource = ds;
                this.sreSupplierPrdct.DataBind();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 供应商品类设置pannel

        protected void InitSupplierPrdctSort(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Categories are read for the trimmed supplier code in the form. This must
                // therefore run after the code field holds the supplier being shown.
                DataSet ds = bll.InitSupplierPrdctSort(txtSupplierId.Text.Trim());
                this.strSupplierPrdctSort.DataSource = ds;
                this.strSupplierPrdctSort.DataBind();
            }
            catch (Exception)
            {
            }
        }
        #endregion 供应商品类设置

        #region 方法区域
        //刷新物料明细用
        public void InitSupplierPrdctInfoRefresh()
        {
            try
            {
                // Reloads the product category store, not the material store. Exceptions are
                // ignored.
                strSupplierPrdctSort.Reload();
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 供应商编号远程校验
        ///// <summary>
        ///// 远程校验，供应商编号是否存在
        ///// </summary>
        protected void CheckField(object sender, RemoteValidationEventArgs e)
        {
            TextField txt = (TextField)sender;
            // Emptiness is tested on txtSupplierId. The lookup uses the sender's own text
            // upper-cased, which matches how the save methods store codes.
            if (txtSupplierId.Text.Trim() == "")
            {
                e.Success = false;
                e.ErrorMessage = "编码不能为空!";
            }
            else if (bll.CheckSupplierId(txt.Text.ToUpper()))
            {
                // A true result from CheckSupplierId counts as the code being free, and false
                // reports it as already taken.
                e.Success = true;
            }
            else
            {
                e.Success = false;
                e.ErrorMessage = "该编码已经存在!";
            }
            // Every validation, passing or failing, holds the request for one second before
            // returning its result.
            System.Threading.Thread.Sleep(1000);
        }

        #endregion

    }
}
