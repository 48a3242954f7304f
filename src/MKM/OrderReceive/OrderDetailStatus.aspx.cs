/*
 * Shows the status of one order's lines in two grids and builds a third, per-request status grid
 * on demand. On the first full page load the order id from the request goes into the hidden field
 * hdnOrderID. The two store read handlers then pass that hidden value to the shared business
 * object to fill the product and accessory grids. GetDetailStatus is called from the client with a
 * pid value. It builds a new grid panel, fills it with rows reshaped by PrepareDetailStatus, and
 * returns the panel as a component config for the client to render.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ext.Net;

using ALSAREL.Core.Bussiness.MKM;

namespace ALSAREL.Site.MKM.OrderReceive
{
    public partial class OrderDetailStatus : PageBase
    {
        /// <summary>
        /// One business object per page instance, used by both read handlers and by
        /// GetDetailStatus.
        /// </summary>
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Store reads and direct methods arrive as AJAX requests, so only the initial request
            // copies the id; later calls use the value the hidden field already holds.
            if (!X.IsAjaxRequest)
            {
                // With no OrderID in the request the hidden field stays empty, and that empty text
                // is what the read handlers pass on.
                if (Request["OrderID"] != null)
                {
                    this.hdnOrderID.Text = Request["OrderID"];
                }
            }
        }

        //绑定订单明细状态
        protected void BindOrderDetailStatus(object sender, StoreReadDataEventArgs e)
        {
            // The read event arguments are ignored, so the store is bound with the full result
            // rather than one page of it.
            this.gpnlProductStatus.GetStore().DataSource = _bllMarketOrder.GetDetails(hdnOrderID.Text);
            this.gpnlProductStatus.GetStore().DataBind();
        }

        //绑定订单配件明细状态
        protected void BindAccessoryStatus(object sender, StoreReadDataEventArgs e)
        {
            // Same pattern as the product grid, using the same hidden order id.
            this.gpnlAccessoryStatus.GetStore().DataSource = this._bllMarketOrder.GetAccessories(this.hdnOrderID.Text);
            this.gpnlAccessoryStatus.GetStore().DataBind();
        }


        //获取订单明细状态数据源
        [DirectMethod]
        public string GetDetailStatus(Dictionary<string, string> parameters)
        {
            // The command button sends the name ProcessDetail to the client function set below.
            GridCommand cmd0 = new GridCommand();

            cmd0.CommandName = "ProcessDetail";
            cmd0.Icon = Ext.Net.Icon.ApplicationViewTile;
            cmd0.Text = "流程图";

            CommandColumn commandColumn0 = new CommandColumn();

            commandColumn0.Commands.Add(cmd0);
            commandColumn0.Width = 80;
            // ViewProcess is a client-side script function that must exist on the page; it handles
            // the button clicks.
            commandColumn0.Listeners.Command.Fn = "ViewProcess";

            // The dictionary indexer throws KeyNotFoundException if the client omits pid.
            string pid = parameters["pid"];
            DataTable dt = _bllMarketOrder.GetDetailStatus(pid);

            // The panel is created fresh on each call and is not part of the page markup; it
            // exists only as the returned config.
            GridPanel gridPanel = new GridPanel
            {
                Height = 200,
                EnableColumnHide = false,
                Scroll = ScrollMode.Both,
                Margin = 10,
                Store =
                {
                    new Store
                    {
                        // TEXTURE_DSCR and PROCESSINSTANCEID have no visible column but are still
                        // model fields, so they reach each client record, for example for the
                        // command handler.
                        Model =
                        {
                            new Model
                            {
                                // Records are keyed by the production order number, so that is the
                                // record id the client sees.
                                IDProperty = "ORDER_ID",
                                Fields =
                                {
                                    new ModelField("ORDER_ID"),
                                    new ModelField("MATERIAL_ID"),
                                    new ModelField("MATERIAL_NAME"),
                                    new ModelField
                                    {
                                        Name = "MATERIAL_NUM"
                                    },
                                    new ModelField("SPEC_DSCR"),
                                    new ModelField("TEXTURE_DSCR"),
                                    new ModelField("STATUS"),
                                    new ModelField("ORDER_STATUS"),
                                    new ModelField("PROCESSINSTANCEID")
                                }
                            }
                        },
                        DataSource = PrepareDetailStatus(dt)
                    }
                },
                ColumnModel =
                {
                    Columns =
                    {
                        new RowNumbererColumn
                        {
                            Width = 30
                        },
                        new Column
                        {
                             Text = "生产订单号", DataIndex = "ORDER_ID", Width = 150
                        },
                        new Column
                        {
                             Text = "名称", DataIndex = "MATERIAL_NAME", Width = 150
                        },
                        new Column
                        {
                             Text = "编码", DataIndex = "MATERIAL_ID", Width = 150
                        },
                        new Column
                        {
                             Text = "型号描述", DataIndex = "SPEC_DSCR", Width = 150
                        },
                        new Column
                        {
                             Text = "数量", DataIndex = "MATERIAL_NUM", Width = 100
                        },
                        new Column
                        {
                             Text = "状态", DataIndex = "STATUS", Width = 150
                        },
                        commandColumn0,
                        new Column
                        {
                             Text = "是否进行中", DataIndex = "ORDER_STATUS", Renderer = new Renderer
                            {
                                Fn = "StatusRender"
                            }, Flex = 1
                        }
                    }
                }
            };

            // Serialises the panel to a config string that the client-side loader turns into a
            // live component.
            return ComponentLoader.ToConfig(gridPanel);
        }

        //准备订单明细状态数据源
        private DataTable PrepareDetailStatus(DataTable detailStatus)
        {
            // A fresh table with a fixed schema gives the store exactly the model's fields and
            // merges the two status names into a single STATUS column.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("ORDER_ID", typeof(string)));
            dt.Columns.Add(new DataColumn("MATERIAL_ID", typeof(string)));
            dt.Columns.Add(new DataColumn("MATERIAL_NAME", typeof(string)));
            // Typed as int, so each source MATERIAL_NUM value must convert to an integer or the
            // assignment below throws.
            dt.Columns.Add(new DataColumn("MATERIAL_NUM", typeof(int)));
            dt.Columns.Add(new DataColumn("SPEC_DSCR", typeof(string)));
            dt.Columns.Add(new DataColumn("TEXTURE_DSCR", typeof(string)));
            dt.Columns.Add(new DataColumn("STATUS", typeof(string)));
            dt.Columns.Add(new DataColumn("ORDER_STATUS", typeof(string)));
            dt.Columns.Add(new DataColumn("PROCESSINSTANCEID", typeof(string)));
            // Every listed source column must exist, because indexing a missing column throws.
            foreach (DataRow row in detailStatus.Rows)
            {
                DataRow tempRow = dt.NewRow();
                tempRow["ORDER_ID"] = row["ORDER_ID"];
                tempRow["MATERIAL_ID"] = row["MATERIAL_ID"];
                tempRow["MATERIAL_NAME"] = row["MATERIAL_NAME"];
                tempRow["MATERIAL_NUM"] = row["MATERIAL_NUM"];
                tempRow["SPEC_DSCR"] = row["SPEC_DSCR"];
                tempRow["TEXTURE_DSCR"] = row["TEXTURE_DSCR"];
                // DBNull.ToString() yields an empty string, so null counts as empty. The delivery
                // status name wins; the manufacture name is used only when the delivery name is
                // empty. For example, delivery empty and manufacture "A" gives STATUS "A". If both
                // are empty, STATUS stays DBNull.
                if (!string.IsNullOrEmpty(row["DELIVERY_STATUSNAME"].ToString()))
                {
                    tempRow["STATUS"] = row["DELIVERY_STATUSNAME"].ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(row["MANUFACTURE_STATUSNAME"].ToString()))
                    {
                        tempRow["STATUS"] = row["MANUFACTURE_STATUSNAME"].ToString();
                    }
                }
                // Copied raw; the client StatusRender function decides how it is displayed.
                tempRow["ORDER_STATUS"] = row["ORDER_STATUS"];
                tempRow["PROCESSINSTANCEID"] = row["PROCESSINSTANCEID"];
                dt.Rows.Add(tempRow);
            }

            return dt;
        }

    }
}
