namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public partial class ButtonForm
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hidPageControlId;
        protected global::Ext.Net.Hidden hidIconName;
        protected global::Ext.Net.FormPanel frmPageControl;
        protected global::Ext.Net.TextField txtButtonName;
        protected global::Ext.Net.TextField txtButtonCode;
        protected global::Ext.Net.SelectBox sbxButtonPosition;
        protected global::System.Web.UI.HtmlControls.HtmlImage images;
        protected global::Ext.Net.Label lblName;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.NumberField nfldButtonSeq;
        protected global::Ext.Net.TextField txtButtonAction;
        protected global::Ext.Net.TextField txtButtonRemark;
    }
}
