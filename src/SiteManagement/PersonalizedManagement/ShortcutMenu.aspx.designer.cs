namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {

    public partial class ShortcutMenu {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
