namespace ALSAREL.Site.WIS
{
    public partial class ParameterSetting
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden probillid;
        protected global::Ext.Net.GridPanel listplan;
        protected global::Ext.Net.Label label1;
        protected global::Ext.Net.Label label2;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.ComboBox cbxname;
        protected global::Ext.Net.TextField valuetxtf;
        protected global::Ext.Net.ComboBox cbxMaterialUnit;
        protected global::Ext.Net.GridView GridView1;
    }
}
