/*
 * Feeds three linked grids on a process-parameter page. listplan shows WIS materials and is bound
 * on the first full load. The materials grid and the process grid refill on store reads using ids
 * that the page holds in the materialid and bomverid hidden fields. InitProduce can also be called
 * from the client as a DirectMethod with a BOM version id, where 0 clears the process grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class ParameterSet : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindData();
                
            }

        }

        #region 私有字段
        /// <summary>
        /// These business objects are created anew with each page instance, so nothing carries over
        /// between requests.
        /// </summary>
        private ALSAREL.Core.Bussiness.bllMaterial _bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
        private ALSAREL.Core.Bussiness.bllprocesscontrol _bllprocesscontrol = new ALSAREL.Core.Bussiness.bllprocesscontrol();
        #endregion
        #region 初始化
        private void BindData()
        {

            var storewppc = this.listplan.GetStore();
            storewppc.DataSource = _bllprocesscontrol.Getwismaterial();
            storewppc.DataBind();


        }
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }
        protected void InitStoreone(object sender, StoreReadDataEventArgs e)
        {
            

            // The materials are read by the id currently in the materialid hidden field, so the
            // client must set it before asking this store to reload.
            var dt = _bllMaterial.GetMaterialList(materialid.Text);
         
            var store2 = this.materialplan.GetStore();
            store2.DataSource = dt;
            store2.DataBind();
        }
        /// <summary>
        /// 工艺
        /// </summary>
        /// <param name="bomverid_2"></param>
        [DirectMethod]
        public void InitProduce(int bomverid_2)
        {
            ALSAREL.Core.Bussiness.bllProcessBill bllprobill = new ALSAREL.Core.Bussiness.bllProcessBill();
            var storeproduce = this.producePlan.GetStore();
            // A zero id binds an empty string, which leaves the process grid empty.
            if (bomverid_2 != 0)
            {
                storeproduce.DataSource = bllprobill.GetProcess(bomverid_2);
            }
            else
            { storeproduce.DataSource = ""; }
            storeproduce.DataBind();
        }
        protected void InitProduce(object sender, StoreReadDataEventArgs e)
        {
            // An empty hidden field skips the reload, and int.Parse throws on text that is not a
            // whole number.
            if (bomverid.Text!="")
            this.InitProduce(int.Parse(bomverid.Text));
        }
        #endregion
    }
}
