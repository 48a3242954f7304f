/*
 * Lists products for selection in a grid, from bllMarketOrder.GetProductsForSelect. The first full
 * load calls the same handler that later serves store reads, and the handler also copies levelid
 * from the query string into a hidden field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.MKM;

namespace ALSAREL.Site.WIS
{
    public partial class MaterialList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X. IsAjaxRequest)
            {
                // Null arguments are passed because the handler never reads them.
                this.BindProduct(null, null);
            }
        }

        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            // The literal text "null" is turned into an empty levelid.
            levelid.Text = Request.QueryString["levelid"];
            if (levelid.Text == "null")
                levelid.Text = "";
            ALSAREL.Core.Bussiness.MKM.bllMarketOrder binfo = new ALSAREL.Core.Bussiness.MKM.bllMarketOrder();
            this.gpnlProduct.GetStore().DataSource = binfo.GetProductsForSelect();
            this.gpnlProduct.GetStore().DataBind();
        }
    }
}
