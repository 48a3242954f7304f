/*
 * On the first request, fills three stores for the item whose ID is in the query string: the trend
 * chart, the stock detail grid and the unfinished-order grid. Each store is loaded from its own
 * bllInventory query.
 */
using System;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Site.WMS
{
    public class InventoryAnalysis : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Viewport Viewport1;
        protected Ext.Net.CartesianChart chartTrend;
        protected Ext.Net.GridPanel GridStock;
        protected Ext.Net.GridView GridView1;
        protected Ext.Net.GridPanel GridPanel1;
        protected Ext.Net.Store store1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Data is bound only on the initial request, and postbacks do not query again.
            if (!this.Page.IsPostBack)
            {
                // Any exception, including a missing ID, is caught and dropped, and the stores not
                // yet reached stay unbound. For example, if GetInventoryDetail throws, the chart
                // is filled but both grids stay empty.
                try
                {
                    string strID = Request.QueryString["ID"].ToString();
                    bllInventory _bllInventory = new bllInventory();

                    System.Data.DataTable dt = _bllInventory.GetInventoryTrend(strID);

                    // Each control owns its store. The code fetches it with GetStore, sets
                    // DataSource to the table and then calls DataBind.
                    Store store = chartTrend.GetStore();
                    store.DataSource = dt; store.DataBind();

                    dt = _bllInventory.GetInventoryDetail(strID);

                    store = GridStock.GetStore();
                    store.DataSource = dt; store.DataBind();

                    dt = _bllInventory.GetUnfinishedOrder(strID);

                    store = GridPanel1.GetStore();
                    store.DataSource = dt; store.DataBind();
                }
                catch { }
            }
        }
    }
}
