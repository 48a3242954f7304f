/*
 * Shows manufacturing orders as two trees. One holds orders in status "J3"; the other holds orders
 * in the status bllManufactureProcess gives as following "J3". InitTree loads the orders for a
 * status, picks those whose parent is not in that same set, and hangs them under one fixed root
 * node. CreateTree then attaches descendants recursively by matching PARENT_ID to ORDER_ID. The
 * accept and cancel direct methods move pipe-separated batch numbers forward or back in the
 * workflow and report per-batch messages. The refresh methods rebuild one tree and return it as
 * JSON.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WFS;
using Ext.Net;


namespace ALSAREL.Site.MMS
{
    public partial class ManufactureOrder : PageBase
    {
        /// <summary>
        /// Shared by InitTree and CreateTree to load orders and to look up section names. A new
        /// instance is created with each page object.
        /// </summary>
        bllManufacture _bllProcssDesign = new bllManufacture();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first full page load builds the trees here. Ajax direct-method calls skip
            // this and get tree data from the refresh methods instead.
            if (!X.IsAjaxRequest)
            {
                InitTree(this.tpnlUnAcceptTask.Root, "J3");

                bllManufactureProcess bllMpcssDesign = new bllManufactureProcess();
                InitTree(this.tpnlAcceptTask.Root, bllMpcssDesign.GetNextStatusCode("J3", null));
            }
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes, string status)
        {
            // The refresh methods pass null, so a new collection is built and returned rather than
            // a panel's root being filled.
            if (nodes == null)
                nodes = new NodeCollection();

            Node trNode = new Node();
            trNode.NodeID = "100000";
            trNode.Text = "根节点";
            trNode.Icon = Icon.Application;
            trNode.Expanded = true;


            // Clearing first leaves exactly one fixed root, even if the collection already held
            // nodes.
            nodes.Clear();
            nodes.Add(trNode);

            //只获取未被删除的订单
            List<MMS_ORDER> allTasks = _bllProcssDesign.GetAllTaskByStatus(status, false);

            // ORDER_ID is a string, so this sorts as text: "9" comes before "10". FindAll keeps
            // this order, so children at every level are listed the same way.
            allTasks = allTasks.OrderByDescending(x => x.ORDER_ID).ToList();

            List<MMS_ORDER> listRoots = new List<MMS_ORDER>();

            foreach (MMS_ORDER pm in allTasks)
            {

                // An order is a root when no loaded order has its PARENT_ID as ORDER_ID. With A
                // (no parent), B (parent A) and C (parent X, not loaded), the roots are A and C.
                // An order whose parent has a different status therefore shows at the top level.
                // Each check scans the whole list.
                if (allTasks.Where(x => x.ORDER_ID == pm.PARENT_ID).ToList().Count == 0)
                {
                    listRoots.Add(pm);
                }
            }

            foreach (MMS_ORDER pm in listRoots)
            {
                Node node = new Node();

                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString();

                node.Text = strText;
                node.NodeID = strValue;
                node.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                // One lookup runs per node, so a large tree makes one call per order.
                node.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));
                node.Checked = false;
                node.Expanded = true;
                trNode.Children.Add(node);
                // Orders are matched as children only by this parent test. Orders whose parent
                // chain loops back on itself never reach a root, so they appear nowhere and cannot
                // cause endless recursion.
                List<MMS_ORDER> li = allTasks.FindAll(pm2 =>
                {
                    return pm2.PARENT_ID == pm.ORDER_ID;
                });

                // Marking a childless node as a leaf keeps it from showing an expander. Otherwise
                // its descendants are added before the next root is handled.
                if (li.Count == 0) node.Leaf = true;
                else CreateTree(allTasks, node, pm.ORDER_ID, 1);
            }

            return nodes;
        }

        /// <summary>
        /// 构建当前树子节点
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<MMS_ORDER> li, Node tnRoot, string strRootValue, int intDepth)
        {
            // Searches the full list each time rather than a shrinking one, so every level costs a
            // pass over all orders.
            List<MMS_ORDER> subli = li.FindAll(pm1 =>
            {
                return pm1.PARENT_ID == strRootValue;
            });

            intDepth += 1;

            foreach (MMS_ORDER pm in subli)
            {
                Node node = new Node();

                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString();

                node.Text = strText;
                node.NodeID = strValue;

                node.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));

                node.Checked = false;
                node.Expanded = true;
                // Nodes are attached in sorted order, and a child's whole subtree is finished
                // before its next sibling is started.
                tnRoot.Children.Add(node);
                List<MMS_ORDER> children = li.FindAll(pm2 =>
                {
                    return pm2.PARENT_ID == pm.ORDER_ID;
                });

                if (children.Count == 0)
                    node.Leaf = true;
                else
                    CreateTree(li, node, pm.ORDER_ID, intDepth);

            }
        }

        /// <summary>
        /// 接受批次
        /// </summary>
        /// <param name="id"></param>
        [Ext.Net.DirectMethod]
        public void AcceptTask(string id)
        {
            // The id holds batch numbers joined by "|" with a trailing "|": "a|b|" gives ["a",
            // "b"]. An empty id gives a single empty batch number.
            string[] batchNos = id.TrimEnd('|').Split('|');

            bool bIsSuccess = true;
            bllManufacture bllManu = new bllManufacture();

            foreach (string batchNo in batchNos)
            {
                bllManufactureProcess bllMpcssDesign = new bllManufactureProcess();

                // Runs the workflow step from status "J3" for this batch as the logged-in user.
                // int.Parse throws if the user number is not numeric.
                PeltaroWf.Engine.Core.Result.WfExecutedResult result = bllMpcssDesign.RunManufactureProcess(batchNo, int.Parse(new LoginUserInfo().UserNum), "J3", null);

                // Success is judged only by an empty Message. Only then is the batch's actual
                // start time stamped with the server's current time.
                if (string.IsNullOrEmpty(result.Message))
                {
                    //接受，设定订单实际开工时间
                    bllManu.UpdateTaskStartDate(batchNo, DateTime.Now);
                }
                else
                {
                    // Each failing batch gets its own notice, and the closing success notice is
                    // suppressed. Batches already processed in this call stay accepted.
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", batchNo + ":" + result.Message);
                    bIsSuccess = false;
                }
            }

            if (bIsSuccess)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "接受成功！");
            }
        }

        /// <summary>
        /// 取消批次
        /// </summary>
        /// <param name="id"></param>
        [Ext.Net.DirectMethod]
        public void UnAcceptTask(string id)
        {
            string[] batchNos = id.TrimEnd('|').Split('|');

            bool bIsSuccess = true;
            bllManufacture bllManu = new bllManufacture();

            foreach (string batchNo in batchNos)
            {
                bllManufactureProcess bllMpcssDesign = new bllManufactureProcess();
                // The status after "J3" is the accepted tree's status. It is passed as the batch's
                // current status when sending it back.
                string nextStatusCode = bllMpcssDesign.GetNextStatusCode("J3", null);

                PeltaroWf.Engine.Core.Result.WfExecutedResult result = bllMpcssDesign.SendBackManufactrueProcess(batchNo, int.Parse(new LoginUserInfo().UserNum), nextStatusCode);

                // As in AcceptTask, a non-empty Message marks failure. Other batches are still
                // processed and are not rolled back.
                if (!string.IsNullOrEmpty(result.Message))
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", result.Message);
                    bIsSuccess = false;
                }
            }

            if (bIsSuccess)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "取消成功");
            }
        }

        [Ext.Net.DirectMethod]
        public string RefreshAcceptTree()
        {
            bllManufactureProcess bllMpcssDesign = new bllManufactureProcess();
            // AcceptTask and UnAcceptTask rebuild neither tree themselves. This builds the
            // accepted tree from scratch and returns it as JSON.
            NodeCollection nodes = InitTree(null, bllMpcssDesign.GetNextStatusCode("J3", null));
            return nodes.ToJson();
        }

        [Ext.Net.DirectMethod]
        public string RefreshUnAcceptTree()
        {
            // Builds the not-yet-accepted tree for status "J3" the same way and returns it as
            // JSON.
            NodeCollection nodes = InitTree(null, "J3");
            return nodes.ToJson();
        }
    }
}
