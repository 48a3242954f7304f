/*
 * Fills the grid's store either with materials whose INSTOCK_FLAG is 0, when the IsVirtual query
 * key is present, or with the material process list. BindProduct has the store read-event
 * signature, and Page_Load calls it with nulls, since neither argument is read.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using PeltaroWf.Helper;
using Ext.Net;
using System;
using System.Linq;

namespace ALSAREL.Site.BOM
{
    public partial class SelectProcess : PageBase
    {
        bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindProduct(null, null);
            }
        }

        protected void BindProduct(object sender, StoreReadDataEventArgs e)
        {
            // Any value counts here, including an empty one; only the key's presence matters.
            if (Request.QueryString["IsVirtual"] != null)
            {
                this.gpnlProduct.GetStore().DataSource = new ALSAREL.Core.Bussiness.bllMaterial().GetMaterialList().Where(x => x.INSTOCK_FLAG == 0).ToList();
            }
            else
            {
                var list = _bllMaterialProcess.GetMaterialProcessList();
                foreach (var item in list)
                {
                    // Each label becomes "NAME(DSCR)". A process "Weld" with description "Spot"
                    // shows as "Weld(Spot)", and a null description gives "Weld()".
                    item.PROCESS_NAME = item.PROCESS_NAME + "(" + item.PROCESS_DSCR + ")";
                }
                this.gpnlProduct.GetStore().DataSource = list;
            }
            this.gpnlProduct.GetStore().DataBind();
        }
    }
}
