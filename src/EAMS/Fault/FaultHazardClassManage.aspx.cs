/*
 * Maintains the fault sort tree. A full page request and each tree reload event fill
 * treePanel.Root through bllFault.InitTree. Client-side direct methods cover several actions:
 * batch deletion of selected sorts with messages, and deletion of one node together with every
 * descendant found by a recursive walk. RefreshMenu returns the tree as JSON. ChangeSeq handles
 * drag and drop, where an append reparents the node and other positions reorder it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Fault
{
    public partial class FaultHazardClassManage : System.Web.UI.Page
    {
        private bllFault _bllFault = new bllFault();


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                _bllFault.InitTree(treePanel.Root);
            }
        }
        /// <summary>
        /// 批量删除故障分类
        /// </summary>
        /// <param name="values"></param>
        [DirectMethod]
        public void DeleteFaultySort(string values)
        {
            // Expects a JSON array of objects carrying SORT_ID; a row without that key makes the
            // indexer throw.
            Dictionary<string, string>[] keysToDelete = JSON.Deserialize<Dictionary<string, string>[]>(values);

            // An empty selection returns without a call or a message.
            if (keysToDelete.Count() == 0)
            {
                return;
            }

            List<string> fid = new List<string>();

            foreach (Dictionary<string, string> key in keysToDelete)
            {
                string SORT_ID = key["SORT_ID"];

                fid.Add(SORT_ID);
            }
            // A result above 0 is success and -1 means dependent data exists.
            int result = _bllFault.delEAM_FaultSortBySortID(fid);
            // Above 0 means deleted, -1 means related data blocks the delete, and any other value
            // is shown as failure.
            if (result > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else if (result == -1)
            {
                X.Msg.Alert("提示", "该分类有关联项无法删除！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }

        /// <summary>
        /// 删除树节点
        /// </summary>
        /// <param name="Organiza_id"></param>
        [DirectMethod]
        public void DeleteFaultSort(string Organiza_id)
        {
            // The list holds the given SORT_ID followed by the ids of all its descendants.
            List<string> treeChild = GetTreeChiled(Organiza_id);
            // The delete result is not checked; the client tree is refreshed either way by the
            // added script.
            _bllFault.delEAM_FaultSortBySortID(treeChild);
            X.Js.AddScript("refreshTree(App.treePanel);");
        }

        [DirectMethod]
        public string RefreshMenu()
        {
            // InitTree is called with a null root, and the NodeCollection it returns is serialized
            // for the client.
            NodeCollection _menuNode = _bllFault.InitTree(null);
            return _menuNode.ToJson();
        }

        protected void GroupListStore_ReadData(object sender, NodeLoadEventArgs e)
        {
            _bllFault.InitTree(treePanel.Root);
        }

        [DirectMethod]
        public bool ChangeSeq(string strId, string strOppId, string strPosition, string strOldParent, int intOldSeq, int intNewSeq)
        {
            // An "append" drop makes strId a child of strOppId; any other position goes to
            // ChangeSeq with the old parent and the old and new sequence numbers.
            if (strPosition == "append")
            {
                // A result of -1 maps to false; every other result maps to true.
                return _bllFault.ChangeParent(strId, strOppId).Equals(-1) ? false : true;
            }
            else
            {
                return _bllFault.ChangeSeq(strPosition, strOldParent, intOldSeq, intNewSeq).Equals(-1) ? false : true;
            }
        }

        /// <summary>
        /// 取得树下面所有节点ID
        /// </summary>
        /// <param name="Organiza_id"></param>
        /// <returns></returns>
        private List<string> GetTreeChiled(string Organiza_id)
        {
            // The start node comes first, then descendants in preorder; for root A with children B
            // (child D) and C, the list is A, B, D, C.
            List<string> _list = new List<string>();
            _list.Add(Organiza_id);
            // The whole sort list is read once and then filtered in memory for each level.
            List<EAM_FAULT_SORT> li = _bllFault.getEAM_FaultSort();
            GetTreeChiledNode(li, _list, Organiza_id, 0);

            return _list;
        }

        private void GetTreeChiledNode(List<EAM_FAULT_SORT> li, List<string> NodeId, string strRootValue, int intDepth)
        {
            // Direct children are the sorts whose PARENT_ID equals the current node's SORT_ID.
            List<EAM_FAULT_SORT> lis = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);

            intDepth += 1;

            foreach (EAM_FAULT_SORT pm in lis)
            {
                Node node = new Node();
                string id = pm.SORT_ID.ToString();
                string text = pm.SORT_NAME.ToString();

                node.Text = text;
                node.NodeID = id;

                node.CustomAttributes.Add(new ConfigItem("SORT_ID", pm.SORT_ID.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SORT_NAME", pm.SORT_NAME, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SORT_DSCR", pm.SORT_DSCR, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Value));

                // Each child's id is added before the recursion into its own children, which gives
                // the preorder.
                NodeId.Add(node.NodeID);

                List<EAM_FAULT_SORT> lis2 = li.FindAll(pm2 => pm2.PARENT_ID == pm.SORT_ID);

                // Sorts with no children end the recursion; others recurse with their SORT_ID as
                // the new root.
                if (lis2.Count == 0)
                {
                    node.Leaf = true;
                }
                else
                {
                    node.Expanded = true; GetTreeChiledNode(li, NodeId, pm.SORT_ID, intDepth);
                }
            }
        }

    }
}
