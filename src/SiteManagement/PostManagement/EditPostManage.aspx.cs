/*
 * Edits the position whose P_ID comes in the query string, kept in a hidden field for later
 * requests. On a full, non-Ajax load it builds the department tree, checks the nodes for the
 * position's organization rows, and fills the name and description. The tree must be built before
 * LoadEditData, because checking looks nodes up by ID. Saving takes the last checked node as the
 * department and updates the position by P_ID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.SiteManagement.PostManagement {
    public partial class EditPostManage : System.Web.UI.Page {

        private bllPost _bllPost = new bllPost();

        private WELVALIA_POSITION Position = new WELVALIA_POSITION();
        /// <summary>
        /// Department chosen on save, filled from the last checked tree node.
        /// </summary>
        public string deptid;

        protected void Page_Load(object sender, EventArgs e) {
            // Read on every request, Ajax ones included, so the hidden field always matches the
            // URL. A missing P_ID makes ToString throw.
            selectPID.Text = Request.QueryString["P_ID"].ToString();
            // The tree and form are filled only on a full page load, so Ajax events such as the
            // save keep what the user changed on the client.
            if (!X.IsAjaxRequest) {
                loadData();
            }
        }
        //加载数据
        public void loadData() {
            // Order matters: nodes must exist in the tree before LoadEditData can find them by ID
            // and check them.
            LoadOrganizaTree(TreeDepart.Root);
            LoadEditData(selectPID.Text, ref Position);
        }
        //保存
        protected void btnSave_Click(object sender, EventArgs e) {
            string p_id = selectPID.Text;
            //获取选中部门ID
            SubmittedNodeCollection resultd = this.TreeDepart.CheckedNodes;
            // A null collection means nothing was submitted as checked.
            if (resultd == null) {
                X.Msg.Alert("提示", "请选择部门岗位！").Show();
                return;
            }
            // The loop leaves deptid holding the last checked node, so if several are checked only
            // the last is saved. With none checked, nothing is updated and no message appears.
            if (resultd.Count > 0) {
                foreach (Ext.Net.SubmittedNode node in resultd) {
                    deptid = node.NodeID;
                }
                string depsdsc = txtPOSITION_DSCR.Text;
                string posname = txtPOSITION_NAME.Text;
                // Any positive count from UpdatePosition counts as saved. The arguments go in the
                // order ID, description, name, department.
                if (_bllPost.UpdatePosition(p_id,depsdsc,posname,deptid) > 0) {
                    X.MessageBox.Alert("提示", "保存成功！").Show();  
                } else {
                    X.MessageBox.Alert("提示", "保存失败！").Show(); 
                }
            }
           
        }
        #region 树加载
        //树形控件加载部门权限
        private NodeCollection LoadOrganizaTree(NodeCollection nodes) {
            // Clears the root before rebuilding, so a repeat load does not add a second copy of
            // the department nodes.
            this.TreeDepart.Root.Clear();
            bllOrganizaManage bllOrg = new bllOrganizaManage();
            if (nodes == null) {
                nodes = new NodeCollection();
            }
            // Same root ID 100000 as the top-level PARENT_ID that CreateTree matches first.
            Node rootNode = new Node();
            rootNode.NodeID = "100000";
            rootNode.Text = "部门";
            rootNode.Icon = (Icon.Folder);
            rootNode.Expanded = true;
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", "", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", "部门", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", "", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Raw));
            nodes.Add(rootNode);
            List<WELVALIA_ORGANIZATION> li = bllOrg.GetList();
            CreateTree(li, rootNode, "100000", 0);
            return nodes;
        }
        /// <summary>
        /// Builds the children of strRootValue recursively, marking organizations with no children
        /// as leaves. Branches are expanded, so checked departments at any depth are visible when
        /// the form opens.
        /// </summary>
        private void CreateTree(List<WELVALIA_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth) {
            List<WELVALIA_ORGANIZATION> CList = li.FindAll(
                delegate(WELVALIA_ORGANIZATION pm1) {
                    return pm1.PARENT_ID == strRootValue;
                }
            );
            intDepth = intDepth + 1;
            foreach (WELVALIA_ORGANIZATION pm in CList) {
                Node tnChild = new Node();
                string id = pm.ORGANIZATION_ID.ToString();
                string text = pm.ORGANIZATION_NAME.ToString();
                tnChild.Text = text;
                tnChild.NodeID = id;
                tnChild.Checked = false;
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", pm.ORGANIZATION_ID.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", pm.ORGANIZATION_CODE, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", pm.ORGANIZATION_NAME, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", pm.ORGANIZATION_REMARK, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Raw));
                tnChild.CustomAttributes.Add(new ConfigItem("ENABLE", pm.ENABLE.ToString(), ParameterMode.Raw));
                tnRoot.Children.Add(tnChild);
                // Tests only whether this organization has children, to choose between a leaf and
                // a branch.
                List<WELVALIA_ORGANIZATION> li2 = li.FindAll(
                delegate(WELVALIA_ORGANIZATION pm2) {
                    return pm2.PARENT_ID == pm.ORGANIZATION_ID;
                }
            );
                if (li2.Count == 0) {
                    tnChild.Leaf = true;
                    tnChild.Checked = false;
                } else {
                    tnChild.Expanded = true;
                    tnChild.Checked = false;
                    CreateTree(li, tnChild, pm.ORGANIZATION_ID, intDepth);
                }
            }
        }
        #endregion

        #region 加载编辑信息
        //加载编辑信息
        public void LoadEditData(string p_id, ref WELVALIA_POSITION Position) {
            // Each row returned for the P_ID has its ORGANIZATION_ID node checked. The scalar
            // fields are then read from the first row.
            DataTable result = _bllPost.GetOnePositionByID(p_id);
            for (int i = 0; i < result.Rows.Count;i++ ) {
                if (result.Rows.Count != 0) {
                    // GetNodeById must find a node with that ID in the tree just built.
                    this.TreeDepart.GetNodeById(result.Rows[i]["ORGANIZATION_ID"].ToString()).SetChecked(true);
                }
            }
            //P_ID
            string id = result.Rows[0]["P_ID"].ToString();
            string name = result.Rows[0]["POSITION_NAME"].ToString();
            string dsrc = result.Rows[0]["POSITION_DSCR"].ToString();
            // Only the name and description go to the form; the department is shown by the checked
            // tree node.
            txtPOSITION_DSCR.Text = dsrc;
            txtPOSITION_NAME.Text = name;
            string deptid = result.Rows[0]["DEPT_ID"].ToString();
            int seq = Convert.ToInt32(result.Rows[0]["SEQ_NO"]);
            string createname = result.Rows[0]["CREATE_USER"].ToString();
            DateTime createdata = Convert.ToDateTime(result.Rows[0]["CREATE_DATE"]);
        }
        #endregion
    }
}
