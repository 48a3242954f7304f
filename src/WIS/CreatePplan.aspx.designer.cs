namespace ALSAREL.Site.WIS
{
    public partial class CreatePplan
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager PplanEditManager;
        protected global::Ext.Net.Hidden levelid;
        protected global::Ext.Net.Panel Panel;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.TextField pplan_code;
        protected global::Ext.Net.ComboBox material_id;
        protected global::Ext.Net.TextField current_num;
        protected global::Ext.Net.TextField material_name;
        protected global::Ext.Net.TextField material_spec_dscr;
        protected global::Ext.Net.TextField material_type;
        protected global::Ext.Net.DateField pplan_start;
        protected global::Ext.Net.DateField pplan_complete;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.TextField order_code;
        protected global::Ext.Net.TextField pplan_num;
        protected global::Ext.Net.TextField material_unit;
        protected global::Ext.Net.TextField material_dscr;
        protected global::Ext.Net.TextField material_sort;
        protected global::Ext.Net.Panel Panenote;
        protected global::Ext.Net.TextArea txtnotes;
        protected global::Ext.Net.Button EditUserInfo;
        protected global::Ext.Net.Button EditCanle;
    }
}
