/*
 * Edits one role's permissions. On the first, non-Ajax load the role ID is taken from the ID
 * request value and kept in a hidden field that every later direct method reads. Three trees take
 * part: a menu permission tree, a list of hierarchy trees, and a role configuration tree for the
 * hierarchy tree picked on the client. The picked tree's ID goes into a second hidden field for
 * SaveNodeTree. A window edits a hierarchy tree's definition, and successful saves write a log
 * entry and have client script refresh the tree list.
 */
using ALSAREL.Component.Tools.DotNetBean;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using System;
using System.Web;
using System.Web.UI;
using Ext.Net;

namespace ALSAREL.Site.SiteManagement.RoleManagement {
    /// <summary>
    /// 角色权限
    /// </summary>
    public partial class RolePermission : PageBase {

        protected void Page_Load(object sender, EventArgs e) {
            if (!X.IsAjaxRequest) {
                // A missing ID makes ToString throw. Because this runs only once, the hidden field
                // is what carries the role ID into later Ajax calls.
                hidRoleId.Text = Request["ID"].ToString();//角色ID
                InitPermissionTree();
                InitNodeTreeList();//层级树
            }
        }

        private void InitPermissionTree() {
            bllRole bll = new bllRole();
            // The business layer fills the tree root in place with this role's permission nodes.
            bll.InitPermissionTree(this.treeNodeConfigList.Root,this.hidRoleId.Text);
        }

        [DirectMethod]
        public bool SaveNode(string strMsg) {
            bllRole bll = new bllRole();
            // strMsg is passed through unchanged, and the log entry is written only when the save
            // succeeds.
            bool result = bll.SaveRoleMenu(strMsg, this.hidRoleId.Text);
            if (result) {
                //写日志
                string ConSysID = "WELVALIA";//系统ID
                string LogType = "角色权限";//日志类型
                // The same operation type is used by the hierarchy-tree permission save.
                int OpType = 102;//操作类型
                string OpContent = "修改数据:" + this.hidRoleId.Text;//操作内容
                WriteLog(ConSysID, LogType, OpType, OpContent);
            }
            return result;
        }

        /// <summary>
        /// Returns the root it filled so RefreshTree can serialize it.
        /// </summary>
        private NodeCollection InitNodeTreeList() {
            bllRole bll = new bllRole();
            bll.InitNodeTreeList(this.treeNodeTree.Root);
            return this.treeNodeTree.Root;
        }

        /// <summary>
        /// Fills the same root as InitNodeTreeList but returns nothing.
        /// </summary>
        private void InitNodeTreeList11() {
            bllRole bll = new bllRole();
            bll.InitNodeTreeList(this.treeNodeTree.Root);
        }


        /// <summary>
        /// 加载角色层级树配置
        /// </summary>
        /// <param name="tree_id"></param>
        [DirectMethod]
        public void GetTreeNode(string tree_id, string tree_name, string tree_content, string root_id, string root_name) {
            // The tree ID is stored first because InitNodeTree reads it back from the hidden
            // field. The old config items are cleared before the new tree is built.
            this.hidTreeId.Text = tree_id;
            string Role = this.hidRoleId.Text;
            this.treeNodeTreeRoleConfig.Items.Clear();
            this.InitNodeTree(tree_content, root_id, root_name, Role);
        }



        private void InitNodeTree(string tree_content, string root_id, string root_name, string role) {
            bllRole bll = new bllRole();
            bll.InitNodeTree(this.treeNodeTreeRoleConfig.Root, tree_content, root_id, root_name, role, this.hidTreeId.Text);
            // UpdateContent sends the panel again so the rebuilt tree reaches the client during
            // this Ajax call.
            this.panelTree.UpdateContent();
        }

        /// <summary>
        /// 保存层级树权限
        /// </summary>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        [DirectMethod]
        public bool SaveNodeTree(string strMsg) {
            bllRole bll = new bllRole();
            // Saves against the current role and the tree last picked through GetTreeNode.
            bool result = bll.SaveAllNodeTree(strMsg, this.hidRoleId.Text, this.hidTreeId.Text);
            if (result) {
                //写日志
                string ConSysID = "WELVALIA";//系统ID
                string LogType = "角色权限";//日志类型
                int OpType = 102;//操作类型
                string OpContent = "修改数据:角色ID" + this.hidRoleId.Text + "；层级树ID" + this.hidTreeId.Text;//操作内容
                WriteLog(ConSysID, LogType, OpType, OpContent);
            }
            return result;
        }

        protected void btnSaveTree_Event(object sender, DirectEventArgs e) {
            // Only a successful save hides the window, shows the message and runs refreshTree; a
            // failed save shows nothing.
            if (SaveFunction()) {
                this.winTree.Hidden = true;
                X.MessageBox.Alert("成功", "<font color='green'>保存成功！</font>").Show();
                X.Js.AddScript("window.refreshTree();");
            }
        }

        protected bool SaveFunction() {
            bool blnOk = false;
            bllRole bllRole = new bllRole();
            WELVALIA_TREE Dl = new WELVALIA_TREE();
            // An empty parent tree ID falls back to 100000.
            Dl.PARENT_TREE_ID = String.IsNullOrEmpty(this.hidParentTreeId.Text) ? "100000" : this.hidParentTreeId.Text;
            Dl.TREE_ID = this.txtTreeId.Text.Trim();//层级树编号，7位主键
            Dl.TREE_NAME = this.txtTreeName.Text.Trim();
            Dl.TREE_CONTENT = this.txtTreeContent.Text;
            // A null combo box value makes ToString throw before decimal.Parse runs.
            Dl.TREE_TYPE = decimal.Parse(this.cbTreeType.Value.ToString());//层级树类型
            Dl.ROOT_ID = this.txtRootId.Text.Trim();//根节点ID
            Dl.ROOT_NAME = this.txtRootName.Text.Trim();
            // Any positive return from SaveTree counts as saved.
            if (bllRole.SaveTree(Dl) > 0) {
                blnOk = true;
            }
            return blnOk;
        }

        [DirectMethod]
        public void EditTree(string strTreeID) {
            bllRole bllRole = new bllRole();
            this.winTree.Hidden = false;
            WELVALIA_TREE Dl = new WELVALIA_TREE();
            Dl = bllRole.GetTreeByTreeId(strTreeID);
            this.txtTreeName.Text = Dl.TREE_NAME;
            this.txtTreeContent.Text = Dl.TREE_CONTENT;
            this.txtRootId.Text = Dl.ROOT_ID;
            this.txtRootName.Text = Dl.ROOT_NAME;
            this.cbTreeType.Value = Dl.TREE_TYPE;
            this.txtTreeId.Text = strTreeID;
            this.hidParentTreeId.Text = Dl.PARENT_TREE_ID;
        }

        [DirectMethod]
        public void DeleteTree(string strTreeID) {
            bllRole bllRole = new bllRole();
            // Only a positive delete count shows the message and refreshes the client tree list.
            if (bllRole.DeleteTreeByTreeId(strTreeID) > 0) {
                X.MessageBox.Alert("删除", "<font color='green'>删除成功！</font>").Show();
                X.Js.AddScript("window.refreshTree();");
            }
        }

        [DirectMethod]
        public string RefreshTree() {
            // Rebuilds the tree list into the page's root and returns it as JSON for the client to
            // apply.
            NodeCollection roots = InitNodeTreeList();
            return roots.ToJson();
        }
    }
}
