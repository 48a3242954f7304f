namespace ALSAREL.Site.WIS
{
    public partial class QualityInspectionEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager QualityInspectionEditManager;
        protected global::Ext.Net.Hidden IsEdit;
        protected global::Ext.Net.FormPanel QualityInspectionEditPanel;
        protected global::Ext.Net.TextField txtTypecode;
        protected global::Ext.Net.TextArea txtTypename;
        protected global::Ext.Net.Button BtnEditQualityInspection;
        protected global::Ext.Net.Button CanelSave;
    }
}
