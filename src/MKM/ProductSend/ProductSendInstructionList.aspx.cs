/*
 * Lists the current user's delivery instructions in a date range, along with that user's orders
 * awaiting delivery, and lets the user cancel an instruction or expand one into a detail grid.
 * Page_Load sets the default range and, when a menu ID is passed, stores a sub-page menu ID for
 * the client. The store read handlers query by currentUser and the date fields. CancelInstruction
 * first moves the workflow process to a new state, cancels the instruction data only if that
 * succeeds, and then reloads both lists.
 */
namespace ALSAREL.Site.MKM.ProductSend
{
    using ALSAREL.Component.Tools.DotNetUI;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.MKM;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using PeltaroWf.Helper;
    using ALSAREL.Core.Bussiness.WFS;
    using Unit = System.Web.UI.WebControls.Unit;

    public class ProductSendInstructionList : PageBase
    {
        private bllProductSendInstruction _bllProductSendInstruction = new bllProductSendInstruction();
        protected HtmlForm form1;
        protected GridPanel gpnlDeliveryInstruction;
        protected GridPanel gpnlUserOrder;
        protected GridView GridView2;
        protected Hidden hidSubPageID;
        /// <summary>
        /// Read once when the page object is created; both list queries filter by this user.
        /// </summary>
        private string currentUser = new PageBase.LoginUserInfo().UserID;
        protected DateField dfdEnd;
        protected DateField dfdStart;
        protected PagingToolbar PagingToolBar2;
        protected UserControls.wucButtonTools buttonTools;
        protected GridView GridView1;
        protected PagingToolbar PagingToolBar1;
        protected Store sreUserOrder;

        protected void BindDeliveryInstruction(object sender, StoreReadDataEventArgs e)
        {
            // Dates go out as yyyy-MM-dd strings, so any time part on the date fields is dropped
            // before the query.
            this.gpnlDeliveryInstruction.GetStore().DataSource = _bllProductSendInstruction.GetTable(currentUser,
                Convert.ToDateTime(this.dfdStart.Value).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(this.dfdEnd.Value).ToString("yyyy-MM-dd")
            );

            this.gpnlDeliveryInstruction.GetStore().DataBind();
        }

        protected void BindUserOrder(object sender, StoreReadDataEventArgs e)
        {
            this.sreUserOrder.DataSource = this._bllProductSendInstruction.GetOrdersForDeliveryByUser(currentUser);
            this.sreUserOrder.DataBind();
        }

        [DirectMethod]
        public void CancelInstruction(string deliveryNo)
        {
            // Sends state code 7 for the process keyed by deliveryNo and the delivery process
            // definition ID. Any result other than 1 ends the method with no message, and the
            // instruction data stays as it was.
            DeveloperPackage dp = new DeveloperPackage();
            var cState = dp.UpdateProcessState(7, deliveryNo,
                this._bllDeliveryProcess.DeliveryProcessId);
            if (cState == 1)
            {
                if (this._bllProductSendInstruction.CancleDeliveryInstructionData(deliveryNo))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>指令撤销成功！</font>");
                    // Both lists re-query so they reflect the cancelled instruction.
                    this.sreUserOrder.Reload();
                    this.gpnlDeliveryInstruction.GetStore().Reload();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>指令撤销失败！</font>");
                }
            }
        }

        /// <summary>
        /// Declared below the methods but, like every field initializer, created before any handler
        /// runs, so CancelInstruction can use it.
        /// </summary>
        private bllDeliveryProcess _bllDeliveryProcess = new bllDeliveryProcess();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // With an ID parameter, looks up the sub-page menu entry for
                // FinishedOrderList.aspx under that menu. The first column of its first row goes
                // into hidSubPageID; if no row comes back, the field is left unchanged.
                if (Request["ID"] != null)
                {
                    bllMenu bll = new bllMenu();
                    DataTable dtSubPageMenuID = bll.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/ProductSend/FinishedOrderList.aspx");
                    if (dtSubPageMenuID.Rows.Count > 0)
                    {
                        this.hidSubPageID.Text = dtSubPageMenuID.Rows[0][0].ToString();
                    }
                }

                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        [DirectMethod]
        public string GetDetails(Dictionary<string, string> parameters)
        {
            string deliveryNo = parameters["deliveryNo"];
            var dtDetail = this._bllProductSendInstruction.GetDeliveryInstructionDetail(deliveryNo);

            GridPanel grid = new GridPanel
            {
                Height = Unit.Pixel(200)
            };
            grid.EnableColumnHide = false;
            grid.Scroll = ScrollMode.None;
            grid.Margin = 10;

            grid.Store.Add(new Store
            {
                Model =
                {
                    new Model
                    {
                        // P_ID is the record ID, so the client identifies each detail row by it.
                        IDProperty = "P_ID",
                        Fields =
                        {
                            new ModelField("P_ID"),
                            new ModelField("MATERIAL_ID"),
                            new ModelField("MATERIAL_NAME"),
                            new ModelField("SPEC_DSCR"),
                            new ModelField("DELIVERY_TYPE"),
                            new ModelField("DELIVERY_NUM")
                        }
                    }
                },
                DataSource = dtDetail
            });

            grid.ColumnModel.Columns.Add(new RowNumbererColumn { Width = Unit.Pixel(30) });

            grid.ColumnModel.Columns.Add(new Column { Text = "名称", DataIndex = "MATERIAL_NAME", Width = Unit.Pixel(150) });
            grid.ColumnModel.Columns.Add(new Column { Text = "编码", DataIndex = "MATERIAL_ID", Width = Unit.Pixel(150) });
            grid.ColumnModel.Columns.Add(new Column { Text = "规格型号", DataIndex = "SPEC_DSCR", Width = Unit.Pixel(150) });
            grid.ColumnModel.Columns.Add(new Column { Text = "数量", DataIndex = "DELIVERY_NUM", Width = Unit.Pixel(100) });

            // DELIVERY_TYPE is shown through the client-side function renderType, and this last
            // column uses Flex to fill the remaining width.
            grid.ColumnModel.Columns.Add(new Column { Text = "类别", DataIndex = "DELIVERY_TYPE", Flex = 1, Renderer = new Renderer { Fn = "renderType" } });

            return ComponentLoader.ToConfig(grid);
        }
    }
}
