namespace ALSAREL.Site.PTM.Manage
{
    public partial class AfterSalesFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
    }
}
