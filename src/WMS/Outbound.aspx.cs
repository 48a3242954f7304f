/*
 * Serves an Ext.Net outbound page with two server-bound grids: orders still waiting for outbound,
 * and completed outbound orders filtered by the dfStart–dfEnd date range. The client calls GetGrid
 * to build a material sub-grid for one order on demand. SaveOutboundInfo and CancelOutboundInfo
 * both read the selected rows as JSON from the hidJson hidden field, so the client must fill that
 * field before calling either one. Each reloads both grids on success. Data access goes through
 * bllOutbound, and a successful save also advances the order's manufacture process through
 * bllManufactureProcess.
 */
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.WMS
{
    public partial class Outbound : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are set only on the first GET, so a date range the user picks survives
            // postbacks. The range runs from day 1 of the current month through today.
            if (!this.Page.IsPostBack)
            {
                dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Read handler for sreNeedOutboundList. The sender and event arguments are not used, and
        /// this list is not filtered by the date fields.
        /// </summary>
        protected void LoadNeedOutboundList(object sender, StoreReadDataEventArgs e)
        {
            var bll = new bllOutbound();
            var list = bll.GetNeedOutboundList();
            sreNeedOutboundList.DataSource = list;
            sreNeedOutboundList.DataBind();
        }

        protected void LoadCompleteOutboundList(object sender, StoreReadDataEventArgs e)
        {
            var bll = new bllOutbound();
            // Both date fields are parsed and reformatted to yyyy-MM-dd before the query.
            // DateTime.Parse throws if either field is empty or not a date, and the Page_Load
            // defaults are what keep the first load from hitting that.
            sreCompleteOutboundList.DataSource = bll.GetCompleteDeliveryList(DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd"), DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd"));
            sreCompleteOutboundList.DataBind();
        }

        /// <summary>
        /// The client calls this direct method with an order id in parameters["id"]. It returns the
        /// serialized config of a grid of that order's materials, and that id also becomes the
        /// grid's component ID.
        /// </summary>
        [DirectMethod]
        public string GetGrid(Dictionary<String, String> parameters)
        {

            var id = parameters["id"];

            // Stores the expanded order id in hidExpand, which is the only page state this method
            // changes.
            hidExpand.Text = id;
            var storeData = new List<object>();

            bllOutbound bll = new bllOutbound();

            DataTable dt = bll.GetMaterialListByOrderId(id); ;

            // Each DataRow is copied into an anonymous object whose property names must match the
            // ModelField names below, so renaming a column means changing both places. A database
            // null becomes an empty string through ToString and is sent as 0. For example, a row
            // with a null OUTBOUND_NUM and an INVENTORY_NUM of 12.5 yields 0 and 12.5.
            foreach (DataRow row in dt.Rows)
            {
                storeData.Add(new
                {
                    P_ID = row["P_ID"].ToString(),
                    ORDER_ID = row["ORDER_ID"].ToString(),
                    ISOUTBOUND = row["ISOUTBOUND"].ToString(),
                    MATERIAL_ID = row["MATERIAL_ID"].ToString(),
                    MATERIAL_NAME = row["MATERIAL_NAME"].ToString(),
                    OUTBOUND_NUM = row["OUTBOUND_NUM"].ToString().Equals("") ? 0 : Convert.ToDouble(row["OUTBOUND_NUM"]),
                    INVENTORY_NUM = row["INVENTORY_NUM"].ToString().Equals("") ? 0 : Convert.ToDouble(row["INVENTORY_NUM"]),
                    DISTRIBUTE_NUM = row["DISTRIBUTE_NUM"].ToString().Equals("") ? 0 : Convert.ToDouble(row["DISTRIBUTE_NUM"]),
                    ENABLED_NUM = row["ENABLED_NUM"].ToString().Equals("") ? 0 : Convert.ToDouble(row["ENABLED_NUM"]),
                    SPEC_DSCR = row["SPEC_DSCR"]==null?"": row["SPEC_DSCR"].ToString(),
                    TEXTURE_DSCR = row["TEXTURE_DSCR"] == null ? "" : row["TEXTURE_DSCR"].ToString(),
                    MATERIAL_LENGTH = row["MATERIAL_LENGTH"] == null ? "" : row["MATERIAL_LENGTH"].ToString(),

                });
            }

            GridPanel grid = new GridPanel
            {
                ID = id,
                ForceFit = true,
                EnableColumnHide = false,
                Height = 400,
                Store = {
                    new Store
                    {
                        Model =
                        {
                            new Model
                            {
                                // P_ID is the record key, so the client identifies rows and tracks
                                // checkbox selection by it.
                                IDProperty = "P_ID",
                                Fields =
                                {
                                    new ModelField("P_ID", ModelFieldType.String),
                                    new ModelField("ORDER_ID", ModelFieldType.String),
                                    new ModelField("ISOUTBOUND", ModelFieldType.String),
                                     new ModelField("MATERIAL_ID", ModelFieldType.String),
                                    new ModelField("MATERIAL_NAME", ModelFieldType.String),
                                     new ModelField("OUTBOUND_NUM", ModelFieldType.Float),
                                     new ModelField("INVENTORY_NUM", ModelFieldType.Float),
                                      new ModelField("DISTRIBUTE_NUM", ModelFieldType.Float),
                                       new ModelField("ENABLED_NUM", ModelFieldType.Float),
                                        new ModelField("SPEC_DSCR", ModelFieldType.String),
                                     new ModelField("TEXTURE_DSCR", ModelFieldType.String),
                                     new ModelField("MATERIAL_LENGTH", ModelFieldType.String)


                                }
                            }
                        },
                        DataSource=storeData
                    }
                },
                ColumnModel =
                {
                    Columns =
                    {
                        new RowNumbererColumn { Width = 40 },
                       new Column { Text = "是否出库",DataIndex = "ISOUTBOUND", Width=150 },
                        new Column { Text = "物料编号", DataIndex = "MATERIAL_ID", Width = 150 },
                        new Column { Text = "物料名", DataIndex = "MATERIAL_NAME", Width = 150 },
                        new Column { Text = "规格", DataIndex = "SPEC_DSCR", Width = 150 },
                        new Column { Text = "材质", DataIndex = "TEXTURE_DSCR", Width = 150 },
                        new Column { Text = "长度", DataIndex = "MATERIAL_LENGTH", Width = 150 },
                        new Column { Text = "出库量", DataIndex = "OUTBOUND_NUM",Width=150 },
                        new Column { Text = "在库量", DataIndex = "INVENTORY_NUM", Width=150 },
                        new Column { Text = "已分配量", DataIndex = "DISTRIBUTE_NUM", Width=150 },
                        new Column { Text = "可分配量", DataIndex = "ENABLED_NUM", Width=150 },

                    }
                },
                SelectionModel =
                {
                    new CheckboxSelectionModel(){
                        // Multi mode with checkboxes lets the user pick several materials at once.
                        Mode=SelectionMode.Multi
                    }
                },
                View =
                {
                    new GridView
                    {
                        // The row class comes from a client-side function named getRowClass,
                        // looked up by name, so it must exist on the page.
                        LoadingText="加载中...",
                        GetRowClass={ Fn="getRowClass"}
                    }
                }
            };

            // ToConfig turns the grid into the script config the client-side loader expects,
            // rather than rendering HTML.
            return ComponentLoader.ToConfig(grid);
        }

        /// <summary>
        /// Saves the outbound records from hidJson under the current user's ID. The list must hold
        /// at least one record, because its first ORDER_ID drives the process step.
        /// </summary>
        [DirectMethod]
        public void SaveOutboundInfo()
        {
            var bll = new bllOutbound();
            var wfsBll = new bllManufactureProcess();
            string data = hidJson.Value.ToString();

            var list = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(data);
            if (bll.SaveOutboundInfo(list,  new LoginUserInfo().UserID))
            {
                // After the success message, the manufacture process runs only for
                // list[0].ORDER_ID, so other orders in the same batch do not trigger it. UserNum
                // must parse as an int, or int.Parse throws before the grids reload.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>出库成功！</font>");

                //触发器-出库工序流转
                wfsBll.RunManufactureProcess(
                    list[0].ORDER_ID,
                    int.Parse(new LoginUserInfo().UserNum),
                    "J5",
                    null
                );

                // Both stores are reloaded only after the process call returns, so the grids show
                // the saved state.
                gpnlNeedOutboundList.GetStore().Reload();
                gpnlCompleteOutboundList.GetStore().Reload();
            }
            else
            {
                // When the save reports false, only the failure message appears; nothing is
                // reloaded and no process step runs.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>出库失败！</font>");
            }
        }

        /// <summary>
        /// Reverses outbound for the records in hidJson. Unlike the save, it passes no user id and
        /// runs no process step.
        /// </summary>
        [DirectMethod]
        public void CancelOutboundInfo()
        {
            var bll = new bllOutbound();
            var wfsBll = new bllManufactureProcess();
            string data = hidJson.Value.ToString();

            var list = JSON.Deserialize<List<WMS_OUTBOUND_ORDER>>(data);
            if (bll.CancelOutboundInfo(list))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>撤销出库成功！</font>");

                // Both grids reload only when the cancel succeeds.
                gpnlNeedOutboundList.GetStore().Reload();
                gpnlCompleteOutboundList.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>撤销出库失败！</font>");
            }
        }
    }
}
