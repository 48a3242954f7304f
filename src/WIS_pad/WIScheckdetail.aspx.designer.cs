namespace ALSAREL.Site.WIS_pad
{
    public partial class WIScheckdetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::System.Web.UI.WebControls.TextBox txtpartno;

        protected global::System.Web.UI.WebControls.TextBox txtpartname;

        protected global::System.Web.UI.WebControls.TextBox txtprocessno;

        protected global::System.Web.UI.WebControls.TextBox txtprocessname;

        protected global::System.Web.UI.WebControls.TextBox txtprobill_id;

        protected global::System.Web.UI.WebControls.TextBox txtpgdid;

        protected global::Ext.Net.GridPanel gpnl;

        protected global::Ext.Net.Store dedetailStore;

        protected global::Ext.Net.TextField resultEnter;

        protected global::Ext.Net.GridView GridView1;

        protected global::Ext.Net.Button BtnSave;

        protected global::Ext.Net.Button BtnCanel;
    }
}
