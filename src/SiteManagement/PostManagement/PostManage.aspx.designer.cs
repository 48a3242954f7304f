namespace ALSAREL.Site.SiteManagement.PostManagement {

    public partial class PostManage {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager ResourceManager1;

        protected global::Ext.Net.Viewport Viewport1;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.GridPanel GrplPost;

        protected global::Ext.Net.Store StorePost;
    }
}
