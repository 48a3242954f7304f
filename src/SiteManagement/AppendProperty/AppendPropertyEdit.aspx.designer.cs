namespace ALSAREL.Site.SiteManagement.AppendProperty
{
    public partial class AppendPropertyEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.TextField Property_ID;

        protected global::Ext.Net.TextField Property_Name;

        protected global::Ext.Net.ComboBox Property_Control_Type;

        protected global::Ext.Net.ComboBox Property_Control_Validator;

        protected global::Ext.Net.TextField Property_Control_DataSource;
    }
}
