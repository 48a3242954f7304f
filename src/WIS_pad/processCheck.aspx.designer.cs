namespace ALSAREL.Site.WIS_pad
{
    public partial class processCheck
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager ResourceManager1;
        protected global::Ext.Net.GridPanel gpnl;
        protected global::Ext.Net.Store Store2;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Panel pnl;
        protected global::Ext.Net.GridPanel gpnl2;
        protected global::Ext.Net.Store Store1;
        protected global::Ext.Net.RowNumbererColumn RowNumbererColumn1;
        protected global::Ext.Net.GridPanel gpnl3;
        protected global::Ext.Net.Store Store;
        protected global::Ext.Net.RowNumbererColumn countid;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.Window EditWindow;
        protected global::Ext.Net.FormPanel FormPanel1;
        protected global::Ext.Net.TextField bgng_id;
        protected global::Ext.Net.ComboBox check_result;
        protected global::Ext.Net.ComboBox reason;
        protected global::Ext.Net.TextField num;
        protected global::Ext.Net.Button saveButton;
    }
}
