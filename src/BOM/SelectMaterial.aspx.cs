/*
 * Fills the product grid's store from one of two sources. When the IsVirtual query key is present,
 * it uses materials whose INSTOCK_FLAG is 0; otherwise it uses the accessory list from the
 * market-order layer. BindProduct has the store read-event signature, and Page_Load passes nulls
 * because neither argument is read.
 */
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Linq;

namespace ALSAREL.Site.BOM
{
    public partial class SelectMaterial : PageBase
    {
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindProduct(null, null);
            }
        }

        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            // Only the key's presence is checked, so "?IsVirtual=" and "?IsVirtual=0" both take
            // this branch.
            if (Request.QueryString["IsVirtual"]!=null)
            {
                this.gpnlProduct.GetStore().DataSource = new ALSAREL.Core.Bussiness.bllMaterial().GetMaterialList().Where(x => x.INSTOCK_FLAG == 0).ToList();
            }
            else
            {
                this.gpnlProduct.GetStore().DataSource = _bllMarketOrder.GetAccessoriesForSelect();
            }
            this.gpnlProduct.GetStore().DataBind();
        }
    }
}
