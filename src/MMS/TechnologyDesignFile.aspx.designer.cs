namespace ALSAREL.Site.MMS
{
    public partial class TechnologyDesignFile
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::ALSAREL.Site.UserControls.wucAttachmentUploaderExtend wucAttachmentUploaderExtend;
    }
}
