/*
 * Fills the gpnlItem grid with the BOM material version list from bllMaterial. This happens only
 * on the first, non-Ajax load, so later Ajax calls keep the grid's data without querying again.
 */
using System;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS
{
    public partial class BomMaterialVersionList : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                BindProduct();
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void BindProduct()
        {
            bllMaterial bllMaterial = new bllMaterial();
            this.gpnlItem.GetStore().DataSource = bllMaterial.GetBomMaterialversionList();
            this.gpnlItem.GetStore().DataBind();
        }
        /// <summary>
        /// 页面加载数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BindProduct(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
           
        }

    }
}
