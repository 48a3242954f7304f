/*
 * Shows manufacturing tasks as two trees, one for tasks not yet reserved (status J4) and one for
 * tasks in the status that follows J4, and lets the user move tasks between them. InitTree loads
 * the orders in one status and makes top-level nodes of those whose parent is not in the same
 * list. CreateTree then hangs each order under its parent by PARENT_ID, and every node carries the
 * order's fields as custom attributes. AcceptTask runs each selected task's workflow forward from
 * J4. UnAcceptTask sends tasks back, returns their reserved stock to inventory, and deletes their
 * reservation and outbound rows. The client reloads both trees from the JSON that the two Refresh
 * methods return.
 */
using System;
using System.Web.UI;
using Newtonsoft;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using ALSAREL.Component.Configuration;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Bussiness.WFS;
using ALSAREL.Core.Bussiness.WMS;
using PeltaroWf.Engine.Core.Result;


namespace ALSAREL.Site.MMS
{
    public partial class MaterialAppoint : PageBase
    {
        #region 变量

        
        /// <summary>
        /// Shared by InitTree and CreateTree both to load the orders and to look up a section name
        /// for every node they build.
        /// </summary>
        private bllManufacture _bllProcssDesign = new bllManufacture();

        #endregion


        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is bound to the panel only on a full page load; Ajax calls rebuild the
            // trees through RefreshAcceptTree and RefreshUnAcceptTree instead.
            if (!X.IsAjaxRequest)
            {                
                bllManufactureProcess b = new bllManufactureProcess();
                //显示树结构 未预约的状态为J4
                InitTree(tpnlUnAppointTask.Root, "J4");

            }
        }
        #endregion

