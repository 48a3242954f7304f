namespace ALSAREL.Site.BOM
{
    public partial class MaterialAttri
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.Button btnQuery;
        protected global::Ext.Net.ComboBox FigureNumber;
        protected global::Ext.Net.ComboBox Standard;
        protected global::Ext.Net.ComboBox Spec1;
        protected global::Ext.Net.ComboBox Spec2;
        protected global::Ext.Net.ComboBox Spec3;
        protected global::Ext.Net.ComboBox Spec4;
        protected global::Ext.Net.ComboBox Spec5;
        protected global::Ext.Net.ComboBox Spec6;
        protected global::Ext.Net.ComboBox Spec7;
        protected global::Ext.Net.ComboBox Spec8;
        protected global::Ext.Net.ComboBox Spec9;
        protected global::Ext.Net.ComboBox Spec10;
        protected global::Ext.Net.ComboBox Texture1;
        protected global::Ext.Net.ComboBox Texture2;
        protected global::Ext.Net.ComboBox Texture3;
        protected global::Ext.Net.ComboBox Texture4;
        protected global::Ext.Net.ComboBox Texture5;
        protected global::Ext.Net.ComboBox Remark;
        protected global::Ext.Net.ComboBox Unit;
        protected global::Ext.Net.NumberField NumNfd;
        protected global::Ext.Net.TextArea RemarkTxa;
    }
}
