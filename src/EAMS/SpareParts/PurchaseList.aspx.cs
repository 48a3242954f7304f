/*
 * Drives the purchase-list page, which has two grids: demand detail lines still at status "0", and
 * purchase lists created within a date range that defaults to the last month. Selected demand
 * lines can be turned into a new purchase list, and a list can be cancelled; each action first
 * checks current status through the business layer and then reloads both grids. A list row expands
 * into a grid of its spare parts, and each part expands again into the device tags and quantities
 * behind it. Both nested grids are built on the server and returned as component config. The
 * selected list can also be downloaded as an HTML table that Excel opens.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetCode;
using Parameter = Ext.Net.Parameter;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class PurchaseList : PageBase
    {
        bllSparePart _bllSparePart = new bllSparePart();
        string currentUser = new LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The default range runs from one month before today to today, and only on the
                // first, non-Ajax request.
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        protected void BindPurchaseList(object sender, StoreReadDataEventArgs e)
        {
            // Both dates go to the query as yyyy-MM-dd strings; an empty field converts to
            // DateTime.MinValue, which gives "0001-01-01".
            this.gpnlPurchaseList.GetStore().DataSource = _bllSparePart.GetPurchaseList(Convert.ToDateTime(this.dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(this.dfdEnd.Value).ToString("yyyy-MM-dd"));
            gpnlPurchaseList.GetStore().DataBind();
        }

        protected void BindDemand(object sender, StoreReadDataEventArgs e)
        {
            this.gpnlDemand.GetStore().DataSource = _bllSparePart.GetPurchaseDemandDetailsByStatus("0");
            gpnlDemand.GetStore().DataBind();
        }

        /*DirectMethods*/
        [DirectMethod]
        public string GetDetails(Dictionary<string, string> parameters)
        {
            // The dictionary indexer throws if the client sends no purchaseNo key.
            string purchaseNo = parameters["purchaseNo"];

            DataTable dt = _bllSparePart.GetPurchaseListDetailsByPurchaseNo(purchaseNo);

            // The grid is assembled here, and ComponentLoader.ToConfig turns it into the config
            // string that the calling row expander renders on the client.
            GridPanel grpDetails = new GridPanel
            {
                Height = 200
            };
            grpDetails.EnableColumnHide = false;
            grpDetails.Scroll = ScrollMode.Vertical;
            grpDetails.Margin = 10;
            grpDetails.ForceFit = true;

            grpDetails.Store.Add(new Store
            {
                Model =
                {
                    new Model
                    {
                        // Making ATTACHMENT_ID the record ID lets the expander below read it, with
                        // PURCHASE_NO, from each row's data.
                        IDProperty = "ATTACHMENT_ID",
                        Fields =
                        {
                            new ModelField("ATTACHMENT_ID"),
                            new ModelField("PURCHASE_NO"),
                            new ModelField("PURCHASE_NUM", ModelFieldType.Int),
                            new ModelField("ATTACHMENT_NO"),
                            new ModelField("ATTACHMENT_NAME"),
                            new ModelField("SPEC"),
                            new ModelField("ASSET_ID"),
                            new ModelField("TEXTURE")
                        }
                    }
                },
                DataSource = dt
            });
 
            grpDetails.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 50 });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "备件编码", DataIndex = "ATTACHMENT_NO" });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "备件名称", DataIndex = "ATTACHMENT_NAME" });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "规格型号", DataIndex = "SPEC" });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "材质", DataIndex = "TEXTURE" });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "资产编码", DataIndex = "ASSET_ID" });
            grpDetails.ColumnModel.Columns.Add(new Column { Text = "数量", DataIndex = "PURCHASE_NUM" });

            // Each part row expands through GetDetailsDetails; with ParameterMode.Raw the two
            // values are JavaScript expressions run on the client, so they take that row's field
            // values.
            grpDetails.Plugins.Add(new RowExpander
            {
                ScrollOffset = 10,
                Loader = new ComponentLoader
                {
                    Mode = LoadMode.Component,
                    DirectMethod = "#{DirectMethods}.GetDetailsDetails",
                    LoadMask =
                    {
                        ShowMask = true
                    },
                    Params =
                    {
                        new Parameter("attachmentId", "this.record.data.ATTACHMENT_ID", ParameterMode.Raw),
                        new Parameter("purchaseNo", "this.record.data.PURCHASE_NO", ParameterMode.Raw)
                    }
                }
            });

            return ComponentLoader.ToConfig(grpDetails);
        }

        [DirectMethod]
        public string GetDetailsDetails(Dictionary<string, string> parameters)
        {
            // Both keys must be present; they come from the Raw parameters set up in GetDetails.
            string purchaseNo = parameters["purchaseNo"];
            string attachmentId = parameters["attachmentId"];

            DataTable dt = _bllSparePart.GetPurchaseListDetailsDetails(purchaseNo,attachmentId);


            GridPanel grpDetailsDetails = new GridPanel
            {
                Height = 200
            };

            grpDetailsDetails.EnableColumnHide = false;
            grpDetailsDetails.Scroll = ScrollMode.Vertical;
            grpDetailsDetails.Margin = 10;

            grpDetailsDetails.Store.Add(new Store
            {
                Model =
                {
                    new Model
                    {
                        // There is no IDProperty here, so these rows carry no ID field of their
                        // own.
                        Fields =
                        {
                            new ModelField("DEVICE_TAG"),
                            new ModelField("DEMAND_NUM", ModelFieldType.Int)
                        }
                    }
                },
                DataSource = dt
            });

            grpDetailsDetails.ColumnModel.Columns.Add(new RowNumbererColumn { Width = 50 });
            grpDetailsDetails.ColumnModel.Columns.Add(new Column { Text = "设备位号", DataIndex = "DEVICE_TAG",Width = 150 });
            grpDetailsDetails.ColumnModel.Columns.Add(new Column { Text = "数量", DataIndex = "DEMAND_NUM", Flex = 1 });

            return ComponentLoader.ToConfig(grpDetailsDetails);
        }
        [DirectMethod]
        public void CancelPurchaseList(string purchaseNo)
        {
            // The status check comes before the cancel; if it fails, the message says the list is
            // already cancelled or its parts are already in stock.
            if (_bllSparePart.CheckPurchaseListCanOperate(purchaseNo))
            {
                if (_bllSparePart.CancelPurchaseList(purchaseNo))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>撤销成功！</font>");
                    // Both stores are reloaded so each grid reflects the cancelled list.
                    this.gpnlPurchaseList.GetStore().Reload();
                    this.gpnlDemand.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>撤销失败！</font>");
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>采购清单已撤销或备件已入库，不能撤销！</font>");
            }

        }

        [DirectMethod]
        public void AddPurchaseList()
        {
            RowSelectionModel sm = this.gpnlDemand.SelectionModel.Primary as RowSelectionModel;
            // The record IDs of the rows selected in the demand grid are the detail IDs used
            // below.
            List<string> ids = sm.SelectedRows.Select(d => d.RecordID).ToList();
            
            // Every selected line is checked against status 0; a failure means the data changed
            // since the grid loaded, and the user is asked to refresh.
            if (_bllSparePart.CheckPurchaseDemandDetailsStatus(ids,0))
            {
                string purchaseNo = _bllSparePart.GetNewPurchaseNo();

                EAM_ATTACHMENT_LIST model = new EAM_ATTACHMENT_LIST
                {
                    P_ID = CommonHelper.GetGuid,
                    PURCHASE_NO = purchaseNo,
                    REMARK = "",
                    STATUS = 1,
                    CREATE_USER = currentUser,
                    CREATE_DATE = DateTime.Now
                };

                if (_bllSparePart.AddPurchaseList(ids, model))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>添加成功！</font>");
                    this.gpnlDemand.GetStore().Reload();
                    this.gpnlPurchaseList.GetStore().Reload();
                    // Clearing the selection after the reload leaves no rows selected.
                    sm.DeselectAll();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>添加失败！</font>");
                }
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
            }
        }

        protected void ToExcel(object sender, EventArgs e)
        {
            ExportPurchaseList();
        }

        private void ExportPurchaseList()
        {
            // The export uses the purchase number now in the hidden field.
            DataTable dt = _bllSparePart.GetPurchaseListDetailsByPurchaseNo(this.hdnPurchaseNo.Text);

            // A random non-negative integer becomes the file name suffix.
            Random rnd = new Random();
            string fileNameEnd = "";
            for (int i = 0; i < 10; i++)
            {
                fileNameEnd = rnd.Next(int.MaxValue).ToString();
            }

            // The response is an HTML table with Excel-specific CSS; mso-number-format:\@ makes
            // Excel treat each cell as text, so codes keep leading zeros.
            StringBuilder sbTitle = new StringBuilder();
            sbTitle.Append("<style type=\"text/css\">");
            sbTitle.Append(".text");
            sbTitle.Append("{mso-style-parent:style0;");
            sbTitle.Append("font-size:10.0pt;");
            sbTitle.Append("font-family:\"Arial Unicode MS\", sans-serif;");
            sbTitle.Append("mso-font-charset:0;");
            sbTitle.Append("mso-number-format:\\@;");
            sbTitle.Append("text-align:center;");
            sbTitle.Append("border:.5pt solid black;");
            sbTitle.Append("white-space:normal;}");
            sbTitle.Append("</style>");
            sbTitle.Append("<table cellspacing=\"0\" rules=\"all\" border=\"1\" style=\"border-collapse:collapse;\">");
            //body
            sbTitle.Append("<tr align=\"Center\" style=\"font-weight:bold;\">");
            sbTitle.Append("<td>序号</td><td>备件编码</td><td>备件名称</td><td>规格型号</td><td>材质</td><td>资产编码</td><td>数量</td>");
            sbTitle.Append("</tr>");

            int num = 0;
            foreach (DataRow dr in dt.Rows)
            {
                num++;
                // num numbers the rows from 1; every data cell is HTML-encoded before it is added.
                sbTitle.Append("<tr align=\"Center\"><td>" + num.ToString() + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ATTACHMENT_NO"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ATTACHMENT_NAME"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["SPEC"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["TEXTURE"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["ASSET_ID"])) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(dr["PURCHASE_NUM"])) + "</td></tr>");
            }

            sbTitle.Append("</table>");

            // Any page output already buffered is removed, so the file holds only the table.
            Response.ClearContent();
            HttpContext.Current.Response.Clear();
            Response.Charset = "GB2312";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            string fileName = "采购清单_" + this.hdnPurchaseNo.Text + "_" + fileNameEnd + ".xls";
            // The file name is URL-encoded as UTF-8 so the Chinese prefix survives in the header.
            HttpContext.Current.Response.AddHeader("Content-Disposition",
                "attachment; filename=" + HttpUtility.UrlEncode(fileName, System.Text.Encoding.UTF8));
            HttpContext.Current.Response.ContentType = "application/ms-excel";
            HttpContext.Current.Response.Write(sbTitle.ToString());
            // Response.End sends the output and stops page processing here.
            HttpContext.Current.Response.End();
        }
    }
}
