namespace ALSAREL.Site.EAMS.Working
{
    public partial class DeviceStatusChangeApplyDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hidApplyId;
        protected global::Ext.Net.Hidden hidApplyName;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.TextField txtApplyName;
        protected global::Ext.Net.ComboBox cbxOperateType;
        protected global::Ext.Net.TextField txtOperateUser;
        protected global::Ext.Net.DateField txtOperateDate;
        protected global::Ext.Net.NumberField nfCost;
        protected global::Ext.Net.NumberField nfSettlementCycle;
        protected global::Ext.Net.GridPanel gpnlStatusChangeApplyDetail;
        protected global::Ext.Net.Toolbar Toolbar3;
        protected global::Ext.Net.GridView GridView1;
        protected global::Ext.Net.PagingToolbar PagingToolBar1;
    }
}
