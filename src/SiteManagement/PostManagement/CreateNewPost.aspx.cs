/*
 * Creates a new position under one department. Every load rebuilds the department tree from the
 * full organization list, hanging organizations under a fixed root by matching PARENT_ID. On save,
 * the checked tree nodes give the department, and at most one may be checked. The new position
 * gets a fresh GUID, the entered name and description, the creating user, the current time, and a
 * sequence number one above the current position count.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Web.Services;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Component.Tools.DotNetCode;
using System.Data;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.SiteManagement.PostManagement {
    public partial class CreateNewPost : System.Web.UI.Page {
        /// <summary>
        /// Post类型
        /// </summary>
        private bllPost _bllPost = new bllPost();
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e) {
            // Runs on every request, not only the first, so the tree is rebuilt from the
            // organization list each time.
            LoadOrganizaTree(TreeDepart.Root);
        }
        #endregion
        #region 保存
        protected void btnSave_Click(object sender, EventArgs e) {
            WELVALIA_POSITION createPosition = new WELVALIA_POSITION();
            //获取选中部门名称
            string strDeptName = "";
            string strDeptId = "";
            // CheckedNodes holds the nodes the client submitted as checked; null is treated as
            // nothing selected.
            SubmittedNodeCollection resultd = this.TreeDepart.CheckedNodes;
            if (resultd == null) {
                X.Msg.Alert("提示", "请选择部门岗位").Show();
                return;
            }
            //判断创建岗位及该岗位所属部门
            List<string> strDept = new List<string>();
            // Each checked node overwrites the ID and name, so with exactly one checked they hold
            // that node. The list counts how many were checked.
            foreach (Ext.Net.SubmittedNode node in resultd) {
                if (node.Checked == true) {
                    strDeptId = node.NodeID;
                    strDeptName = node.Text;
                    strDept.Add(strDeptId);
                }
            }
            // More than one checked department is refused. Zero checked passes this test, leaving
            // strDeptId as an empty string.
            if (strDept.Count > 1) {
                X.Msg.Alert("提示", "不能同时添加一个岗位到不同的部门").Show();
                return;
            }
            //获取加密ID
            createPosition.P_ID = CommonHelper.GetGuid;
            createPosition.POSITION_NAME = txtPOSITION_NAME.Text;
            createPosition.POSITION_DSCR = txtPOSITION_DSCR.Text;
            createPosition.DEPT_ID = strDeptId;
            // The sequence number is the row count of existing positions plus one; for example, 12
            // rows gives 13.
            createPosition.SEQ_NO = getPosition() + 1;
            createPosition.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            createPosition.CREATE_DATE = DateTime.Now;
            // Only a return of -100 is reported as failure; every other value is shown as saved.
            if (_bllPost.InsertPOSITION(createPosition) != -100) {
                X.Msg.Alert("提示", "保存成功！").Show();
            } else {
                X.Msg.Alert("提示", "保存失败！").Show();
            }
        }
        #endregion
        #region 树加载
        /// <summary>
        /// Adds a root with ID 100000 to the given collection, creating the collection if it is
        /// null, and builds the organization hierarchy below it. Top-level organizations are those
        /// whose PARENT_ID equals that root ID.
        /// </summary>
        private NodeCollection LoadOrganizaTree(NodeCollection nodes) {
            bllOrganizaManage bllOrg = new bllOrganizaManage();
            if (nodes == null) {
                nodes = new NodeCollection();
            }
            Node rootNode = new Node();
            rootNode.NodeID = "100000";
            rootNode.Text = "部门";
            rootNode.Icon = (Icon.Folder);
            rootNode.Expanded = true;
            // Raw attributes reach the client as unquoted script values and Value ones as strings.
            // IDs, SEQ and ENABLE go raw; the code, name and remark go as strings. The root
            // carries the same set of attributes as every child node.
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", "", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", "部门", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", "", ParameterMode.Value));
            rootNode.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Raw));
            rootNode.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Raw));
            nodes.Add(rootNode);
            List<WELVALIA_ORGANIZATION> li = bllOrg.GetList();
            // Depth starts at 0. CreateTree adds one per level but only passes it on.
            CreateTree(li, rootNode, "100000", 0);
            return nodes;
        }

        /// <summary>
        /// 创建树
        /// </summary>
        /// <param name="li">所有的权限数据</param>
        /// <param name="tnRoot">父节点</param>
        /// <param name="strRootValue">父节点值</param>
        /// <param name="intDepth">展开等级</param>
        private void CreateTree(List<WELVALIA_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth) {
            // Finds the direct children of strRootValue, adds an unchecked checkbox node for each,
            // and recurses into any child that has children of its own. Each level scans the whole
            // list, so the PARENT_ID links must not form a cycle; the recursion tracks no visited
            // nodes.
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
                // This second scan only tests whether the organization has children, which decides
                // between a leaf and an expandable branch.
                List<WELVALIA_ORGANIZATION> li2 = li.FindAll(
                delegate(WELVALIA_ORGANIZATION pm2) {
                    return pm2.PARENT_ID == pm.ORGANIZATION_ID;
                }
            );
                if (li2.Count == 0) {
                    tnChild.Leaf = true;
                    tnChild.Checked = false;
                } else {
                    // Branches start collapsed in this tree, so users open departments level by
                    // level.
                    tnChild.Expanded = false;
                    tnChild.Checked = false;
                    CreateTree(li, tnChild, pm.ORGANIZATION_ID, intDepth);
                }
            }
        }
        #endregion
       

        #region 获取岗位序列
        /// <summary>
        /// Counts every row that GetPOSITION returns. The save uses this count plus one as SEQ_NO.
        /// </summary>
        public int getPosition() {
            DataTable result = _bllPost.GetPOSITION();
            return result.Rows.Count;
        }
        #endregion
    }
}
