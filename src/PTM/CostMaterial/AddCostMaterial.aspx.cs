/*
 * Lets a user attach cost materials to the task whose TASK_ID arrives in the query string, stored
 * in hidTask_ID on first load. GridPanel1 lists every in-stock material, and gpnl lists the
 * in-stock bill-of-material children of the materials on the task's original order. Rows picked on
 * the client are saved through bllHandleMaterial.addMaterial, either one at a time via LoadShow
 * and btnSave_Click, or as two JSON batches via AddPcureNeedMaterialSelect.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Bussiness.PTM;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;

namespace ALSAREL.Site.PTM.CostMaterial
{
    public partial class AddCostMaterial : Page
    {
        /// <summary>
        /// Business-layer helpers; the page is created anew for each request, so each request gets
        /// its own instances.
        /// </summary>
        bllDataHandle _bllDataHandle = new bllDataHandle();

        bllMaterial _bllMaterial = new bllMaterial();

        bllHandleMaterial _bllHandleMaterial = new bllHandleMaterial();

        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        /// <summary>
        /// 页面初始化
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The task id is taken from the query string only on the first load; later postbacks
            // and direct-method calls read it back from hidTask_ID.
            if (!IsPostBack)
            {
                hidTask_ID.Text = Request.QueryString["TASK_ID"].ToString();
            }
            // 转页面刷新为局部刷新
            if (!X.IsAjaxRequest)
            {
                // Full page loads fill GridPanel1 here; Ajax refreshes of that grid go through
                // InitStore instead.
                BindData();
            }
        }
        //加载物料
        private void BindData(string Task_ID)
        {
            // Follows task to order to order detail: only the first task row's ORDER_ID and the
            // first detail row's P_ID are used.
            DataTable dt = _bllDataHandle.getAfterSalesOne(Task_ID);
            DataTable dtPID = _bllMarketOrder.GetDetails(dt.Rows[0]["ORDER_ID"].ToString());
            if (dtPID.Rows.Count > 0)
            {
                DataTable dtOrderMa = _bllDataHandle.GetMMS_ORDER(dtPID.Rows[0]["P_ID"].ToString());
                if (dtOrderMa.Rows.Count == 0)
                {
                    X.Msg.Alert("提示", "未查询到原订单物料！").Show();
                    return;
                }

                List<BomMaterialBill> listmaterialBome = new List<BomMaterialBill>();
                for (int i = 0; i < dtOrderMa.Rows.Count; i++)
                {
                    // Builds the material bill for each order material under the same P_ID; lists
                    // are appended one after another, so a component shared by two order materials
                    // appears twice.
                    bllMaterialProduce _bllbom = new bllMaterialProduce(dtOrderMa.Rows[i]["MATERIAL_ID"].ToString(), true, dtPID.Rows[0]["P_ID"].ToString(), null);
                    var BillList = (from x in _bllbom.MaterialBillList
                                    where x.ACTIVE_FLAG == 1 && x.INSTOCK_FLAG == 1
                                    select x).ToList();
                    // Entries with no PARENT_MATERIAL_ID are dropped, leaving only child
                    // components that are active and in stock.
                    BillList.RemoveAll(x => string.IsNullOrEmpty(x.PARENT_MATERIAL_ID));
                    listmaterialBome.AddRange(BillList);
                }
                // The combined list replaces gpnl's rows; on either "not found" path the alert is
                // shown and the grid is left as it was.
                Store store = gpnl.GetStore();
                store.DataSource = listmaterialBome;
                store.DataBind();
            }
            else
            {
                X.Msg.Alert("提示", "未查询到原订单物料！").Show();
                return;
            }
        }

        /// <summary>
        /// Reload handler for gpnl; it depends on hidTask_ID already holding the task id.
        /// </summary>
        protected void Store_ReadData(object sender, StoreReadDataEventArgs e)
        {
            BindData(hidTask_ID.Text);
        }

        /// <summary>
        /// Fills GridPanel1 with every material whose INSTOCK_FLAG is 1, with no link to the task.
        /// </summary>
        private void BindData()
        {
            Store store = GridPanel1.GetStore();
            List<BOM_MATERIAL> material = _bllMaterial.GetMaterialList();
            store.DataSource = material.Where(x => x.INSTOCK_FLAG == 1);
            store.DataBind();
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        [DirectMethod]
        public void LoadShow(string values)
        {
            // Copies the picked row into the entry fields; with several records each one
            // overwrites the last, so the final record wins, and an empty array leaves the fields
            // unchanged.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(values);
            if (records.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> d in records)
            {
                txtMATERIAL_ID.Text = d["MATERIAL_ID"].ToString();
                txtMATERIAL_NAME.Text = d["MATERIAL_NAME"].ToString();
                // MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR and TEXTURE_DSCR are read by key, so each
                // record must carry all four; a null description becomes a null field.
                txtSPEC_DSCR.Text = d["SPEC_DSCR"] == null ? null : d["SPEC_DSCR"].ToString();
                txtTEXTURE_DSCR.Text = d["TEXTURE_DSCR"] == null ? null : d["TEXTURE_DSCR"].ToString();
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Quantity and price are required; both are checked as text before any parsing.
            if (txtMATERIAL_NUM.Text == "" || txtMATERIAL_PRICE.Text == "")
            {
                X.Msg.Alert("提示", "请输入物料数量或物料单价!").Show();
                return;
            }
            // The comparison is on text, so only the exact entry "0" is rejected here.
            if (txtMATERIAL_NUM.Text == "0" || txtMATERIAL_PRICE.Text == "0")
            {
                X.Msg.Alert("提示", "请输入物料数量或物料单价!").Show();
                return;
            }
            PTM_MATERIAL_BILL pTM_MATERIAL_BILL = new PTM_MATERIAL_BILL();
            pTM_MATERIAL_BILL.MATERIAL_ID = txtMATERIAL_ID.Text;
            pTM_MATERIAL_BILL.MATERIAL_NAME = txtMATERIAL_NAME.Text;
            // Quantity is parsed as an integer and price as a decimal, for example "3" and
            // "12.50".
            pTM_MATERIAL_BILL.MATERIAL_NUM = Convert.ToInt32(txtMATERIAL_NUM.Text);
            pTM_MATERIAL_BILL.MATERIAL_PRICE = Convert.ToDecimal(txtMATERIAL_PRICE.Text);
            // Each saved bill gets its own new GUID as P_ID and is tied to the task through
            // TASK_ID.
            pTM_MATERIAL_BILL.P_ID = CommonHelper.GetGuid;
            pTM_MATERIAL_BILL.TASK_ID = hidTask_ID.Text;
            pTM_MATERIAL_BILL.SPEC_DSCR = txtSPEC_DSCR.Text;
            pTM_MATERIAL_BILL.TEXTURE_DSCR = txtTEXTURE_DSCR.Text;
            pTM_MATERIAL_BILL.REMARK = txtREMARK.Text;
            // The creator is the current login user, stamped with the server's local time.
            pTM_MATERIAL_BILL.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            pTM_MATERIAL_BILL.CREATE_DATE = DateTime.Now;
            List<PTM_MATERIAL_BILL> _PTMMaterialBill = new List<PTM_MATERIAL_BILL>();
            _PTMMaterialBill.Add(pTM_MATERIAL_BILL);
            // A positive return from addMaterial counts as success; the entry fields are then
            // cleared for the next material, while hidTask_ID is kept.
            if (_bllHandleMaterial.addMaterial(_PTMMaterialBill) > 0)
            {
                X.Msg.Alert("提示", "保存成功!").Show();
                txtMATERIAL_ID.Text = "";
                txtMATERIAL_NAME.Text = "";
                txtSPEC_DSCR.Text = "";
                txtTEXTURE_DSCR.Text = "";
                txtMATERIAL_NUM.Value = null;
                txtMATERIAL_PRICE.Value = null;
                txtREMARK.Text = "";
            }
            else
            {
                X.Msg.Alert("提示", "保存失败!").Show();
            }
        }

        [DirectMethod]
        public void AddPcureNeedMaterialSelect(string Values, string Value)
        {
            // Values and Value are two JSON arrays of selected rows, saved together; the method
            // returns early only when both are empty.
            Dictionary<string, string>[] records = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            Dictionary<string, string>[] _records = JSON.Deserialize<Dictionary<string, string>[]>(Value);
            if (records.Count() == 0 && _records.Count() == 0)
            {
                return;
            }

            List<PTM_MATERIAL_BILL> _PTMMaterialBill = new List<PTM_MATERIAL_BILL>();
            foreach (Dictionary<string, string> d in records)
            {
                PTM_MATERIAL_BILL pTM_MATERIAL_BILL = new PTM_MATERIAL_BILL();
                pTM_MATERIAL_BILL.MATERIAL_ID = d["MATERIAL_ID"].ToString();
                pTM_MATERIAL_BILL.MATERIAL_NAME = d["MATERIAL_NAME"].ToString();
                // MATERIAL_NUMS, MATERIAL_PRICE and MATERIAL_REMARK are optional and keep the
                // model's defaults when absent, whereas MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR and
                // TEXTURE_DSCR must be present.
                if (d.ContainsKey("MATERIAL_NUMS"))
                    pTM_MATERIAL_BILL.MATERIAL_NUM = Convert.ToInt32(d["MATERIAL_NUMS"].ToString());
                if (d.ContainsKey("MATERIAL_PRICE"))
                    pTM_MATERIAL_BILL.MATERIAL_PRICE = Convert.ToDecimal(d["MATERIAL_PRICE"].ToString());
                pTM_MATERIAL_BILL.P_ID = CommonHelper.GetGuid;
                pTM_MATERIAL_BILL.TASK_ID = hidTask_ID.Text;
                pTM_MATERIAL_BILL.SPEC_DSCR = d["SPEC_DSCR"] == null ? null : d["SPEC_DSCR"].ToString();
                pTM_MATERIAL_BILL.TEXTURE_DSCR = d["TEXTURE_DSCR"] == null ? null : d["TEXTURE_DSCR"].ToString();

                if (d.ContainsKey("MATERIAL_REMARK"))
                    pTM_MATERIAL_BILL.REMARK = d["MATERIAL_REMARK"] == null ? null : d["MATERIAL_REMARK"].ToString();
                pTM_MATERIAL_BILL.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                pTM_MATERIAL_BILL.CREATE_DATE = DateTime.Now;
                _PTMMaterialBill.Add(pTM_MATERIAL_BILL);
            }

            // Second batch, mapped with the same rules as the first.
            foreach (Dictionary<string, string> _d in _records)
            {
                PTM_MATERIAL_BILL _pTM_MATERIAL_BILL = new PTM_MATERIAL_BILL();
                _pTM_MATERIAL_BILL.MATERIAL_ID = _d["MATERIAL_ID"].ToString();
                _pTM_MATERIAL_BILL.MATERIAL_NAME = _d["MATERIAL_NAME"].ToString();
                if (_d.ContainsKey("MATERIAL_NUMS"))
                    _pTM_MATERIAL_BILL.MATERIAL_NUM = Convert.ToInt32(_d["MATERIAL_NUMS"].ToString());
                if (_d.ContainsKey("MATERIAL_PRICE"))
                    _pTM_MATERIAL_BILL.MATERIAL_PRICE = Convert.ToDecimal(_d["MATERIAL_PRICE"].ToString());
                _pTM_MATERIAL_BILL.P_ID = CommonHelper.GetGuid;
                _pTM_MATERIAL_BILL.TASK_ID = hidTask_ID.Text;
                _pTM_MATERIAL_BILL.SPEC_DSCR = _d["SPEC_DSCR"] == null ? null : _d["SPEC_DSCR"].ToString();
                _pTM_MATERIAL_BILL.TEXTURE_DSCR = _d["TEXTURE_DSCR"] == null ? null : _d["TEXTURE_DSCR"].ToString();

                if (_d.ContainsKey("MATERIAL_REMARK"))
                    _pTM_MATERIAL_BILL.REMARK = _d["MATERIAL_REMARK"] == null ? null : _d["MATERIAL_REMARK"].ToString();
                _pTM_MATERIAL_BILL.CREATE_USER = new PageBase.LoginUserInfo().UserID;
                _pTM_MATERIAL_BILL.CREATE_DATE = DateTime.Now;
                _PTMMaterialBill.Add(_pTM_MATERIAL_BILL);
            }

            // Both batches go to addMaterial in one call, so their rows share a single success or
            // failure result.
            if (_bllHandleMaterial.addMaterial(_PTMMaterialBill) > 0)
            {
                X.Msg.Alert("提示", "保存成功！").Show();
                // On success the hosting window in the parent page is closed; on failure it stays
                // open with the selection intact.
                X.Js.AddScript("window.parent.window.App.topWindow.close();");
            }
            else
            {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
        }

    }
}
