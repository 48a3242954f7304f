namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class NoticeAdd
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnId;

        protected global::Ext.Net.Hidden hdnUserValue;

        protected global::Ext.Net.Hidden hdnUserText;

        protected global::Ext.Net.Button btnSave;

        protected global::Ext.Net.TextField txtTitle;

        protected global::Ext.Net.DropDownField ddfManagePerson;

        protected global::Ext.Net.TreePanel tpnlUser;

        protected global::Ext.Net.ComboBox cbType;

        protected global::Ext.Net.ComboBox cbDegree;

        protected global::Ext.Net.HtmlEditor htmlText;

        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
    }
}
