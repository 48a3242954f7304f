namespace ALSAREL.Site.SiteManagement.WorkCalendar
{
    public partial class Calendar
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidJson;

        protected global::Ext.Net.DateField dfMonth;

        protected global::Ext.Net.Button lastMonth;

        protected global::Ext.Net.Button nextMonth;

        protected global::Ext.Net.GridPanel gpList;

        protected global::Ext.Net.Button btnAutoCal;

        protected global::Ext.Net.Button btnThird;

        protected global::Ext.Net.Store StoreAll;

        protected global::Ext.Net.Model Model1;

        protected global::Ext.Net.ToolbarTextItem ttiWordDays;

        protected global::Ext.Net.ToolbarTextItem ttiRestDays;

        protected global::Ext.Net.Window WinEdit;

        protected global::Ext.Net.TextField txtDate;

        protected global::Ext.Net.ComboBox cbxFlag;

        protected global::Ext.Net.TextField txtRemark;

        protected global::Ext.Net.Button btnSaveDay;
    }
}
