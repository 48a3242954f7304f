namespace ALSAREL.Site.MKM.CustomerManage
{
    public partial class CustomerList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidCustomerEditPageID;
        protected global::Ext.Net.Hidden hidReceiveAddressEditPageID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlCustomer;
        protected global::Ext.Net.Store sreCustomer;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
