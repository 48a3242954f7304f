namespace ALSAREL.Site.QMS
{
    public partial class ArrivalQuality
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidRowIdx;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.GridPanel gpnlUnQuality;
        protected global::Ext.Net.Store sreUnQuality;
        protected global::Ext.Net.GroupingSummary GroupingSummary1;
        protected global::Ext.Net.GridView GridView2;
        protected global::Ext.Net.CheckboxSelectionModel CheckboxSelectionModel2;
        protected global::Ext.Net.GridPanel gpnlQuality;
        protected global::Ext.Net.Store sreQuality;
        protected global::Ext.Net.GridView GridView4;
        protected global::Ext.Net.GroupingSummary GroupingSummary2;
        protected global::Ext.Net.Window winDetail;
        protected global::Ext.Net.FormPanel fplDetail;
        protected global::Ext.Net.TextField tfPercent;
        protected global::Ext.Net.TextField tfSeqNo;
        protected global::Ext.Net.TextField tfOrderId;
        protected global::Ext.Net.TextField tfItemId;
        protected global::Ext.Net.TextField tfMaterialName;
        protected global::Ext.Net.TextField tfMaterialId;
        protected global::Ext.Net.TextField tfSpecDscr;
        protected global::Ext.Net.TextField tfTextureDscr;
        protected global::Ext.Net.TextField tfMaterialNum;
        protected global::Ext.Net.TextField tfTestNum;
        protected global::Ext.Net.NumberField nfQualifiedNum;
        protected global::Ext.Net.NumberField nfUnQualifiedNum;
        protected global::Ext.Net.TextArea taUnqualifiedReason;
        protected global::Ext.Net.TextArea taRemark;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Button Button2;
    }
}
