namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlSparePart;
        protected global::Ext.Net.Hidden hdnAttachmentID;
        protected global::Ext.Net.TextField tfdAttachmentNo;
        protected global::Ext.Net.TextField tfdAttachmentName;
        protected global::Ext.Net.TextField tfdSPEC;
        protected global::Ext.Net.TextField tfdAttachmentDSCR;
        protected global::Ext.Net.TextField tfdTexture;
        protected global::Ext.Net.TextField tfdAssetId;
        protected global::Ext.Net.ComboBox cbxAttachmentType;
        protected global::Ext.Net.NumberField nfdQuota;
        protected global::Ext.Net.NumberField nfdMinInventory;
        protected global::Ext.Net.NumberField nfdSEQ;
        protected global::Ext.Net.DropDownField ddfDevice;
        protected global::Ext.Net.TreePanel tpnlDevice;
        protected global::Ext.Net.TextField tfdFilter;
        protected global::Ext.Net.TextArea txaRemark;
    }
}
