namespace ALSAREL.Site.MMS
{
    public partial class TaskGantt
    {
        protected global::System.Web.UI.HtmlControls.HtmlTextArea ta;
    }
}
