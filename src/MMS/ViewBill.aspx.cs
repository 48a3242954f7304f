/*
 * Shows the in-stock material bill for one order and material, given as the OrderID and MaterialID
 * query values, scaled to the ordered quantity. It can also export the grid to Excel. InitStore
 * builds the list on the first full load and on each store read. Both Export overloads pass grid
 * JSON to PageBase.LYGridToExcel, one taking it from hidJson and the other from the client call.
 */
namespace ALSAREL.Site.MMS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.MKM;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class ViewBill : Page
    {
        protected HtmlForm form1;
        protected GridPanel gpnl;
        protected GridView GridView;
        protected Hidden hidJson;
        protected ResourceManager MainResourceMgr;
        protected Store Store;

        protected void Export(object sender, EventArgs e)
        {
            PageBase.LYGridToExcel(this.Page, this.hidJson.Value.ToString(), this.gpnl);
        }

        [DirectMethod]
        public void Export(string Json)
        {
            PageBase.LYGridToExcel(this.Page, Json, this.gpnl);
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            string str = base.Request.QueryString["OrderID"];
            string str2 = base.Request.QueryString["MaterialID"];
            bllMaterialProduce produce = new bllMaterialProduce(str2, false, str, null);
            Store store = this.gpnl.GetStore();
            // Keeps rows that are in stock (INSTOCK_FLAG 1) and are either active or new
            // (ACTIVE_FLAG or NEW_FLAG 1).
            List<BomMaterialBill> list = (from x in produce.MaterialBillList
                where ((x.ACTIVE_FLAG == 1M) || (x.NEW_FLAG == 1M)) && (x.INSTOCK_FLAG == 1M)
                select x).ToList<BomMaterialBill>();
            MKM_ORDER_DETAIL detail = new bllMarketOrder().GetDetail(str);
            // Multiplies each per-unit Amount by the ordered MATERIAL_NUM, so 2 per unit with 5
            // ordered gives 10; a null Amount stays null. MATERIAL_NUM must have a value whenever
            // the list has rows, or .Value throws.
            list.ForEach(delegate (BomMaterialBill x) {
                double? amount = x.Amount;
                double num = detail.MATERIAL_NUM.Value;
                x.Amount = amount.HasValue ? new double?(amount.GetValueOrDefault() * num) : null;
            });
            // Rows without a PARENT_MATERIAL_ID are dropped, so only rows under a parent reach the
            // grid.
            list.RemoveAll(x => string.IsNullOrEmpty(x.PARENT_MATERIAL_ID));
            ((StoreBase) store).DataSource = list;
            store.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.InitStore(null, null);
            }
        }
    }
}
