namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {

    public partial class PersonalInfo {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
