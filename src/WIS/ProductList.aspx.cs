/*
 * Lists BOM material versions in gpnlItem: only the first, non-Ajax load fills the store from
 * bllMaterial.GetBomMaterialversionList.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS
{
    public partial class ProductList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindProduct();
            }
        }

        public void BindProduct()
        {
            bllMaterial mat = new bllMaterial();
            this.gpnlItem.GetStore().DataSource = mat.GetBomMaterialversionList();
            this.gpnlItem.GetStore().DataBind();
        }

        /// <summary>
        /// Store read handler with an empty body, so Ajax store reads rebind nothing.
        /// </summary>
        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {

        }
    }
}
