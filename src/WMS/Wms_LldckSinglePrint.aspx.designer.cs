namespace ALSAREL.Site.WMS
{
    public partial class Wms_LldckSinglePrint
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::FastReport.Web.WebReport WebReport1;
    }
}
