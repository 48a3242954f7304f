namespace ALSAREL.Site.Hubs
{
    public partial class chatHistoryUser
    {
        protected global::Ext.Net.DateField dfMsg;
        protected global::Ext.Net.Button btnPreviousDate;
        protected global::Ext.Net.Button btnNextDate;
        protected global::Ext.Net.TextField tfMsg;
        protected global::Ext.Net.Button btnSearch;
        protected global::Ext.Net.Panel panelMsg;
    }
}
