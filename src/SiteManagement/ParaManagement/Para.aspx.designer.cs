namespace ALSAREL.Site.SiteManagement.ParaManagement
{
    public partial class Para
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnTableId;
        protected global::Ext.Net.Hidden hdnColId;
        protected global::Ext.Net.Hidden hdnTableName;
        protected global::Ext.Net.Hidden hdnColName;
        protected global::Ext.Net.Hidden hdnJsonDetail;
        protected global::Ext.Net.TreePanel tpnlDictionary;
        protected global::Ext.Net.Button btnAddPlan;
        protected global::Ext.Net.Button btnEditPlan;
        protected global::Ext.Net.Button btnDeletePlan;
        protected global::Ext.Net.GridPanel gpnlDictionary;
        protected global::Ext.Net.Store storeDictionary;
        protected global::Ext.Net.Store storeParas;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.Store storeFlow;
        protected global::Ext.Net.Store sreFlowList;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.Hidden hdnDictionaryId;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
