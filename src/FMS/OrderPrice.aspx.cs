/*
 * Lists orders that need a price estimate and orders whose estimate is complete, both filtered by
 * the date range in dfStart and dfEnd. The user can view an order's calculated parameters or
 * cancel its estimate. Page_Load sets the default range and stores a sub-page menu id. The two
 * store handlers query bllInvoice with that range, GetGrid builds a detail grid on demand, and
 * CancelEstimatePriceOrder reloads both grids after a successful cancel.
 */
using System.Collections.Generic;
using System.Data;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.FMS
{
    public partial class OrderPrice : PageBase
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // With an ID in the query string, the first cell of the first row returned for
                // OrderMaterialPrice.aspx is kept in hdnSubPageID, so the lookup must return at
                // least one row.
                if (Request["ID"] != null) 
                {
                    ALSAREL.Core.Bussiness.bllMenu bllMenu = new bllMenu();
                    hdnSubPageID.Text = bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/FMS/OrderMaterialPrice.aspx").Rows[0][0].ToString();
                }            
            }
     
            // On a first, non-postback request the range defaults to the 1st of the month six
            // months back through today; for example, run mid-month, the start is the 1st of the
            // month six months earlier.
            if (this.Page.IsPostBack) return;
            {
                dfStart.Text = System.DateTime.Now.AddMonths(-6).ToString("yyyy-MM-01");
                dfEnd.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            
            }
        }

        /// <summary>
        /// Both store handlers pass the date fields' text as the range, so changing the dates and
        /// reloading a store refilters it.
        /// </summary>
        protected void LoadNeedEstimatePriceOrder(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllInvoice = new bllInvoice();
            DataTable needList = bllInvoice.GetNeedEstimatePriceOrderList(dfStart.Text, dfEnd.Text);
            Store mainStore = this.gpnlNeedEstimatePriceOrder.GetStore();
            mainStore.DataSource = needList;
            mainStore.DataBind();
        }

        protected void LoadCompleteEstimatePriceOrder(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllInvoice=new bllInvoice();
            DataTable comList = bllInvoice.GetCompleteEstimatePriceOrderList(dfStart.Text,dfEnd.Text);
            Store mainStore = this.gpnlCompleteEstimatePriceOrder.GetStore();
            mainStore.DataSource =comList;
            mainStore.DataBind();
        }

        /// <summary>
        /// Static, so it reads no page controls. It turns each result row for id into a name and a
        /// numeric value, with an empty PARA_VALUE becoming 0, and returns a two-column grid as a
        /// component config string from ComponentLoader.ToConfig.
        /// </summary>
        [Ext.Net.DirectMethod]
        public static string GetGrid(Dictionary<string, string> parameters)
        {
            string id = parameters["id"];

            List<object> resultsAsObjects = new List<object>();
            bllInvoice bllInvoice = new bllInvoice();
            DataTable dt = bllInvoice.GetCalculateResult(id);
            foreach (DataRow item in dt.Rows)
            {
                resultsAsObjects.Add(new {
                    PARA_NAME = item["PARA_NAME"].ToString(),
                    PARA_VALUE = item["PARA_VALUE"].ToString().Equals("") ? 0 : System.Convert.ToDouble(item["PARA_VALUE"].ToString())
                });
            }

            GridPanel gp = new GridPanel{ForceFit = true, EnableColumnHide = false, Height = 400,
                Store =
                {
                    new Store
                    {
                        Model =
                        {
                            new Model
                            {
                                Fields =
                                {
                                    new ModelField("PARA_NAME", ModelFieldType.String),
                                    new ModelField("PARA_VALUE", ModelFieldType.Float),
                                }
                            }
                        },
                        DataSource = resultsAsObjects
                    }
                },
                ColumnModel =
                {
                    Columns =
                    {
                        new RowNumbererColumn
                        {
                            Width = 40
                        },
                        new Column
                        {
                            Text = "参数名",
                            DataIndex = "PARA_NAME",
                        },
                        new Column
                        {
                            Text = "参数值",
                            DataIndex = "PARA_VALUE",
                        },
                    }
                },
                View =
                {
                    new GridView
                    {
                        LoadingText = "加载中..."
                    }
                }
            };
            return ComponentLoader.ToConfig(gp);
        }

        [Ext.Net.DirectMethod]
        public void CancelEstimatePriceOrder(string PID)
        {
            bllInvoice bllInvoice = new bllInvoice();
            // On success both grids reload so each reflects the cancellation; on failure only an
            // alert is shown.
            if (bllInvoice.CancelEstimatePriceOrder(PID))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>撤销成功！</font>");
                this.gpnlCompleteEstimatePriceOrder.GetStore().Reload();
                this.gpnlNeedEstimatePriceOrder.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>撤销失败！</font>");
            }
        }

    }

}
