namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {

    public partial class PersonalLog {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
