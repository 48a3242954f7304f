namespace ALSAREL.Site.CS
{
    public partial class MarketOrderDocs
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
    }
}
