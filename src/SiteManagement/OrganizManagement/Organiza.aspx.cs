/*
 * Shows and edits the department tree. On the first, non-Ajax load, InitTree adds a fixed root
 * node "100000" to the tree panel and builds the rest from the full flat organization list,
 * linking each PARENT_ID to an ORGANIZATION_ID recursively. Direct methods called from the client
 * delete a node, set the ENABLE or isscdept flag, and move nodes after a drag. RefreshMenu
 * rebuilds the tree and returns it as JSON. A successful delete is logged through WriteLog and
 * asks the client to refresh the tree; all calls share the page's single business-layer instance.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;

namespace ALSAREL.Site.SiteManagement.OrganizManagement
{
    public partial class Organiza : PageBase
    {
        #region 业务层实例
        /// <summary>
        /// Created with each page instance, so every request, including each direct method call,
        /// works with its own instance.
        /// </summary>
        private bllOrganizaManage _bllOrganizaManage = new bllOrganizaManage();
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct methods and store reads arrive as Ajax requests, so the tree is built into
            // the panel only on the initial page load.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                InitTree(this.treePanel.Root);
            }
        }

        #region 删除组织
        /// <summary>
        /// 删除组织
        /// </summary>
        [Ext.Net.DirectMethod]
        public void DeleteOrganiza(string Organiza_id)
        {
            // Only a positive result counts; otherwise nothing is logged, no message is shown and
            // the tree is not refreshed.
            if (_bllOrganizaManage.DelOriganization(Organiza_id) > 0)
            {
                string strModuleCode = "WELVALIA";
                string strPageCode = "部门管理";
                // Operation type 103 marks deletes; CreateOrganiza logs 101 for inserts and
                // EditOrganiza logs 102 for edits.
                int intOperationType = 103;
                string strContent = "删除数据:" + Organiza_id;
                WriteLog(strModuleCode, strPageCode, intOperationType, strContent);
                // Queues client script that runs refreshTree on the tree panel when this direct
                // method's response returns.
                Ext.Net.X.Js.AddScript("refreshTree(App.treePanel);");
            }
        }
        #endregion

        #region 启用/禁用改变
        /// <summary>
        /// 启用/禁用改变
        /// </summary>
        [Ext.Net.DirectMethod]
        public void EnableChange(string ORGANIZATION_ID, bool Enable)
        {
            WELVALIA_ORGANIZATION Orgmodel = new WELVALIA_ORGANIZATION();
            // true maps to 1 and false to 0. Only ENABLE and the ID are set on the model, and the
            // result of ChangeStatus is not checked, so the client gets no message either way.
            Orgmodel.ENABLE = Convert.ToInt16(Enable == true ? 1 : 0);
            Orgmodel.ORGANIZATION_ID = ORGANIZATION_ID;
            _bllOrganizaManage.ChangeStatus(Orgmodel);
        }
        #endregion
        #region 修改IsSCREENDEPT
        /// <summary>
        /// 修改IsSCREENDEPT
        /// </summary>
        [Ext.Net.DirectMethod]
        public void EnableChange_1(string ORGANIZATION_ID, bool Enable)
        {
            WELVALIA_ORGANIZATION Orgmodel = new WELVALIA_ORGANIZATION();
            // Same pattern as EnableChange, but it sets isscdept (an Int32) and calls
            // ChangeStatus_1.
            Orgmodel.isscdept = Convert.ToInt32(Enable == true ? 1 : 0);
            Orgmodel.ORGANIZATION_ID = ORGANIZATION_ID;
            _bllOrganizaManage.ChangeStatus_1(Orgmodel);
        }
        #endregion

        #region 组织列表树
        /// <summary>
        /// 组织列表树
        /// </summary>
        /// <param name="nodes">树节点</param>
        /// <returns>树</returns>
        public Ext.Net.NodeCollection InitTree(Ext.Net.NodeCollection nodes)
        {
            // RefreshMenu passes null because it needs a standalone collection to serialize; page
            // loads and store reads pass the panel's Root so nodes are added to it directly.
            if (nodes == null)
            {
                nodes = new Ext.Net.NodeCollection();
            }
            Ext.Net.Node nodeRootMenu = new Ext.Net.Node();
            // Top-level organizations must have PARENT_ID "100000" to appear under this root,
            // because CreateTree starts from that value.
            nodeRootMenu.NodeID = "100000";
            nodeRootMenu.Text = "部门";
            nodeRootMenu.Icon = Ext.Net.Icon.Application;
            nodeRootMenu.Expanded = true;
            // The root gets the same custom attributes as the child nodes except isscdept, with
            // PARENT_ID equal to its own ID.
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_ID", "100000", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("PARENT_ID", "100000", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_CODE", "", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_NAME", "部门", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_REMARK", "", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("SEQ", "1", Ext.Net.ParameterMode.Value));
            nodeRootMenu.CustomAttributes.Add(new Ext.Net.ConfigItem("ENABLE", "1", Ext.Net.ParameterMode.Value));
            nodes.Add(nodeRootMenu);
            // The whole list is loaded once, and CreateTree filters it in memory at every level.
            List<WELVALIA_ORGANIZATION> li = _bllOrganizaManage.GetList();
            CreateTree(li, nodeRootMenu, "100000", 0);
            return nodes;
        }
        /// <summary>
        /// 生成树
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<WELVALIA_ORGANIZATION> li, Ext.Net.Node tnRoot, string strRootValue, int intDepth)
        {

            // Selects the direct children of strRootValue by string equality on PARENT_ID; an
            // organization whose PARENT_ID matches no node in the tree is never shown.
            List<WELVALIA_ORGANIZATION> funcs1 = li.FindAll(
                delegate(WELVALIA_ORGANIZATION pm1)
                {
                    return pm1.PARENT_ID == strRootValue;
                }
            );
            intDepth = intDepth + 1;
            foreach (WELVALIA_ORGANIZATION pm in funcs1)
            {
                Ext.Net.Node node = new Ext.Net.Node();
                string stringIParentid = pm.ORGANIZATION_ID.ToString();
                string strNAME = pm.ORGANIZATION_NAME.ToString();
                node.Text = strNAME;
                node.NodeID = stringIParentid;
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_ID", pm.ORGANIZATION_ID.ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_CODE", pm.ORGANIZATION_CODE, Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_NAME", pm.ORGANIZATION_NAME, Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_REMARK", pm.ORGANIZATION_REMARK, Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("SEQ", pm.SEQ.ToString(), Ext.Net.ParameterMode.Value));
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("ENABLE", pm.ENABLE.ToString(), Ext.Net.ParameterMode.Value));
                // Only child nodes carry isscdept; the root node has no such attribute.
                node.CustomAttributes.Add(new Ext.Net.ConfigItem("isscdept", pm.isscdept.ToString(), Ext.Net.ParameterMode.Value));
                tnRoot.Children.Add(node);

                #region 组织连子节点创建，相当于递归调用
                //查找下级目录
                List<WELVALIA_ORGANIZATION> funcs2 = li.FindAll(
                    delegate(WELVALIA_ORGANIZATION pm2)
                    {
                        // This second lookup only decides between leaf and branch; the recursive
                        // call filters the same children again. Example: A has PARENT_ID 100000
                        // and B has PARENT_ID A. A is added, this lookup finds B, so A is expanded
                        // and CreateTree adds B under A; B's lookup finds nothing, so B becomes a
                        // leaf.
                        return pm2.PARENT_ID == pm.ORGANIZATION_ID;
                    }
                );
                if (funcs2.Count == 0)
                {
                    node.Leaf = true;
                }
                else
                {
                    node.Expanded = true;
                    CreateTree(li, node, pm.ORGANIZATION_ID, intDepth);
                }
                #endregion
            }
        }
        #endregion

        #region 刷新树
        /// <summary>
        /// 刷新菜单
        /// </summary>
        /// <returns></returns>
        [Ext.Net.DirectMethod]
        public string RefreshMenu()
        {
            Ext.Net.NodeCollection nodes = InitTree(null);
            // Built into a new collection rather than the panel, so the whole tree can be returned
            // to the caller as JSON.
            return nodes.ToJson();
        }
        #endregion
        #region GroupListPanel 的store的 读取数据
        protected void GroupListStore_ReadData(object sender, Ext.Net.NodeLoadEventArgs e)
        {
            // Rebuilds into the panel's Root the same way the first page load does.
            InitTree(this.treePanel.Root);
        }
        #endregion
        #region 组织功能树拖动节点
        /// <summary>
        /// 组织功能树拖动节点
        /// </summary>
        /// <param name="strId"></param>
        /// <param name="strPosition"></param>
        /// <returns></returns>
        [Ext.Net.DirectMethod]
        public bool ChangeSeq(string strId, string strOppId, string strPosition, string strOldParent, int intOldSeq, int intNewSeq)
        {
            // "append" means the node was dropped onto strOppId, which becomes its new parent; any
            // other position goes to ChangeSeq with the old parent and both sequence numbers.
            if (strPosition == "append")
            {
                // Only -1 maps to false, so a result of 0 still returns true.
                return _bllOrganizaManage.ChangeParent(strId, strOppId).Equals(-1) ? false : true;
            }
            else
            {
                return _bllOrganizaManage.ChangeSeq(strId, strOppId, strPosition, strOldParent, intOldSeq, intNewSeq).Equals(-1) ? false : true;
            }
        }
        #endregion


    }
}
