/*
 * Runs a procurement order page with two Ext.Net grids: gpOrder, loaded through GetPmsOrder with
 * first argument "0", and gpOrderSubmit, loaded through GetSubmitPmsOrder with first argument "1"
 * and a date range from dfStart and dfEnd. On the first non-postback load the page fills both date
 * fields. When an ID query value is present, it also looks up a sub-page menu ID and stores it in
 * hidOrderAddPageID. Store read handlers and the Refresh helpers rebind each grid from the shared
 * bllPrcureOrderManage instance, and the delete handlers remove orders and then reload gpOrder.
 * The two static direct methods build a nested detail grid for one order and return it as a
 * component config string.
 */
using ALSAREL.Core;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.PMS;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManage : PageBase
    {
        /// <summary>
        /// Passed as the second argument to both order queries, so both grids use the same order
        /// type value.
        /// </summary>
        public const string OrderType = "0";
        public string flag = "NOSUBMIT";
        /// <summary>
        /// Shared by the instance handlers; the static direct methods cannot reach this field and
        /// create their own instance.
        /// </summary>
        private bllPrcureOrderManage bll = new bllPrcureOrderManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Skipped on Ext.Net ajax requests, so the menu lookup runs only on a full page
                // request.
                if (!X.IsAjaxRequest)
                {
                    if (Request["ID"] != null)
                    {
                        bllMenu m = new bllMenu();
                        // Expects the menu lookup for this ID and the info page path to return at
                        // least one row; the first column of its first row is kept in the hidden
                        // field.
                        hidOrderAddPageID.Text = m.GetSubPageMenuID(Request["ID"].ToString(), "~/PMS/PrcureOrderManageInfo.aspx").Rows[0][0].ToString();
                    }
                }
                //默认查询当前到当前前一天的单据
                dfStart.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                // The range starts one day before today and ends today, both as yyyy-MM-dd, so the
                // first read of gpOrderSubmit covers just those two days.
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd"); ;
            }
        }
        /// <summary>
        /// Store read handler for gpOrder; it does not use the paging or sorting in e and binds the
        /// full result. Any exception is caught with no handling, so the store is simply not
        /// rebound.
        /// </summary>
        protected void InitgpOrder(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.GetPmsOrder("0", OrderType);
                this.gpOrder.GetStore().DataSource = ds;
                this.gpOrder.GetStore().DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Reads the same data as InitgpOrder but is called directly rather than as a store read,
        /// binding the result and then asking the store to reload.
        /// </summary>
        protected void InitgpOrderRefresh()
        {
            try
            {
                DataSet ds = bll.GetPmsOrder("0", OrderType);
                this.gpOrder.GetStore().DataSource = ds;
                this.gpOrder.GetStore().DataBind();
                // Reload makes the client store request its data again through its read handler.
                this.gpOrder.GetStore().Reload();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Read handler for gpOrderSubmit, filtered by the two date fields.
        /// </summary>
        protected void InitgpOrderSubmit(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Parsing and then reformatting keeps only the date part, so a field value that
                // carries a time becomes plain yyyy-MM-dd; text that will not parse throws here,
                // and the catch leaves the grid unbound.
                string startTime = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
                string endTime = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");
                this.gpOrderSubmit.GetStore().DataSource = bll.GetSubmitPmsOrder("1", OrderType, startTime, endTime);
                this.gpOrderSubmit.GetStore().DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Direct-call counterpart of InitgpOrderSubmit, using the same date handling and ending
        /// with a store reload.
        /// </summary>
        protected void InitgpOrderSubmitRefresh()
        {
            try
            {
                string startTime = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
                string endTime = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");
                this.gpOrderSubmit.GetStore().DataSource = bll.GetSubmitPmsOrder("1", OrderType, startTime, endTime);
                this.gpOrderSubmit.GetStore().DataBind();
                this.gpOrderSubmit.GetStore().Reload();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Expects ExtraParams "Values" to be a JSON array of records, such as
        /// [{"ORDER_ID":"A1"},{"ORDER_ID":"B2"}], which deletes A1 and then B2.
        /// </summary>
        protected void DelOrderSelection(object sender, DirectEventArgs e)
        {
            string strSelectedValues = e.ExtraParams["Values"];
            var objects = JSON.Deserialize<Dictionary<string, string>[]>(strSelectedValues);
            foreach (var dic in objects)
            {
                foreach (var kv in dic)
                {
                    // Only the ORDER_ID key of each record is used; records without it are
                    // skipped, and a repeated ID is passed to DeleteOrder once per occurrence.
                    if (kv.Key == "ORDER_ID")
                    {
                        bll.DeleteOrder(kv.Value);
                    }
                }
            }
            // Reloading only after all deletes makes the client grid re-read through InitgpOrder
            // once, so removed rows disappear together.
            this.gpOrder.GetStore().Reload();
        }
        /// <summary>
        /// Client-callable delete of a single order by its ID, followed by the same reload of
        /// gpOrder.
        /// </summary>
        [DirectMethod]
        public void DeleteOrder(string orderId)
        {
            bll.DeleteOrder(orderId);
            this.gpOrder.GetStore().Reload();
        }
        [DirectMethod()]
        public void DeleteOrders()
        {
            // Uses the row selection that Ext.Net sends with the direct call; each selected row's
            // RecordID is passed to DeleteOrder as the order ID.
            Ext.Net.RowSelectionModel sm = this.gpOrder.SelectionModel.Primary as Ext.Net.RowSelectionModel;
            foreach (Ext.Net.SelectedRow row in sm.SelectedRows)
            {
                bll.DeleteOrder(row.RecordID);
            }
            this.gpOrder.GetStore().Reload();
        }

        /// <summary>
        /// 根据订单编号查询订单明细
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [DirectMethod]
        public static string GetOrderDetail(Dictionary<string, string> parameters)
        {
            // Builds a nested grid of the items of one order; a static direct method has no page
            // instance, so each call creates a fresh business object.
            bllPrcureOrderManage bll = new bllPrcureOrderManage();
            // Indexing throws if the client omits orderId.
            string oId = parameters["orderId"];
            List<object> oitem = new List<object>();
            DataTable dt = bll.GetOrderItemDetailInfo(oId).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // DISCOUNT and CURRENCY are copied into each row, but the model below declares no
                // fields for them, so the grid uses only the nine declared fields.
                oitem.Add(new
                {
                    ITEM_ID = dr["ITEM_ID"].ToString(),
                    MATERIAL_NAME = dr["MATERIAL_NAME"].ToString(),
                    MATERIAL_ID = dr["MATERIAL_ID"].ToString(),
                    SPEC_DSCR = dr["SPEC_DSCR"].ToString(),
                    TEXTURE_DSCR = dr["TEXTURE_DSCR"].ToString(),
                    MATERIAL_NUM = dr["MATERIAL_NUM"].ToString(),
                    MATERIAL_PRICE = dr["MATERIAL_PRICE"].ToString(),
                    DISCOUNT = dr["DISCOUNT"].ToString(),
                    PLAN_ARRIVAL_DATE = dr["PLAN_ARRIVAL_DATE"].ToString(),
                    CURRENCY = dr["CURRENCY"].ToString(),
                    REMARK = dr["REMARK"].ToString()
                });
            }
            // Fixed 200 pixel height, with ForceFit spreading the columns across the panel width
            // and column hiding turned off.
            GridPanel gp = new GridPanel();
            gp.ForceFit = true;
            gp.EnableColumnHide = false;
            gp.Height = 200;
            gp.Store.Add(new Store
            {
                Model = {
                    new Model {
                            IDProperty = "P_ID",
                            Fields =
                            {
                                new ModelField("ITEM_ID", ModelFieldType.String),
                                new ModelField("MATERIAL_NAME", ModelFieldType.String),
                                new ModelField("MATERIAL_ID", ModelFieldType.String),
                                new ModelField("SPEC_DSCR",ModelFieldType.String),
                                new ModelField("TEXTURE_DSCR",ModelFieldType.String),
                                new ModelField("MATERIAL_NUM",ModelFieldType.String),
                                new ModelField("MATERIAL_PRICE",ModelFieldType.String),
                                new ModelField("PLAN_ARRIVAL_DATE",ModelFieldType.String),
                                new ModelField("REMARK",ModelFieldType.String)
                            }
                        }
                    },
                DataSource = oitem
            });
            // The row number column comes first, then the data columns; ITEM_ID is followed by
            // MATERIAL_ID and then MATERIAL_NAME, which differs from the order of the model
            // fields.
            gp.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            gp.ColumnModel.Columns.Add(new Column { Text = "采购项编号", DataIndex = "ITEM_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "物料编码", DataIndex = "MATERIAL_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "物料名称", DataIndex = "MATERIAL_NAME", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "规格型号", DataIndex = "SPEC_DSCR", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "材质", DataIndex = "TEXTURE_DSCR", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "采购数量", DataIndex = "MATERIAL_NUM", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "单价", DataIndex = "MATERIAL_PRICE", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "计划到货日期", DataIndex = "PLAN_ARRIVAL_DATE", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "备注", DataIndex = "REMARK", Width = 150 });
            gp.View.Add(new GridView
            {
                LoadingText = "加载中..."
            });
            // Serialises the built grid into a config string that the client loader renders.
            return ComponentLoader.ToConfig(gp);
        }

        /// <summary>
        /// 根据订单编号查询订单明细
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        [DirectMethod]
        public static string GetOrderDetailSubmit(Dictionary<string, string> parameters)
        {
            // Builds the same item grid as GetOrderDetail under its own direct method name; the
            // query, fields and columns are identical, so a change to one must be repeated in the
            // other to keep the two grids alike.
            bllPrcureOrderManage bll = new bllPrcureOrderManage();
            string oId = parameters["orderId"];
            List<object> oitem = new List<object>();
            DataTable dt = bll.GetOrderItemDetailInfo(oId).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                oitem.Add(new
                {
                    ITEM_ID = dr["ITEM_ID"].ToString(),
                    MATERIAL_NAME = dr["MATERIAL_NAME"].ToString(),
                    MATERIAL_ID = dr["MATERIAL_ID"].ToString(),
                    SPEC_DSCR = dr["SPEC_DSCR"].ToString(),
                    TEXTURE_DSCR = dr["TEXTURE_DSCR"].ToString(),
                    MATERIAL_NUM = dr["MATERIAL_NUM"].ToString(),
                    MATERIAL_PRICE = dr["MATERIAL_PRICE"].ToString(),
                    DISCOUNT = dr["DISCOUNT"].ToString(),
                    PLAN_ARRIVAL_DATE = dr["PLAN_ARRIVAL_DATE"].ToString(),
                    CURRENCY = dr["CURRENCY"].ToString(),
                    REMARK = dr["REMARK"].ToString()
                });
            }
            GridPanel gp = new GridPanel();
            gp.ForceFit = true;
            gp.EnableColumnHide = false;
            gp.Height = 200;
            gp.Store.Add(new Store
            {
                Model = {
                    new Model {
                            IDProperty = "P_ID",
                            Fields =
                            {
                                new ModelField("ITEM_ID", ModelFieldType.String),
                                new ModelField("MATERIAL_NAME", ModelFieldType.String),
                                new ModelField("MATERIAL_ID", ModelFieldType.String),
                                new ModelField("SPEC_DSCR",ModelFieldType.String),
                                new ModelField("TEXTURE_DSCR",ModelFieldType.String),
                                new ModelField("MATERIAL_NUM",ModelFieldType.String),
                                new ModelField("MATERIAL_PRICE",ModelFieldType.String),
                                new ModelField("PLAN_ARRIVAL_DATE",ModelFieldType.String),
                                new ModelField("REMARK",ModelFieldType.String)
                            }
                        }
                    },
                DataSource = oitem
            });
            gp.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });
            gp.ColumnModel.Columns.Add(new Column { Text = "采购项编号", DataIndex = "ITEM_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "物料编码", DataIndex = "MATERIAL_ID", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "物料名称", DataIndex = "MATERIAL_NAME", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "规格型号", DataIndex = "SPEC_DSCR", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "材质", DataIndex = "TEXTURE_DSCR", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "采购数量", DataIndex = "MATERIAL_NUM", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "单价", DataIndex = "MATERIAL_PRICE", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "计划到货日期", DataIndex = "PLAN_ARRIVAL_DATE", Width = 150 });
            gp.ColumnModel.Columns.Add(new Column { Text = "备注", DataIndex = "REMARK", Width = 150 });
            gp.View.Add(new GridView
            {
                LoadingText = "加载中..."
            });
            return ComponentLoader.ToConfig(gp);
        }
    }
}
