namespace ALSAREL.Site.QMS
{
    public partial class AnalysisEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidAnalysisPID;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlAnalysis;
        protected global::Ext.Net.Panel pnlAnalysis;
        protected global::Ext.Net.TextField tfdAnalysisPId;
        protected global::Ext.Net.TextField tfdAnalysisId;
        protected global::Ext.Net.TextField tfdAnalysisName;
        protected global::Ext.Net.ComboBox cbxAnalysisType;
        protected global::Ext.Net.TextArea txtAnalysisRemark;
        protected global::Ext.Net.GridPanel gpnlItemDetail;
        protected global::Ext.Net.Button btnAddItem;
        protected global::Ext.Net.Button btnDeleteItem;
        protected global::Ext.Net.Store sreItemDetail;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.Window winChoseItem;
        protected global::Ext.Net.GridPanel gpnlChoseItem;
        protected global::Ext.Net.Button btnSelectItem;
        protected global::Ext.Net.Store sreChoseItem;
        protected global::Ext.Net.GridView GridView4;
    }
}
