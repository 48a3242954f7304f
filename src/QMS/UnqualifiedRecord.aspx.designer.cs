namespace ALSAREL.Site.QMS
{
    public partial class UnqualifiedRecord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidTestId;
        protected global::Ext.Net.Hidden hidBodyId;
        protected global::Ext.Net.Hidden hidSHOPCD;
        protected global::Ext.Net.Hidden hidAnalysisName;
        protected global::Ext.Net.Hidden hidOldAnalysis;
        protected global::Ext.Net.Hidden hidHincd;
        protected global::Ext.Net.Hidden hidType;
        protected global::Ext.Net.FormPanel ResultForm;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.Button btnCompleteAllTest;
        protected global::Ext.Net.Button btnCompleteAllTest1;
        protected global::Ext.Net.Button btnCompleteAllTest2;
        protected global::Ext.Net.DateField dtFinishDate;
        protected global::Ext.Net.ComboBox cmbTyp;
        protected global::Ext.Net.Panel Panel1;
        protected global::Ext.Net.DisplayField disOrderId;
        protected global::Ext.Net.DisplayField disLEVEL_TYPE;
        protected global::Ext.Net.Panel Panel2;
        protected global::Ext.Net.DisplayField disHINCD;
        protected global::Ext.Net.DisplayField disARRIVE_NUM;
        protected global::Ext.Net.Panel Panel3;
        protected global::Ext.Net.DisplayField disHINMEI;
        protected global::Ext.Net.Panel pSummary;
        protected global::Ext.Net.Panel pCell;
        protected global::Ext.Net.Toolbar Toolbar2;
        protected global::Ext.Net.Button btnAddBadBody;
        protected global::Ext.Net.Button btnSaveBadInfo;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.GridPanel GridBodyInfo;
        protected global::Ext.Net.ImageCommandColumn cmdDelete;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.PagingToolbar PagingToolBar2;
        protected global::Ext.Net.GridPanel GridBadInfo;
        protected global::Ext.Net.GridView GridView5;
        protected global::Ext.Net.Panel pHincd;
        protected global::Ext.Net.Toolbar Toolbar4;
        protected global::Ext.Net.ComboBox cmbType;
        protected global::Ext.Net.ComboBox cmbBodyId;
        protected global::Ext.Net.Button btnSaveBadHincd;
        protected global::Ext.Net.Button Button2;
        protected global::Ext.Net.GridPanel GridBadHincd;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.GridPanel GridHincdBadItem;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.Window WinBodyAdd;
        protected global::Ext.Net.GridPanel GridTestBody;
        protected global::Ext.Net.Toolbar Toolbar1;
        protected global::Ext.Net.Button btnSaveBadBody;
        protected global::Ext.Net.GridView GridView1;
    }
}
