namespace ALSAREL.Site.MMS
{
    public partial class TaskShowSchedule
    {
        protected global::System.Web.UI.HtmlControls.HtmlTextArea ta;
    }
}