        #region 树结构
        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="nodes">树根节点集</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes,string status)
        {
            // The Refresh methods pass null, so a fresh collection is filled and returned for JSON
            // serialization rather than bound to a panel.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            // A synthetic root with the fixed ID "100000" holds every top-level order. Clearing
            // the collection first means that calling this method again replaces the tree instead
            // of appending a second root.
            var tnRoot = new Node();
            tnRoot.NodeID = "100000";
            tnRoot.Text = "根节点";
            tnRoot.Icon = Icon.Application;
            tnRoot.Expanded = true;
            nodes.Clear();
            nodes.Add(tnRoot);

            List<MMS_ORDER> li = _bllProcssDesign.GetAllTaskByStatus(status, true);
            // ORDER_ID is compared as a string, so in descending order "9" comes before "10".
            // Children found later by FindAll keep this same order.
            li = li.OrderByDescending(x => x.ORDER_ID).ToList();
            List<MMS_ORDER> list2 = new List<MMS_ORDER>();
            foreach (MMS_ORDER _MMS_ORDER in li)
            {
                // An order is top-level when no order in this status list has its PARENT_ID as its
                // ORDER_ID. A child whose parent sits in another status therefore appears directly
                // under the root, and so does a child whose PARENT_ID matches nothing at all.
                if (li.Where(x => x.ORDER_ID == _MMS_ORDER.PARENT_ID).ToList().Count == 0)
                {
                    list2.Add(_MMS_ORDER);
                }
            }
            foreach (MMS_ORDER pm in list2)
            {
                Node tn = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = "";
                strText = pm.ORDER_ID.ToString();
                tn.Text = strText;
                tn.NodeID = strValue;                
                // Any attribute added here must also be added in CreateTree, which builds child
                // nodes with the same set; only the order of the first two differs. Numbers and
                // dates go through ToString, so their text follows the server's culture.
                tn.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                // One section-name lookup is made per node, so a tree with n orders makes n
                // lookups.
                tn.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));
                tn.Checked = false;
                tn.Expanded = true;
                tnRoot.Children.Add(tn);
                // A node is marked as a leaf only when no order in the full list names it as
                // parent; otherwise CreateTree recurses to attach its children.
                List<MMS_ORDER> li2 = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);
                if (li2.Count == 0)
                {
                    tn.Leaf = true;
                }
                else
                {
                    CreateTree(li, tn, pm.ORDER_ID, 1);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Attaches to tnRoot each order in li whose PARENT_ID equals strRootValue, going
        /// depth-first. Each child recurses with its own ORDER_ID, so any nesting depth is rebuilt
        /// from the flat list.
        /// </summary>
        private void CreateTree(List<MMS_ORDER> li, Node tnRoot, string strRootValue, int intDepth)
        {
            List<MMS_ORDER> li2 = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);
            intDepth += 1;
            foreach (MMS_ORDER pm in li2)
            {
                Node tn = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = "";
                strText = pm.ORDER_ID.ToString();
                tn.Text = strText;
                tn.NodeID = strValue;
                tn.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));
                tn.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));
                tn.Checked = false;
                tn.Expanded = true;
                tnRoot.Children.Add(tn);
                // The leaf test is the same as in InitTree: a node is a leaf when the list holds
                // no order whose parent is this node.
                List<MMS_ORDER> li3 = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);
                if (li3.Count == 0)
                {
                    tn.Leaf = true;
                }
                else
                {
                    CreateTree(li, tn, pm.ORDER_ID, intDepth);
                }
            }
        }
        #endregion

        #region 任务接受
        /// <summary>
        /// 确定接受任务
        /// </summary>
        [DirectMethod]
        public void AcceptTask(string id)
        {
            // id holds task IDs separated by '|' with an optional trailing '|'; for example
            // "T1|T2|" gives T1 and T2. An empty id gives a single empty entry, which is passed on
            // as it is.
            string[] sArray = id.TrimEnd('|').Split('|');
            bool flag = true;
            bllManufacture bll = new bllManufacture();
            foreach (string i in sArray)
            {
                bllManufactureProcess bllDesign = new bllManufactureProcess();
                // Advances the task from status J4 for the logged-in user. int.Parse throws if
                // UserNum is not numeric, and that stops the remaining tasks.
                WfExecutedResult workFlowResult = bllDesign.RunManufactureProcess(i, int.Parse(new LoginUserInfo().UserNum), "J4");
                // Each failed task is reported and clears flag, so the success message shows only
                // when every task succeeded.
                if (!string.IsNullOrEmpty(workFlowResult.Message))
                {
                    flag = false;
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", i+":"+workFlowResult.Message);
                }
            }
            if (flag)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "预约成功！");
            }

        }
        /// <summary>
        /// 返回原状态
        /// </summary>
        [DirectMethod]
        public void UnAcceptTask(string id)
        {
            // Same '|' splitting as AcceptTask. Each task is checked and undone on its own, so one
            // bad ID does not stop the others.
            string[] sArray = id.TrimEnd('|').Split('|');
            bool flag = true;
            bllManufacture bllp = new bllManufacture();
            bllManufactureProcess bllDesign = new bllManufactureProcess();
            foreach (string i in sArray)
            {
                // Only a task that currently sits in the status after J4, where AcceptTask and
                // SubmitAppoint leave it, can be undone. Any other task is reported and skipped.
                if (bllDesign.GetManufactrueProcess(i).STATUS != bllDesign.GetNextStatusCode("J4"))
                {
                    flag = false;
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", i+":任务状态不正确！");
                }
                else
                {
                    // Sends the task back from the status after J4, so it shows again in the
                    // unreserved tree; only a task that was sent back returns its reservation.
                    WfExecutedResult workFlowResult = bllDesign.SendBackManufactrueProcess(i, int.Parse(new LoginUserInfo().UserNum), bllDesign.GetNextStatusCode("J4"));//退回
                    if (!string.IsNullOrEmpty(workFlowResult.Message))
                    {
                        flag = false;
                        ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", i+":"+workFlowResult.Message);
                        continue;
                    }
                    // Each reservation row becomes an inventory entry whose DISTRIBUTE_NUM is the
                    // reserved amount. Two rows for material M1 of 5 and 3 give two entries, 5 and
                    // 3, and they are not merged here.
                    List<MMS_ORDER_APPOINT> loa = bllp.GetAppointDataById(i);
                    List<WMS_INVENTORY> li = new List<WMS_INVENTORY>();
                    foreach (MMS_ORDER_APPOINT a in loa)
                    {
                        WMS_INVENTORY b = new WMS_INVENTORY();
                        b.MATERIAL_ID = a.MATERIAL_ID;
                        b.DISTRIBUTE_NUM = a.APPOINT_NUM;
                        li.Add(b);
                    }
                    // A result below zero counts as failure.
                    int blnResult = bllp.UpdateInventoryAppointData(li);//返还预约量
                    // Stock must be returned before the reservation rows and outbound orders are
                    // deleted; if the return fails, neither is deleted for that task.
                    if (blnResult > -1)
                    {
                        bllp.DeleteOrderAppoint(i);//返还中间表
                        bllp.DeleteOutBoundOrder(i);//返还出库单
                    }
                    else
                    {
                        flag = false;
                    } 
                }
            }
            // The success message appears only when no task failed the status check, the
            // send-back, or the stock return; each of those failures clears flag.
            if (flag)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "撤销成功！");
            }
        }
        /// <summary>
        /// Refreshs the order tree.
        /// </summary>
        [DirectMethod]
        public string RefreshAcceptTree()
        {
            bllManufactureProcess bllDesign = new bllManufactureProcess();

            // The accepted tree lists tasks in the status that follows J4, which is where
            // AcceptTask moves them. The JSON is returned so the client can reload that panel.
            NodeCollection nodes = InitTree(null, bllDesign.GetNextStatusCode("J4"));
            return nodes.ToJson();
            
        }
        /// <summary>
        /// Refreshs the order tree.
        /// </summary>
        [DirectMethod]
        public string RefreshUnAcceptTree()
        {
            // Rebuilds the unreserved J4 tree so tasks that were sent back by UnAcceptTask show up
            // again.
            NodeCollection nodes = InitTree(null, "J4");
            return nodes.ToJson();

        }
        #endregion
    }
}
