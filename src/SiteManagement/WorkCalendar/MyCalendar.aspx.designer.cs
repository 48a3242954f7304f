namespace ALSAREL.Site.SiteManagement.WorkCalendar
{
    public partial class MyCalendar
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.Hidden hdnJson;

        protected global::Ext.Net.CalendarPanel CalendarPanel1;

        protected global::Ext.Net.Window winContent;

        protected global::Ext.Net.FormPanel fpnlContent;

        protected global::Ext.Net.ComboBox selColor;

        protected global::Ext.Net.Store Store1;

        protected global::Ext.Net.Model Model1;

        protected global::Ext.Net.DateField startdate;

        protected global::Ext.Net.TimeField tfStart;

        protected global::Ext.Net.DateField enddate;

        protected global::Ext.Net.TimeField tfEnd;

        protected global::Ext.Net.Checkbox cbxAllDay;

        protected global::Ext.Net.TextField txtTitle;

        protected global::Ext.Net.TextArea txtRemark;

        protected global::Ext.Net.Hidden hdnId;

        protected global::Ext.Net.Hidden hdnPID;
    }
}
