/*
 * Fills the product grid from bllInvoice.GetMaterialByType(3) each time its store reads; the page
 * load itself does nothing.
 */
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Core.Bussiness;
using System;
using System.Data;

namespace ALSAREL.Site.FMS
{
    public partial class Para : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Binds the returned DataTable to the grid's store as it comes.
        /// </summary>
        protected void LoadProductList(object sender, StoreReadDataEventArgs e)
        {
            bllInvoice bllInvoice = new bllInvoice();
            DataTable dt = bllInvoice.GetMaterialByType(3);
            Store mainStore = this.gpnlProductList.GetStore();
            mainStore.DataSource = dt;
            mainStore.DataBind();
        }
    }
}
