namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceStateManagement
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
