namespace ALSAREL.Site.MKM.CustomerManage
{
    public partial class ReceiveAddressEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidCustomerID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlReceiveAddress;
        protected global::Ext.Net.Store sreReceiveAddress;
        protected global::Ext.Net.TextField TextField4;
        protected global::Ext.Net.TextField TextField1;
        protected global::Ext.Net.TextField TextField2;
        protected global::Ext.Net.TextField TextField3;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
