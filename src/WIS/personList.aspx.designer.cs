namespace ALSAREL.Site.WIS
{
    public partial class personList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden personid;
        protected global::Ext.Net.Hidden personListRegister;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.TreePanel treePanelDepart;
        protected global::Ext.Net.GridPanel person;
        protected global::Ext.Net.Store personStore;
        protected global::Ext.Net.GridView GridView;
    }
}
