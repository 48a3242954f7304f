/*
 * Fills the product grid on this material-picking page from one of three sources, chosen by
 * query-string values. BindProduct runs once on the first full page load and again on every store
 * read, so the grid can refresh over AJAX. When flag is "1" it loads BOM rows for a BOM version
 * and material. Otherwise it loads the material list, filtered when type is set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness.MKM;
using System.Web.DynamicData;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.WIS
{
    public partial class MaterialInList :   PageBase
    {
        private string type;

        /// <summary>
        /// Only the first full request binds here; later AJAX store reads come through the handler
        /// that takes StoreReadDataEventArgs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            if (!X.IsAjaxRequest) {
                BindProduct();
            }
        }

        public void BindProduct() {
            ALSAREL.Core.Bussiness.MKM.bllMarketOrder binfo = new ALSAREL.Core.Bussiness.MKM.bllMarketOrder();
            ALSAREL.Core.Bussiness.bllMaterial _bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
            ALSAREL.Core.Bussiness.bllBomVersin _bllbommill = new ALSAREL.Core.Bussiness.bllBomVersin();
            DataTable dt;
            String flag = Request.QueryString["flag"];

            // The hidden field keeps levelid for the client, and the literal text "null" is stored
            // as an empty string.
            levelid.Text = Request.QueryString["levelid"];
            if (levelid.Text == "null")
                levelid.Text = "";


            if (flag == "1") //用于一次工艺
            {
                String bomverid = Request.QueryString["bomverid"];
                string materialid = Request.QueryString["materialid"];

                // dt0 is used only for its row count. With no rows, data is read by material alone
                // through GetWisBombill_2; otherwise it is read by both ids through
                // GetVWisBombillFromAddbill.
                DataTable dt0 = _bllbommill.GetWisBombill_1(bomverid, materialid);
                if (dt0.Rows.Count == 0)
                    dt = _bllbommill.GetWisBombill_2(materialid);
                else
                    dt = _bllbommill.GetVWisBombillFromAddbill(bomverid, materialid);

                this.gpnlProduct.GetStore().DataSource = dt;
            }
            else {
                // With type null, the unfiltered GetMaterialList is used.
                if (type != null)
                {
                    this.gpnlProduct.GetStore().DataSource = _bllMaterial.GetMaterialListbytype(type);

                }
                else {
                    this.gpnlProduct.GetStore().DataSource = _bllMaterial.GetMaterialList();
                }
            }

            // This runs after every branch, so whichever source was chosen is pushed to the client
            // grid.
            this.gpnlProduct.GetStore().DataBind();
        }
        /// <summary>
        /// A store read handler that ignores its arguments and rebuilds the grid from the current
        /// query string.
        /// </summary>
        protected void BindProduct(object sender, StoreReadDataEventArgs e) {
            BindProduct();
        }

    }
}
