namespace ALSAREL.Site.MMS
{
    public partial class TaskShowGantt
    {
        protected global::System.Web.UI.HtmlControls.HtmlTextArea ta;
    }
}
