/*
 * Procurement orders are shown in two grids on this page. gpOrder is filled by one fixed query,
 * and gpOrderSubmit is filtered by OrderType and by the date range in dfStart and dfEnd. On the
 * first full page request, Page_Load looks up a sub-page menu ID and sets the dates to yesterday
 * through today. The store read handlers and their Refresh variants bind and reload the grids, and
 * the delete methods call DeleteOrder for each ID before reloading gpOrder. The static detail
 * methods turn an order's items into a grid config string that the client can render.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.PMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System.Web;
using System.Collections.Generic;
namespace ALSAREL.Site.PMS
{
    public partial class PrcureOrderManageStandard : PageBase
    {
        #region 声明
        /// <summary>
        /// OrderType is passed as the second argument to GetSubmitPmsOrder, so gpOrderSubmit only
        /// lists orders of this type; the gpOrder query passes its own literal "1" and does not
        /// read this constant.
        /// </summary>
        public const string OrderType = "1";  //当前采购订单类型，1表示标准物料 
        public string flag = "NOSUBMIT";
        /// <summary>
        /// This instance is shared by all instance handlers during one request; the static detail
        /// methods cannot reach it, so they create their own.
        /// </summary>
        private bllPrcureOrderManage bll = new bllPrcureOrderManage();
        #endregion

        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first full GET and not on postbacks or Ext.Net ajax calls, so
            // later direct events never overwrite the user's chosen dates.
            if (!Page.IsPostBack)
            {
                if (!X.IsAjaxRequest)
                {
                    if (Request["ID"] != null)
                    {
                        bllMenu bll = new bllMenu();
                        // The result is the first column of the first row of the menu lookup; if
                        // the lookup returns no rows, indexing Rows[0] throws and the page fails
                        // to load.
                        hidOrderAddPageID.Text = bll.GetSubPageMenuID(Request["ID"].ToString(), "~/PMS/PrcureOrderManageStandardDetail.aspx").Rows[0][0].ToString();
                        // The default window spans from yesterday to today, written as yyyy-MM-dd,
                        // which is the same form the submit grid handlers produce when they parse
                        // the fields.
                        dfStart.Text = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
                        dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    }
                }
            }
        }
        #endregion

        #region gpOrder 初始加载
        /// <summary>
        /// The store read event fills gpOrder; if an exception occurs the store gets no new data
        /// and no message is shown, unlike the submit grid's handlers, which show an alert.
        /// </summary>
        protected void InitgpOrder(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataSet ds = bll.GetPmsOrder("0", "1");
                gpOrder.GetStore().DataSource = ds;
                gpOrder.GetStore().DataBind();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 刷新PMS采购订单列表
        /// <summary>
        /// This builds the same data as InitgpOrder but is meant to be called from server code;
        /// Reload after DataBind also tells the client-side store to reload.
        /// </summary>
        protected void InitgpOrderRefresh()
        {
            try
            {
                DataSet ds = bll.GetPmsOrder("0", "1");
                gpOrder.GetStore().DataSource = ds;
                gpOrder.GetStore().DataBind();
                gpOrder.GetStore().Reload();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 初始加载 gpOrderSubmit
        protected void InitgpOrderSubmit(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Parsing and then reformatting normalises whatever text the DateField holds into
                // yyyy-MM-dd; empty or unparsable text throws, and the catch shows the exception
                // message in an alert.
                string startDate = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
                string endDate = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");
                // The arguments are "1", OrderType, start and end, in that order, and the dates
                // are passed as the strings built above.
                gpOrderSubmit.GetStore().DataSource = bll.GetSubmitPmsOrder("1", OrderType, startDate, endDate);
                gpOrderSubmit.GetStore().DataBind();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("错误", ex.Message).Show();
            }
        }
        #endregion

        #region 刷新--初始加载 gpOrderSubmit
        /// <summary>
        /// This is the refresh twin of InitgpOrderSubmit with the same parsing and alert behaviour,
        /// plus a client-side store reload.
        /// </summary>
        protected void InitgpOrderSubmitRefresh()
        {
            try
            {
                string startDate = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
                string endDate = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");
                gpOrderSubmit.GetStore().DataSource = bll.GetSubmitPmsOrder("1", OrderType, startDate, endDate);
                gpOrderSubmit.GetStore().DataBind();
                gpOrderSubmit.GetStore().Reload();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("错误", ex.Message).Show();
            }
        }
        #endregion

        #region 删除采购订单(多选)
        /// <summary>
        /// The client sends "Values" as a JSON array of record objects, and only each record's
        /// ORDER_ID entry is used. For example, [{"ORDER_ID":"A1","X":"y"},{"ORDER_ID":"A2"}] calls
        /// DeleteOrder("A1") and then DeleteOrder("A2"). Records without that key are skipped, and
        /// a repeated ID is deleted again.
        /// </summary>
        protected void DelOrderSelection(object sender, DirectEventArgs e)
        {
            string values = e.ExtraParams["Values"];
            var strdata = JSON.Deserialize<Dictionary<string, string>[]>(values);
            foreach (var item in strdata)
            {
                foreach (var one in item)
                {
                    if (one.Key == "ORDER_ID")
                    {
                        bll.DeleteOrder(one.Value);
                    }


                }
            }
            // The grid reloads once after all deletions, so it shows the full result rather than
            // intermediate states.
            gpOrder.GetStore().Reload();
        }
        #endregion

        #region 删除采购订单(单选)
        /// <summary>
        /// This is a client-callable delete for a single order ID, followed by a reload of gpOrder.
        /// </summary>
        [DirectMethod]
        public void DeleteOrder(string orderId)
        {
            bll.DeleteOrder(orderId);
            gpOrder.GetStore().Reload();
        }
        #endregion

        #region 删除采购订单(多选)
        [DirectMethod]
        public void DeleteOrders()
        {
            // The cast gives null if the primary selection model is not a RowSelectionModel, and
            // the loop then throws; RecordID is each selected record's ID as the client submitted
            // it.
            RowSelectionModel sm = gpOrder.SelectionModel.Primary as RowSelectionModel;
            foreach (SelectedRow row in sm.SelectedRows)
            {
                bll.DeleteOrder(row.RecordID);
            }
            gpOrder.GetStore().Reload();
        }
        #endregion

        #region 获取采购单详情
        /// <summary>
        /// The method is static so the client can call it without page state; parameters must
        /// contain "orderId", otherwise the dictionary lookup throws.
        /// </summary>
        [DirectMethod]
        public static string GetOrderDetail(Dictionary<string, string> parameters)
        {
            bllPrcureOrderManage bllOrder = new bllPrcureOrderManage();
            string orderId = parameters["orderId"].ToString();
            var models = new List<object>();
            DataTable dtOrder = bllOrder.GetOrderItemDetailInfo(orderId).Tables[0];
            // Each column value is turned into a string, so a DBNull becomes an empty string;
            // DISCOUNT and CURRENCY are put into the rows but have no model field or column, so
            // the grid does not show them.
            foreach (DataRow row in dtOrder.Rows)
            {
                models.Add(
                      new
                      {
                          ITEM_ID = row["ITEM_ID"].ToString(),
                          MATERIAL_NAME = row["MATERIAL_NAME"].ToString(),
                          MATERIAL_ID = row["MATERIAL_ID"].ToString(),
                          SPEC_DSCR = row["SPEC_DSCR"].ToString(),
                          TEXTURE_DSCR = row["TEXTURE_DSCR"].ToString(),
                          MATERIAL_NUM = row["MATERIAL_NUM"].ToString(),
                          MATERIAL_PRICE = row["MATERIAL_PRICE"].ToString(),
                          DISCOUNT = row["DISCOUNT"].ToString(),
                          PLAN_ARRIVAL_DATE = row["PLAN_ARRIVAL_DATE"].ToString(),
                          CURRENCY = row["CURRENCY"].ToString(),
                          REMARK = row["REMARK"].ToString()
                      }
                      );
            }
            // The grid is built entirely in code with a fixed height of 200; ForceFit scales the
            // 150-wide columns to fit the panel's width.
            var grid = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
									{
											new Store
													{
															Model =
													    {
              new Model
                      {
                          IDProperty = "P_ID",
                          Fields =
														{
                              new ModelField("ITEM_ID", ModelFieldType.String),
                              new ModelField("MATERIAL_NAME", ModelFieldType.String),
                              new ModelField("MATERIAL_ID", ModelFieldType.String),
                              new ModelField("SPEC_DSCR", ModelFieldType.String),
                              new ModelField("TEXTURE_DSCR", ModelFieldType.String),
                              new ModelField("MATERIAL_NUM", ModelFieldType.String),
                              new ModelField("MATERIAL_PRICE", ModelFieldType.String),
                              new ModelField("PLAN_ARRIVAL_DATE", ModelFieldType.Date),
                              new ModelField("REMARK", ModelFieldType.String)
                          }
                      }
													    },
															DataSource = models
													}
									}
            };
            // The row-number column comes first, so items are numbered 1, 2, 3 in the order
            // GetOrderItemDetailInfo returns them.
            grid.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });

            grid.ColumnModel.Columns.Add(
                new Column { Text = "采购项编号", DataIndex = "ITEM_ID", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "物料编码", DataIndex = "MATERIAL_ID", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "物料名称", DataIndex = "MATERIAL_NAME", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "规格型号", DataIndex = "SPEC_DSCR", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "材质", DataIndex = "TEXTURE_DSCR", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
              new Column { Text = "采购数量", DataIndex = "MATERIAL_NUM", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
            new Column { Text = "单价", DataIndex = "MATERIAL_PRICE", Width = 150 }
            );

            // The DateColumn relies on PLAN_ARRIVAL_DATE being a Date-typed model field to turn
            // the string value into a date, which it then shows in the Ext "Y-m-d" format.
            grid.ColumnModel.Columns.Add(
                new DateColumn { Text = "计划到货日期", DataIndex = "PLAN_ARRIVAL_DATE", Width = 150, Format = "Y-m-d" }
            );
            grid.ColumnModel.Columns.Add(
            new Column { Text = "备注", DataIndex = "REMARK", Width = 150 }
            );
            grid.View.Add(new GridView { LoadingText = "加载中..." });
            // ToConfig serialises the grid into a configuration string, which is returned to the
            // client caller to be rendered there.
            return ComponentLoader.ToConfig(grid);
        }
        #endregion

        #region 获取采购单详情(提交)
        /// <summary>
        /// This builds the same item grid from the same query as GetOrderDetail, under a separate
        /// name for callers of the submitted-order grid; changes to one do not carry over to the
        /// other.
        /// </summary>
        [DirectMethod]
        public static string GetOrderDetailSubmit(Dictionary<string, string> parameters)
        {
            bllPrcureOrderManage bllOrder = new bllPrcureOrderManage();
            string orderId = parameters["orderId"].ToString();
            var models = new List<object>();
            DataTable dtOrder = bllOrder.GetOrderItemDetailInfo(orderId).Tables[0];
            foreach (DataRow row in dtOrder.Rows)
            {
                models.Add(
                      new
                      {
                          ITEM_ID = row["ITEM_ID"].ToString(),
                          MATERIAL_NAME = row["MATERIAL_NAME"].ToString(),
                          MATERIAL_ID = row["MATERIAL_ID"].ToString(),
                          SPEC_DSCR = row["SPEC_DSCR"].ToString(),
                          TEXTURE_DSCR = row["TEXTURE_DSCR"].ToString(),
                          MATERIAL_NUM = row["MATERIAL_NUM"].ToString(),
                          MATERIAL_PRICE = row["MATERIAL_PRICE"].ToString(),
                          DISCOUNT = row["DISCOUNT"].ToString(),
                          PLAN_ARRIVAL_DATE = row["PLAN_ARRIVAL_DATE"].ToString(),
                          CURRENCY = row["CURRENCY"].ToString(),
                          REMARK = row["REMARK"].ToString()
                      }
                      );
            }
            var grid = new GridPanel
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
									{
											new Store
													{
															Model =
													    {
              new Model
                      {
                          IDProperty = "P_ID",
                          Fields =
														{
                              new ModelField("ITEM_ID", ModelFieldType.String),
                              new ModelField("MATERIAL_NAME", ModelFieldType.String),
                              new ModelField("MATERIAL_ID", ModelFieldType.String),
                              new ModelField("SPEC_DSCR", ModelFieldType.String),
                              new ModelField("TEXTURE_DSCR", ModelFieldType.String),
                              new ModelField("MATERIAL_NUM", ModelFieldType.String),
                              new ModelField("MATERIAL_PRICE", ModelFieldType.String),
                              new ModelField("PLAN_ARRIVAL_DATE", ModelFieldType.Date),
                              new ModelField("REMARK", ModelFieldType.String)
                          }
                      }
													    },
															DataSource = models
													}
									}
            };
            grid.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 40 });

            grid.ColumnModel.Columns.Add(
                new Column { Text = "采购项编号", DataIndex = "ITEM_ID", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "物料编码", DataIndex = "MATERIAL_ID", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "物料名称", DataIndex = "MATERIAL_NAME", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "规格型号", DataIndex = "SPEC_DSCR", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
             new Column { Text = "材质", DataIndex = "TEXTURE_DSCR", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
              new Column { Text = "采购数量", DataIndex = "MATERIAL_NUM", Width = 150 }
            );
            grid.ColumnModel.Columns.Add(
            new Column { Text = "单价", DataIndex = "MATERIAL_PRICE", Width = 150 }
            );

            grid.ColumnModel.Columns.Add(
                new DateColumn { Text = "计划到货日期", DataIndex = "PLAN_ARRIVAL_DATE", Width = 150, Format = "Y-m-d" }
            );
            grid.ColumnModel.Columns.Add(
            new Column { Text = "备注", DataIndex = "REMARK", Width = 150 }
            );
            grid.View.Add(new GridView { LoadingText = "加载中..." });
            return ComponentLoader.ToConfig(grid);
        }
        #endregion

    }
}
