namespace ALSAREL.Site.CS
{
    public partial class INVENTORY_outnum
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Panel GridPanel1;

        protected global::Ext.Net.TextField materid;

        protected global::Ext.Net.TextField matername;

        protected global::Ext.Net.TextField texturedscr;

        protected global::Ext.Net.TextField specdscr;

        protected global::Ext.Net.DateField RKDate1;

        protected global::Ext.Net.DateField RKDate2;

        protected global::Ext.Net.GridPanel dqkc;

        protected global::Ext.Net.GridView GridView1;
    }
}
