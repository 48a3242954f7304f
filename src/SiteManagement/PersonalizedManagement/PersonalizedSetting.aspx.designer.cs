namespace ALSAREL.Site.SiteManagement.PersonalizedManagement {

    public partial class PersonalizedSetting {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;

        protected global::Ext.Net.SelectBox sbxMenuStyle;

        protected global::Ext.Net.SelectBox sbxTheme;
    }
}
