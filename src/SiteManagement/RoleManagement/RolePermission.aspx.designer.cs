namespace ALSAREL.Site.SiteManagement.RoleManagement {

    public partial class RolePermission {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::Ext.Net.ResourceManager MainResourceMgr;

        protected global::Ext.Net.Hidden hidRoleId;

        protected global::Ext.Net.Hidden hidTreeId;

        protected global::Ext.Net.Hidden hidParentTreeId;

        protected global::Ext.Net.TreePanel treeNodeConfigList;

        protected global::Ext.Net.TreeStore treeStore;

        protected global::Ext.Net.Model modelPermission;

        protected global::Ext.Net.TreePanel treeNodeTree;

        protected global::Ext.Net.Panel panelTree;

        protected global::Ext.Net.TreePanel treeNodeTreeRoleConfig;

        protected global::Ext.Net.TreeStore treeStore1;

        protected global::Ext.Net.Model model1;

        protected global::Ext.Net.Menu menuRight;

        protected global::Ext.Net.Window winTree;

        protected global::Ext.Net.FormPanel treeForm;

        protected global::Ext.Net.TextField txtTreeId;

        protected global::Ext.Net.TextField txtTreeName;

        protected global::Ext.Net.ComboBox cbTreeType;

        protected global::Ext.Net.TextField txtRootId;

        protected global::Ext.Net.TextField txtRootName;

        protected global::Ext.Net.TextArea txtTreeContent;

        protected global::Ext.Net.Button btnSaveTree;

        protected global::Ext.Net.Button btnCloseTree;
    }
}
