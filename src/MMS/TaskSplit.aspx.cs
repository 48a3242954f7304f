/*
 * Manages manufacturing tasks shown in two trees: tpnlTask lists orders with status J2 and
 * tpnlTaskSchedule lists orders with status J3. InitTree fetches the orders, places those without
 * a fetched parent under a fixed root and fills in their descendants recursively through
 * CreateTree. Each node carries the order fields as custom attributes. Direct methods add, delete,
 * split, merge and withdraw tasks, and the client reloads a tree through RefreshMenu or
 * RefreshMenuSchedule afterwards. The material picker's selection drives the section combo box.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Core.Model;
using ALSAREL.Site.UserControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WFS;

namespace ALSAREL.Site.MMS
{
    public partial class TaskSplit : PageBase
    {
        private bllManufacture _bllProcssDesign = new bllManufacture();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Trees and the section store are bound only on a full load, because direct methods
            // arrive as ajax requests.
            if (!X.IsAjaxRequest)
            {
                InitTree(tpnlTask.Root, "J2");
                InitTree(tpnlTaskSchedule.Root, "J3");
                BindSection();
            }
            // Event handlers do not survive between requests, so this handler is attached again on
            // every request, including ajax ones.
            wucMaterial.SelectChanged += wucMaterial_SelectChanged;
        }

        public void wucMaterial_SelectChanged(object sender, UserControls.wucChooseMaterial.SelectChangeEventArgs e)
        {
            cbxSection.Value = wucMaterial.SectionId;
        }

        /// <summary>
        /// Passing null creates a new collection. Otherwise the given collection is cleared and
        /// refilled, so the result always starts with one fixed root node.
        /// </summary>
        public NodeCollection InitTree(NodeCollection nodes, string status)
        {
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            Node nodeRoot = new Node();
            // The root id 100000 is the PARENT_ID that btnAddTask_Click gives to new tasks.
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "根节点";
            nodeRoot.Icon = Icon.Folder;
            nodeRoot.Expanded = true;
            nodes.Clear();
            nodes.Add(nodeRoot);

            // Orders are sorted by ORDER_ID as strings in descending order, so sibling nodes
            // appear in that order.
            List<MMS_ORDER> li = _bllProcssDesign.GetAllTaskByStatus(status,false).OrderByDescending(x => x.ORDER_ID).ToList();

            List<MMS_ORDER> lnRoot = new List<MMS_ORDER>();

            foreach (MMS_ORDER pm in li)
            {
                // An order becomes top-level when no fetched order has its PARENT_ID as ORDER_ID.
                // This covers tasks under 100000 and children whose parent has a different status.
                // For example, A with parent 100000 and B with parent A give A at the top and B
                // beneath it.
                if (li.Where(x => x.ORDER_ID == pm.PARENT_ID).ToList().Count == 0)
                {
                    lnRoot.Add(pm);
                }
            }
            foreach (MMS_ORDER pm in lnRoot)
            {
                Node nnew = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString();
                nnew.Text = strText;
                nnew.NodeID = strValue;
                nnew.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                // The section name is looked up once per node.
                nnew.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("PLAN_START_DATE", pm.PLAN_START_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("PLAN_END_DATE", pm.PLAN_END_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SCHEDULE_DATE", pm.SCHEDULE_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("ACTUAL_START_DATE", pm.ACTUAL_START_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("ACTUAL_END_DATE", pm.ACTUAL_END_DATE.ToString(), ParameterMode.Value));
                nnew.Checked = false;
                nnew.Expanded = true;
                nodes[0].Children.Add(nnew);
                List<MMS_ORDER> li2 = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);
                // Nodes without children are marked as leaves. Otherwise their descendants are
                // built starting at depth 1.
                if (li2.Count == 0)
                {
                    nnew.Leaf = true;
                }
                else
                {
                    CreateTree(li, nnew, pm.ORDER_ID, 1);
                }
            }
            return nodes;
        }

        /// <summary>
        /// Groups orders by distinct MKM_ORDER_ID values, kept in first-seen order. For each value,
        /// it attaches the orders whose PARENT_ID equals that value under tnRoot, then recurses
        /// into their children.
        /// </summary>
        private void CreateTreeByMkmOrder(List<MMS_ORDER> li, Node tnRoot, string strRootValue, int intDepth)
        {
            List<string> list = new List<string>();
            foreach (var item in li)
            {
                if (!list.Contains(item.MKM_ORDER_ID))
                {
                    list.Add(item.MKM_ORDER_ID);
                }
            }

            foreach (var item in list)
            {
                List<MMS_ORDER> li1 = li.Where(x => x.PARENT_ID == item).ToList();
                foreach (MMS_ORDER pm in li1)
                {
                    // The depth is increased once for every attached child, not once per level.
                    intDepth++;
                    Node nnew = new Node();
                    string strValue = pm.ORDER_ID.ToString();
                    string strText = pm.ORDER_ID.ToString();
                    nnew.Text = strText;
                    nnew.NodeID = strValue;

                    nnew.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));                   
                    nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                    nnew.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                    // Unlike the top level, nodes here carry REMARK and no plan, schedule or
                    // actual dates.
                    nnew.CustomAttributes.Add(new ConfigItem("REMARK", pm.REMARK, ParameterMode.Value));
                    nnew.Checked = false;
                    nnew.Expanded = true;

                    tnRoot.Children.Add(nnew);

                    List<MMS_ORDER> li2 = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);
                    if (li2.Count == 0)
                    {
                        nnew.Leaf = true;
                    }
                    else
                    {
                        CreateTree(li, nnew, pm.ORDER_ID, intDepth);
                    }
                }
            }
           
        }

        /// <summary>
        /// Attaches every order whose PARENT_ID equals strRootValue under tnRoot, then recurses
        /// with each child's ORDER_ID. Recursion stops at orders that have no children in the list.
        /// </summary>
        private void CreateTree(List<MMS_ORDER> li, Node tnRoot, string strRootValue, int intDepth)
        {           
            List<MMS_ORDER> li1 = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);
            // All siblings at one level share the same increased depth.
            intDepth++;
            foreach (MMS_ORDER pm in li1)
            {
                Node nnew = new Node();
                string strValue = pm.ORDER_ID.ToString();
                string strText = pm.ORDER_ID.ToString();
                nnew.Text = strText;
                nnew.NodeID = strValue;

                nnew.CustomAttributes.Add(new ConfigItem("BATCH_CODE", pm.BATCH_CODE, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("ORDER_ID", pm.ORDER_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID, ParameterMode.Value));                                   
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", pm.MATERIAL_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", pm.MATERIAL_NAME, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", pm.MATERIAL_NUM.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SECTION_ID", pm.SECTION_ID, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SECTION_NAME", _bllProcssDesign.GetSectionNameById(pm.SECTION_ID), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", pm.SPEC_DSCR, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", pm.TEXTURE_DSCR, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("STATUS", pm.STATUS.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("ORDER_FLAG", pm.ORDER_FLAG.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("CREATE_DATE", pm.CREATE_DATE.ToString(), ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("CREATE_USER", pm.CREATE_USER, ParameterMode.Value));
                nnew.CustomAttributes.Add(new ConfigItem("REMARK", pm.REMARK, ParameterMode.Value));
                nnew.Checked = false;
                nnew.Expanded = true;

                tnRoot.Children.Add(nnew);

                List<MMS_ORDER> li2 = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORDER_ID);
                if (li2.Count == 0)
                {
                    nnew.Leaf = true;
                }
                else
                {
                    CreateTree(li, nnew, pm.ORDER_ID, intDepth);
                }
            }
        }

        /// <summary>
        /// Builds a new task from the add-task form and stores it under the fixed root with status
        /// G0 and flag 1.
        /// </summary>
        [DirectMethod]
        public void btnAddTask_Click()
        {
            bllManufacture bllMk = new bllManufacture();

            MMS_ORDER omk = new MMS_ORDER();
            omk.PARENT_ID = "100000";
            omk.MATERIAL_ID = wucMaterial.Value;
            omk.MATERIAL_NAME = wucMaterial.Dscr;
            // The quantity field must hold a parseable number, or this throws before anything is
            // saved.
            omk.MATERIAL_NUM = double.Parse(tfdNum.Text);
            omk.SECTION_ID = cbxSection.SelectedItem.Value;
            omk.SPEC_DSCR = wucMaterial.SpecDscr;
            omk.TEXTURE_DSCR = wucMaterial.TextureDscr;
            omk.REMARK = tfdRemark.Text;
            omk.STATUS = "G0";
            omk.ORDER_FLAG = 1;
            omk.CREATE_DATE = DateTime.Now;
            omk.CREATE_USER = new LoginUserInfo().UserID;
            // The section duration is computed from the chosen section before saving.
            omk.SECTION_DURATION = bllMk.CalSectionDuration(cbxSection.SelectedItem.Value);
            // The T prefix is what btnDeleteTask_Click requires before it will delete a task.
            omk.ORDER_ID = "T" + bllMk.GetTaskNo();           

            // The window closes only when the insert reports more than zero rows.
            if (bllMk.AddNewTask(omk) > 0)
            {
                this.winAddTask.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("", "保存成功");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("", "保存失败");
            }
        }
        /// <summary>
        /// Ids arrive joined with a pipe and a trailing separator. For example, T12|T13| deletes
        /// both tasks.
        /// </summary>
        [DirectMethod]
        public void btnDeleteTask_Click(string id)
        {
            string[] strArray = id.TrimEnd('|').Split('|');
            bool blResult = false;
            bllManufacture bllMk = new bllManufacture();
            foreach (string s in strArray)
            {
                // Only ids starting with T are deleted. Any other id shows a notice and is left
                // alone.
                if (s .StartsWith("T")){
                blResult = bllMk.DeleteTask(s)>0;
                }else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "该任务无法删除");
                }
            }
            // The flag holds only the result of the last T-prefixed delete, so the success notice
            // depends on that one call.
            if (blResult)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "删除成功！");
            }
        }
        /// <summary>
        /// Replaces one task with several tasks that share its fields but have smaller quantities.
        /// </summary>
        [DirectMethod]
        public void btnSplitTask_Click(string orderId)
        {  
            bool flag = false;
            bllManufacture bllMk = new bllManufacture();
            // The split size must parse as a number.
            double splitNum = double.Parse(nfdSplitNum.Text);
            MMS_ORDER order = bllMk.GetTaskById(orderId) ;
            order.CREATE_DATE = DateTime.Now;
            order.CREATE_USER = new LoginUserInfo().UserID;
            // Whole pieces are counted by integer truncation, and the remainder becomes one extra
            // task. For example, a quantity of 10 split by 3 gives count 3 and remain 1, so four
            // tasks are created: 3, 3, 3 and 1.
            int count = (int)(double.Parse(order.MATERIAL_NUM.ToString()) / splitNum);
            double remain = double.Parse(order.MATERIAL_NUM.ToString()) % splitNum;
            // When the split size exceeds the quantity, count is 0. Nothing is added and the
            // original task stays.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // The same order object is reused for every insert with a fresh id. Each new
                    // id keeps the first character of the original id as its prefix.
                    order.ORDER_ID = orderId.Substring(0,1) + bllMk.GetTaskNo();
                    order.MATERIAL_NUM = splitNum;
                    flag = bllMk.AddNewTask(order) > 0;
                }
                if (remain > 0)
                {
                    order.MATERIAL_NUM = remain;
                    order.ORDER_ID = orderId.Substring(0, 1) + bllMk.GetTaskNo();
                    flag = bllMk.AddNewTask(order) > 0;
                }
            }
            // The flag reflects only the last insert. The original task is deleted only when that
            // insert succeeded.
            if (flag)
            {
                bllMk.DeleteTask(orderId);
                this.winSplitTask.Hide();
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "拆分成功！");
            }
        }

        /// <summary>
        /// Merges the selected tasks into one new task whose quantity is their sum.
        /// </summary>
        [DirectMethod]
        public void btnMergeTask_Click(string id)
        {
            string[] strArray = id.TrimEnd('|').Split('|');
            bool blResult = false;
            bllManufacture bllMk = new bllManufacture();
            List<MMS_ORDER> lstOrder = new List<MMS_ORDER>();
            foreach (string s in strArray)
            {           
                MMS_ORDER order =  bllMk.GetTaskById(s);               
                lstOrder.Add(order);
            }

            // The reference material comes from the first selected node in tpnlTask, not from the
            // loaded orders.
            string materialId = tpnlTask.SelectedNodes[0].Attributes["MATERIAL_ID"].ToString();

            foreach (MMS_ORDER m in lstOrder)
            {               
                // If any task has a different material, the method returns before anything is
                // added or deleted.
                if (!materialId.Equals(m.MATERIAL_ID))
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "选择的任务需要生产同一种物料");
                    return;
                }
            }
            // The new task copies every field of the first listed task. It gets a new id with the
            // same prefix, the current time and the current user.
            MMS_ORDER newOrder = bllMk.GetTaskById(lstOrder[0].ORDER_ID);
            newOrder.ORDER_ID = lstOrder[0].ORDER_ID.Substring(0,1) +bllMk.GetTaskNo();
            newOrder.MATERIAL_NUM = 0;
            newOrder.CREATE_DATE = DateTime.Now;
            newOrder.CREATE_USER = new LoginUserInfo().UserID;
            foreach (MMS_ORDER m in lstOrder)
            {
                // Quantities are summed. For example, tasks of 2 and 3.5 give a merged quantity of
                // 5.5.
                newOrder.MATERIAL_NUM += m.MATERIAL_NUM;
            }

             blResult = bllMk.AddNewTask(newOrder) > 0;

            // The originals are deleted only after the merged task has been stored.
            if (blResult)
            {
                foreach (MMS_ORDER s in lstOrder)
                {
                    bllMk.DeleteTask(s.ORDER_ID);
                }
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "合并成功！");
            }
        }

        [DirectMethod]
        public string RefreshMenu()
        {
            // Rebuilds the J2 tree into a fresh collection and returns it as JSON so the client
            // can reload tpnlTask.
            NodeCollection nodes = InitTree(null, "J2");
            return nodes.ToJson();
        }
        [DirectMethod]
        public string RefreshMenuSchedule()
        {
            // Does the same for the J3 tree shown in tpnlTaskSchedule.
            NodeCollection nodes = InitTree(null, "J3");
            return nodes.ToJson();
        }
        public void BindSection()
        {
            bllMaterialSection bllSection = new bllMaterialSection();
            // Fills the store behind the section combo box. It is called only on a full page load.
            sreSection.DataSource = bllSection.GetMaterialSectionList();
        }
        [DirectMethod]
        public void UnAcceptTask(string id)//撤销下达
        {
            // The trailing separator is trimmed, so an input such as A1|B2| yields two ids.
            string[] strArray = id.TrimEnd('|').Split('|');
            bool blResult = true;
            bllManufacture bllMk = new bllManufacture();
            bllManufactureProcess bllMp = new bllManufactureProcess();
            foreach (string s in strArray)
            {
                // Each order is sent back to the status code returned by GetNextStatusCode for J2.
                var result = bllMp.SendBackManufactrueProcess(s, int.Parse(new LoginUserInfo().UserNum), bllMp.GetNextStatusCode("J2",null));
                if (!string.IsNullOrEmpty(result.Message))
                {
                    // Any failure shows its id and message and suppresses the final success
                    // notice. The remaining ids are still processed.
                    blResult = false;
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示",s+":"+ result.Message);
                }
            }

            if (blResult)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "撤销成功！");
            }
        }
    }
}
