namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class InspectDeptEdit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected global::Ext.Net.FormPanel fpnlInspectDept;
        protected global::Ext.Net.Panel pnlInspectDept;
        protected global::Ext.Net.TextField tfdDeptId;
        protected global::Ext.Net.TextField tfdDeptName;
        protected global::Ext.Net.TextField tfdDeptDscr;
        protected global::Ext.Net.TextField tfdSeqNo;
    }
}
