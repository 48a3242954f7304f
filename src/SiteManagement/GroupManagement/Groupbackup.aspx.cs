/*
 * Shows all user groups as a tree under a fixed root with ID 100000 and handles delete, enable
 * toggle, refresh and drag reordering through direct methods. InitTree adds the root to a given or
 * new collection, loads every group once, and calls CreateTree. CreateTree recursively attaches
 * each group under its parent by matching PARENT_ID and marks groups with no children as leaves.
 * Each node carries its group's fields as custom attributes. The refresh methods build a new
 * collection and return it as JSON; the first page load and the node-load store handler fill the
 * tree's own root.
 */
using System;
using System.Collections.Generic;
using System.Web;

using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI ;
using ALSAREL.Component.Tools.DotNetCode;

using ALSAREL.Core.Bussiness ;
using ALSAREL.Core.Model ;

namespace ALSAREL.Site.SiteManagement.GroupManagement
{
    public partial class Group : PageBase
    {
        /// <summary>
        /// 用户组业务逻辑
        /// </summary>
        bllGroupManage _bllGroupManage = new bllGroupManage();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only full loads fill the root; later rebuilds go through RefreshMenu, RefreshTree or
            // the store handler.
            if (!X.IsAjaxRequest)
            {
                this.InitTree(this.treeGroup.Root);
            }
        }
        [DirectMethod]
        public void DeleteGroup(string usergroup_id)
        {
            // Only a positive count logs the delete and runs the client script that redraws the
            // tree; otherwise nothing is shown.
            if (_bllGroupManage.DelUserGroup(usergroup_id) > 0)
            {
                string appNo = "WELVALIA";
                string funName = "用户组管理";
                int operateType = (int)LogHelper.OperateType.DeleteGroup;
                string operateCont = "删除数据:" + usergroup_id;
                WriteLog(appNo, funName, operateType, operateCont);

                X.Js.AddScript("refreshTree(App.treeGroup);");
            }
        }
        [DirectMethod]
        public void EnableChange(string USERGROUP_ID, bool Enable)
        {
            WELVALIA_USERGROUP groupinfo = new WELVALIA_USERGROUP();
            // Only the key and the flag are set: 1 for enabled, 0 for disabled.
            groupinfo.ENABLE = (Enable ? 1 : 0);
            groupinfo.USERGROUP_ID = USERGROUP_ID;
            _bllGroupManage.ChangeStatus(groupinfo);
        }
        /// <summary>
        /// 刷新树结构
        /// </summary>
        [DirectMethod]
        public string RefreshMenu()
        {
            // Passing null gives a new collection and leaves the page tree untouched.
            NodeCollection listNodes = InitTree(null);
            return listNodes.ToJson();
        }
        /// <summary>
        /// 生成树形菜单
        /// </summary>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            if (nodes == null)
                nodes = new NodeCollection();
            Node tnRoot = new Node();
            // Top-level groups store 100000 as PARENT_ID, which is why CreateTree starts from this
            // value; the root uses it as both its own ID and its parent.
            tnRoot.NodeID = "100000";
            tnRoot.Text = "系统用户组";
            tnRoot.Icon = Icon.Application;
            tnRoot.Expanded = true;
            tnRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", "100000", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", "系统用户组", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Value));
            // The root gets the same attribute set as real groups, so every node exposes the same
            // fields.
            tnRoot.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Value));

            nodes.Add(tnRoot);
            List<WELVALIA_USERGROUP> ugroup = _bllGroupManage.GetList();
            // Builds the whole hierarchy below the root from the single list loaded above.
            CreateTree(ugroup, tnRoot, "100000", 0);
            return nodes;
        }

        #region 创建树形菜单
        /// <summary>
        /// 生成数形菜单
        /// </summary> 
        void CreateTree(List<WELVALIA_USERGROUP> li, Node tnRoot, string strRootValue, int intDepth)
        {

            // Children are found by scanning the whole list on each call; a group whose PARENT_ID
            // is neither 100000 nor the ID of a group reached from the root is never shown.
            List<WELVALIA_USERGROUP> enableList = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);
            intDepth++;
            foreach (WELVALIA_USERGROUP pm in enableList)
            {
                Node tnChild = new Node();
                string strNodeValue = pm.USERGROUP_ID.ToString();
                string strNodetext = pm.USERGROUP_NAME.ToString();

                tnChild.Text = strNodetext;
                tnChild.NodeID = strNodeValue;
                // Attributes mirror the group's columns, with IDs, SEQ and ENABLE sent as strings.
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_ID", pm.USERGROUP_ID.ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_CODE", pm.USERGROUP_CODE, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_NAME", pm.USERGROUP_NAME, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("USERGROUP_REMARK", pm.USERGROUP_REMARK, ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Value));
                tnChild.CustomAttributes.Add(new ConfigItem("ENABLE", pm.ENABLE.ToString(), ParameterMode.Value));


                tnRoot.Children.Add(tnChild);
                // Example: with A (parent 100000) and B (parent A), A finds B here, so A is
                // expanded and the recursion places B under it; B finds no children and becomes a
                // leaf.
                List<WELVALIA_USERGROUP> showList = li.FindAll(pm2 => pm2.PARENT_ID == pm.USERGROUP_ID);
                if (showList.Count == 0)
                {
                    tnChild.Leaf = true;
                }
                else
                {
                    tnChild.Expanded = true;
                    CreateTree(li
                               , tnChild            //父节点
                               , pm.USERGROUP_ID    //该子节点的父ID
                               , intDepth);   //树深度
                }
            }
        } 
        #endregion
        [DirectMethod]
        public string RefreshTree()
        {
            bllMenu bm = new bllMenu();
            NodeCollection listNodes = InitTree(null);
            return listNodes.ToJson();
        }
        #region 组管理树状菜单加载数据源
        /// <summary>
        /// 加载数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GroupListStore_ReadData(object sender, NodeLoadEventArgs e)
        {
            // The node-load handler rebuilds the tree into its own root.
            this.InitTree(this.treeGroup.Root);

        }
        #endregion

        #region 菜单移动时，改变节点的顺序
        /// <summary>
        /// 改变节点的顺序
        /// </summary>
        /// <param name="strUsergroupId">拖拽节点Id</param>
        /// <param name="strOppUsergroupId">目标节点Id</param>
        /// <param name="strPosition">节点位置，append：将拖拽节点改为目标节点的子节点；before：将拖拽节点放在目标节点之前；after：将拖拽节点放在目标节点之后；</param>
        /// <param name="strOldParent">拖拽节点原父节点ID</param>
        /// <param name="intOldSeq">拖拽节点原顺序</param>
        /// <param name="intNewSeq">拖拽节点新顺序</param>
        [DirectMethod]
        public bool ChangeSeq(string strUsergroupId, string strOppUsergroupId, string strPosition, string strOldParent, int intOldSeq, int intNewSeq)
        {

            // append re-parents the dragged group under the target; before and after reorder
            // within a level and pass on the old parent and both sequence numbers.
            if (strPosition == "append")
            {
                //如果是成为目标节点的子节点，则strNew为目标节点的Id
                return _bllGroupManage.ChangeParent(strUsergroupId, strOppUsergroupId).Equals(-1) ? false : true;
            }
            else
            {
                // -1 from the business layer means failure; any other value returns true.
                return _bllGroupManage.ChangeSeq(strUsergroupId, strOppUsergroupId, strPosition, strOldParent, intOldSeq, intNewSeq).Equals(-1) ? false : true;
            }

        }
        #endregion

        
    }
}
