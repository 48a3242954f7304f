namespace ALSAREL.Site.BOM
{
    public partial class MaterialSpecEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.FormPanel fpnl;
        protected global::Ext.Net.TextField tfdPID;
        protected global::Ext.Net.TextField tfdMaterialID;
        protected global::Ext.Net.TextField tfdSpecID;
        protected global::Ext.Net.TextField tfdSpecName;
        protected global::Ext.Net.TextField tfdSpecDscr;
        protected global::Ext.Net.NumberField tfdSeqNO;
        protected global::Ext.Net.TextField tfdRemark;
        protected global::Ext.Net.Button btnSave;
        protected global::Ext.Net.Button btnCancle;
    }
}
