/*
 * Builds a checkable tree of next-step workflow activities and their users, and sends the user's
 * checked choices back to the parent page as one string. On the first non-Ajax load, and on each
 * client call to the direct method, refleshtpnlUser loads a flat list of records into ztreeModel
 * for the ProcessGUID and ActivityGUID query values. InitUserTree then replaces the panel's nodes
 * with one synthetic root, and CreateUserTree attaches children recursively by matching each
 * record's pId to a parent id. ztreeModel must be filled before InitUserTree runs, because the
 * recursion reads it. When the button event fires, the checked nodes become a pId*id*name list.
 */
using Ext.Net;
using System;
using System.Linq;

namespace ALSAREL.Site.BOM
{
    public partial class SelectNextStepUsers : PageBase
    {
        #region "变量集"

        /// <summary>
        /// Flat id/pId/name records shared by refleshtpnlUser and CreateUserTree; it lives for one
        /// page instance and is filled only by refleshtpnlUser.
        /// </summary>
        System.Collections.Generic.List<PeltaroWf.Helper.Entity.ZtreeModel> ztreeModel;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                refleshtpnlUser();
            }
        }

        [DirectMethod]
        public string refleshtpnlUser()
        {
            ztreeModel = PeltaroWf.Helper.TreeHelper.GetNextActivityTreeByActivityGUID(Request.QueryString["ProcessGUID"], Request.QueryString["ActivityGUID"], null);
            NodeCollection nodes = InitUserTree(tpnlUser.Root);
            // The tree is returned as JSON so the client can rebuild the panel from the Ajax
            // result.
            return nodes.ToJson();
        }

        /// <summary>
        /// 构建Ext.Net用户树
        /// </summary>
        /// <returns></returns>
        public NodeCollection InitUserTree(NodeCollection nodes)
        { 
            if (nodes == null) nodes = new NodeCollection();
            Node root = new Node();
           

            root.NodeID ="0";
            root.Text = "包括多节点下的所有用户";
            root.Expanded = true;
            root.Icon = Icon.FolderGo;
            root.Checked = false;

            root.CustomAttributes.Add(new ConfigItem("name", root.Text));
            root.CustomAttributes.Add(new ConfigItem("id", root.NodeID));
            root.CustomAttributes.Add(new ConfigItem("pId", ""));
            // Clearing first keeps a repeated refresh from stacking a second root.
            nodes.Clear();
            nodes.Add(root);
             
            // Top-level records are those whose pId is "0", the root's NodeID.
            CreateUserTree(root, root.NodeID, 0);

            return nodes;
        }

        /// <summary>
        /// 创建树数据的根节点（递归）
        /// </summary>
        /// <param name="rootValue"></param>
        /// <returns></returns>
        private void CreateUserTree(Node root, string rootValue, int intDepth)
        {
            intDepth = intDepth + 1;

            //用LINQ取子节点
            System.Collections.Generic.List<PeltaroWf.Helper.Entity.ZtreeModel> sub = ztreeModel.Where(x => x.pId == rootValue).ToList();

            foreach (PeltaroWf.Helper.Entity.ZtreeModel item in sub)
            {
                Node root1 = new Node();
               
                // The "#" plus GUID suffix keeps node IDs unique when one record id appears under
                // several parents; btnSelectUser splits on '#' to recover it, so "u01#3f2a..."
                // gives "u01".
                root1.NodeID = item.id + "#"+Guid.NewGuid().ToString();
                root1.Text = item.name;
                root1.Checked = false;

                root1.CustomAttributes.Add(new ConfigItem("name", root1.Text));
                root1.CustomAttributes.Add(new ConfigItem("id", root1.NodeID));
                // pId holds the parent's raw record id, not its suffixed NodeID, so the result
                // string refers to the activity's own id.
                root1.CustomAttributes.Add(new ConfigItem("pId", item.pId));

                root.Children.Add(root1);
               
                //用LINQ取子节点
                System.Collections.Generic.List<PeltaroWf.Helper.Entity.ZtreeModel> subChild = ztreeModel.Where(y => y.pId == item.id).ToList();

                // A record with no children becomes a leaf user node; any other record becomes an
                // expanded folder, and the recursion continues below it.
                if (subChild.Count == 0)
                {
                    root1.Icon = Icon.User;
                    root1.Leaf = true;
                }
                else
                {
                    root1.Icon = Icon.FolderGo;
                    root1.Leaf = false;
                    root1.Expanded = true;

                    //递归
                    CreateUserTree(root1, item.id,intDepth);
                }
            }
 
        }

        /// <summary>
        /// 选定当前用户
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelectUser_Event(object sender, DirectEventArgs e)
        {
            // Collects the selection, which is later passed to RefleshParent as a quoted,
            // JavaScript-escaped string.
            System.Text.StringBuilder strAuditUser = new System.Text.StringBuilder();

            if (this.tpnlUser.CheckedNodes == null)
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要编辑的行！");
                return;
            }

            // j marks whether any entry has been appended yet, so the first entry gets no
            // separator.
            int j = 0;
            for (int i = 0; i < this.tpnlUser.CheckedNodes.Count; i++)
            {   
                string txt = this.tpnlUser.CheckedNodes[i].Attributes["name"].ToString();
                string val = this.tpnlUser.CheckedNodes[i].NodeID.ToString().Split('#')[0];
                string pid = this.tpnlUser.CheckedNodes[i].Attributes["pId"].ToString();
                        
                // Nodes with pId "0" or "" are skipped, which drops the root and its direct
                // children, so only deeper nodes are reported.
                if (pid == "0" || pid == "") { }
                else
                {
                    if (j == 0)
                    {
                        strAuditUser.Append(pid + "*" + val + "*" + txt);
                        j = j + 1;
                    }
                    else
                    {
                        // The separator is "+" when the node shares its pId with the checked node
                        // just before it in the list, and "," otherwise; checked users A and B
                        // under act1 and C under act2 give "act1*A*a+act1*B*b,act2*C*c".
                        if (this.tpnlUser.CheckedNodes[i].Attributes["pId"].ToString() == this.tpnlUser.CheckedNodes[i-1].Attributes["pId"].ToString())
                        {
                            strAuditUser.Append("+" + pid + "*" + val + "*" + txt);
                        }
                        else
                        {
                            strAuditUser.Append("," + pid + "*" + val + "*" + txt);
                        }
                    }
                }
            }

            //向节点编辑页面增加换行
            X.AddScript("RefleshParent(" + System.Web.HttpUtility.JavaScriptStringEncode(strAuditUser.ToString(), true) + ")");
        }

    }
}
