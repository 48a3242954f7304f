namespace ALSAREL.Site.WIS_pad
{
    public partial class Wischecknum
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager ResourceManager;

        protected global::Ext.Net.Hidden hidTask_ID;

        protected global::Ext.Net.TextField check1;

        protected global::Ext.Net.TextField oknum;

        protected global::Ext.Net.TextField ngnum;

        protected global::Ext.Net.TextField pgdid;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::System.Web.UI.HtmlControls.HtmlInputText num;

        protected global::Ext.Net.Panel btnbutton;

        protected global::Ext.Net.Button btnsave;
    }
}
