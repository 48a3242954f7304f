namespace ALSAREL.Site.WIS
{
    public partial class WisEditTaskDetail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden CurrentMaterialID;
        protected global::Ext.Net.Hidden BomMaterialId;
        protected global::Ext.Net.Hidden BomMaterialIds;
        protected global::Ext.Net.Hidden BomversionId;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.FormPanel fpnlZP;
        protected global::Ext.Net.TextField tfdSingleNumNew;
        protected global::Ext.Net.TextField tfdZPuser;
        protected global::Ext.Net.TextField tfdZPuserId;
        protected global::Ext.Net.TextField tfdZPeamsId;
        protected global::Ext.Net.TextField tfdZPeams;
        protected global::Ext.Net.Button Button1;
        protected global::Ext.Net.Window winZPuserSelect;
        protected global::Ext.Net.GridPanel gpnlZPuser;
        protected global::Ext.Net.GridView GridView3;
        protected global::Ext.Net.Window winZPeamsSelect;
        protected global::Ext.Net.GridPanel gpnlZPeams;
        protected global::Ext.Net.GridView GridView1;
    }
}
