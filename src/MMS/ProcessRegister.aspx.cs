/*
 * Builds the page that registers completion of production orders in status "J6". On a full page
 * load `InitTree` reads those orders, finds the top-level ones and hands each to `CreateTree`,
 * which recursively nests every order under the order named by its PARENT_ID. Each node carries
 * the order's fields as custom attributes. The process grid is filled from the order and bill IDs
 * held in the hidden fields. `TaskComplete` takes a pipe-separated list of orders. For each order
 * it uses `IsProcessFinish` to check that every process step is done, then stores the summed hours
 * and advances the order's workflow.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.MMS
{
    public partial class ProcessRegister : PageBase
    {
        /// <summary>
        /// One business object shared by InitTree and CreateTree for the order list and the
        /// per-node section-name lookups; a fresh one exists for each page instance.
        /// </summary>
        private bllManufacture _bllProcssDesign = new bllManufacture();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built into the panel only on a full page load; DirectMethod calls and
            // store reads skip it, and the client gets a rebuilt tree through RefreshTree instead.
            if (!X.IsAjaxRequest)
            {
                // Uses the same status "J6" that RefreshTree reads and that TaskComplete passes
                // when advancing an order.
                InitTree(this.tpnlRegisterTask.Root, "J6");
            }
        }


        /// <summary>
        /// 初始化工单树
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes, string status)
        {
            //根节点
            if (nodes == null)
            {
                // A null argument gives a new detached collection, which is how RefreshTree builds
                // a tree without touching the panel.
                nodes = new NodeCollection();
            }

            Node nodeRoot = new Node();
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "根节点";
            nodeRoot.Expanded = true;
            // Clearing first means a second call replaces the old tree instead of appending a
            // second root beside it.
            nodes.Clear();
            nodes.Add(nodeRoot);

            //按状态取出的工单
            List<MMS_ORDER> liLine = _bllProcssDesign.GetAllTaskByStatus(status, false);
            // ORDER_ID is a string, so this is descending text order: "9", "10", "8" become "9",
            // "8", "10". FindAll keeps list order, so siblings at every level appear in this
            // order.
            liLine = liLine.OrderByDescending(x => x.ORDER_ID).ToList();
            //筛选出没有父节点的工单(暂时加入根节点)
            List<MMS_ORDER> liRoot = new List<MMS_ORDER>();
            foreach (MMS_ORDER _MMS_ORDER in liLine)
            {
                // This list holds the orders whose ORDER_ID equals this order's PARENT_ID, and it
                // is empty when the parent is blank or was filtered out by status. For orders 30
                // (no parent), 20 (parent 30) and 10 (parent 99, not loaded), the roots are 30 and
                // 10. Each order scans the whole list, so the cost grows with the square of the
                // count.
                var children = liLine.Where(x => x.ORDER_ID == _MMS_ORDER.PARENT_ID).ToList();
                if (children.Count() == 0)
                {
                    // With unique IDs, orders that form a parent loop, including one that is its
                    // own parent, always find a parent here, never become roots and are never
                    // reached from one, so they do not appear in the tree.
                    liRoot.Add(_MMS_ORDER);
                }
            }

            foreach (var pm in liRoot)
            {
                Node node = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString(); ;
                node.Text = strText;
                node.NodeID = strValue;            
                // Every order field travels with its node as a custom attribute. Numbers and dates
                // are turned into text with ToString in the server's culture. CreateTree adds the
                // same list, so the two must be changed together.
                node.CustomAttributes.Add(new ConfigItem("MKM_ORDER_ID", pm.MKM_ORDER_ID, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));//生产单号
                node.CustomAttributes.Add(new ConfigItem("BILL_ID", pm.BILL_ID, ParameterMode.Value));//物料清单ID
                node.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));// 批次号
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID,ParameterMode.Value));  //父订单ID
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));   //物料ID
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));  // 物料名称
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));// 物料数量
                node.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));// 产线ID
                // Looks up the section name once for every node, so large trees make one backend
                // call per order.
                node.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));//产线
                node.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));// 规格描述
                node.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));// 材质描述
                node.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));//状态
                node.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));// 工单标志。0:无，1:已发送，2:已接收，3:已下达，4：已开工，5：完成
                node.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));// 创建日期
                node.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));// 创建用户
                node.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));// 计划开始日期
                node.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));// 计划结束日期
                node.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));// 排产日期
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));// 实际开始日期
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE",pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));// 实际结束日期
                
                node.Checked = false;
                node.Expanded = true;
                nodeRoot.Children.Add(node);

                // Finds only direct children, by exact PARENT_ID match; the result just decides
                // between a leaf and a recursive call.
                List<MMS_ORDER> allDetails = liLine.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);

                if (allDetails.Count == 0)
                {
                        // Marking childless nodes as leaves stops the tree from offering an
                        // expander on them.
                        node.Leaf = true;
                }
                else
                {
                    //递归生成所有子节点
                    CreateTree(liLine, node, pm.ORDER_ID, 1);
                }
            }

            // Returns the same collection it was given, or the new one, now holding the single
            // root node.
            return nodes;
        }

        /// <summary>
        /// 树型菜单递归（创建多个层次的Tree）
        /// </summary>
        /// <param name="li">实体列表</param>
        /// <param name="tnRoot">根节点</param>
        /// <param name="strRootValue">根节点的Value</param>
        /// <param name="intDepth">层深</param>
        private void CreateTree(List<MMS_ORDER> li, Node tnRoot, string strRootValue, int intDepth)
        {
            // Each level searches the full list again, keeping list order, so deeper levels are
            // ordered the same way as the roots.
            List<MMS_ORDER> lee = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);

            //下一阶的子根的阶层为+1
            intDepth = intDepth + 1;
            foreach (MMS_ORDER pm in lee)
            {
                Node node = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString(); ;
                node.Text = strText;
                node.NodeID = strValue;// 生产单号

                // Same attribute set as the top-level nodes in InitTree; a field added there must
                // be added here too.
                node.CustomAttributes.Add(new ConfigItem("MKM_ORDER_ID", pm.MKM_ORDER_ID, ParameterMode.Value));//销售订单号
                node.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));//生产单号
                node.CustomAttributes.Add(new ConfigItem("BILL_ID", pm.BILL_ID, ParameterMode.Value));//物料清单ID
                node.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));// 批次号
                node.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));  //父订单ID
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));   //物料ID
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));  // 物料名称
                node.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));// 物料数量
                node.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));// 产线ID
                node.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));//产线
                node.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));// 规格描述
                node.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));// 材质描述
                node.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));//状态
                node.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));// 工单标志。0:无，1:已发送，2:已接收，3:已下达，4：已开工，5：完成
                node.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));// 创建日期
                node.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));// 创建用户
                node.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));// 计划开始日期
                node.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));// 计划结束日期
                node.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));// 排产日期
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));// 实际开始日期
                node.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));// 实际结束日期

                node.Checked = false;
                node.Expanded = true;
                // Each child is attached before its own children are built, so the tree keeps
                // parent-before-child order at every depth.
                tnRoot.Children.Add(node);

                List<MMS_ORDER> allDetails = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);

                if (allDetails.Count == 0)
                {
                    node.Leaf = true;
                }
                else
                {
                    //递归生成所有子节点
                    CreateTree(li, node, pm.ORDER_ID, intDepth);
                }
            }
        }


        /// <summary>
        /// 刷新工单树型菜单
        /// </summary>
        /// <returns>json字符串</returns>
        [DirectMethod]
        public string RefreshTree()
        {
            // Builds into a new collection rather than the panel, so nothing on the server-side
            // panel changes; the client receives the JSON only.
            var nodes = InitTree(null, "J6");

            return nodes.ToJson();
        }


       
        protected void sreProcess_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The two hidden fields must both be set before the grid loads; with either one empty
            // the store is not bound at all.
            string orderId = this.hdnOrderId.Value.ToString();//生产单号

            string strBillId = this.hdnBillId.Value.ToString();//物料清单ID

            if (!string.IsNullOrEmpty(orderId)&& !string.IsNullOrEmpty(strBillId))
            {
                bllMaterialBillDesign bllMBD = new bllMaterialBillDesign();
                // The middle argument is passed as null, so only the order ID and the bill ID
                // select the process rows.
                var mmsOrderProcess = bllMBD.GetMmsOrderProcess(orderId, null, strBillId);

                this.gpnlProcess.GetStore().DataSource = mmsOrderProcess;
                this.gpnlProcess.GetStore().DataBind();
            }
        }

        /// <summary>
        /// 任务完成
        /// </summary>
        /// <param name="id"></param>
        [DirectMethod]
        public void TaskComplete(string id)
        {
            // Expects IDs separated by '|' with an optional trailing '|': "A|B|" gives "A" and
            // "B". An empty input yields one empty ID, which still goes through the checks below.
            string[] strIds = (id.TrimEnd('|')).Split('|');

            bool isAllSuccess = true;
            foreach (string strId in strIds)
            {
                
                // A new business object for each ID; nothing is shared between orders, so one
                // order's outcome does not change the next one's.
                bllManufacture bll = new bllManufacture();

                // IsProcessFinish reads the process status table itself, and the same table is
                // read again just below for the hours.
                if(IsProcessFinish(strId))
                {

                    System.Data.DataTable dtStatus = bll.GetTaskProcessStatus(strId);

                    decimal hourTotal = 0;
                    foreach (System.Data.DataRow row in dtStatus.Rows)
                    {
                        // Blank HOUR cells are skipped and the others are parsed in the server's
                        // culture; for 1.5, blank and 2 the total is 3.5. A non-numeric value
                        // throws and ends the whole call.
                        if (!string.IsNullOrEmpty(row["HOUR"].ToString()))
                        {
                            hourTotal = hourTotal + decimal.Parse(row["HOUR"].ToString());
                        }
                    }

                    //更新订单总工时
                    bll.UpdateTaskHour(strId, hourTotal);

                    // The hours are saved before the workflow step runs, so an order whose step
                    // fails still keeps its updated total.
                    bllManufactureProcess privsionBll = new bllManufactureProcess();


                    // The logged-in user's number must parse as an integer. Status "J6" matches
                    // the status the tree is loaded with.
                    PeltaroWf.Engine.Core.Result.WfExecutedResult rs = privsionBll.RunManufactureProcess(strId, int.Parse(new PageBase.LoginUserInfo().UserNum), "J6");

                    // A non-empty message counts as failure; each failed order gets its own
                    // notice, prefixed with its ID.
                    if (!string.IsNullOrEmpty(rs.Message))
                    {

                        isAllSuccess = false;
                        Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", strId + ":" + rs.Message);
                    }
                }
                else
                {
                    Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", strId +  ":任务的工序还没有完成！");
                    isAllSuccess = false;
                }


            }
            // The success notice appears only when no order failed a check or a workflow step;
            // otherwise only the per-order notices are shown.
            if(isAllSuccess)
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "执行成功！");
            }
        }

        /// <summary>
        /// 判断一个订单的工序是否全部完成
        /// </summary>
        /// <param name="id">订单ID</param>
        /// <returns>是否完成</returns>
        public bool IsProcessFinish(string id)
        {

            // Starts as finished, so an order with no process rows counts as complete.
            bool isFinish = true;
            bllManufacture bll = new bllManufacture();

            System.Data.DataTable dtStatus = bll.GetTaskProcessStatus(id);
            foreach (System.Data.DataRow row in dtStatus.Rows)
            {
                // Only an exact STATUS of "0" marks an unfinished step, and the first one found
                // ends the scan; any other value, including blank, counts as done.
                if(row["STATUS"].ToString() =="0")
                {
                    isFinish = false;
                    break;
                }
            }

            return isFinish;
        }

      
           
    }
}
