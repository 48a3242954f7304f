/*
 * Shows the material list from bllArchives in the gpnl grid. The grid is loaded on the first,
 * non-Ajax request and again whenever the store reads data.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class UploadArchives : PageBase
    {
        protected HtmlForm form1;
        protected ResourceManager MainResourceMgr;
        protected GridPanel gpnl;
        protected Store Store;
        protected GridView GridView;

        private void BindData()
        {
            bllArchives archives = new bllArchives();
            // Only materials whose resource description is "自制" and whose type description is "成品"
            // or "半成品" are kept. Every other combination is filtered out before binding.
            this.gpnl.GetStore().DataSource = archives.GetMaterialList().Where(x => x.MATERIAL_RESOURCE_DSCR == "自制" && (x.MATERIAL_TYPE_DSCR == "成品"||x.MATERIAL_TYPE_DSCR=="半成品"));
            this.gpnl.GetStore().DataBind();
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            this.BindData();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindData();
            }
        }
    }
}
