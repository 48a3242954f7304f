namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {

    public partial class PersonalTask {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Store sreTask;
    }
}
