/*
 * Builds an Ext.Net tree of material sections, each with its linked processes as children, and
 * serves it to the page on first load and as JSON on refresh. InitTree clears the target
 * collection and adds a synthetic root. It then loads every section into li and every
 * section–process relation into ni, and calls CreateTree to build the two levels below the root
 * from those lists. Every node carries DEPTH, P_ID, SECTION_ID and SECTION_NAME attributes, and
 * Delete reads P_ID and SECTION_ID from checked nodes. An empty P_ID makes Delete remove a whole
 * section; a non-empty one removes a single relation.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.BOM;


namespace ALSAREL.Site.BOM
{
    public partial class MaterialSection : PageBase
    {
        private bllMaterialSection _bllMaterialSection = new bllMaterialSection();
        /// <summary>
        /// Sections loaded by InitTree; CreateTree turns each into a depth-1 node, so it must be
        /// filled before CreateTree runs.
        /// </summary>
        private List<Core.Model.BOM_SECTION> li = new List<Core.Model.BOM_SECTION>();
        /// <summary>
        /// All section–process relations, loaded once per build and filtered in memory per section
        /// rather than queried per section.
        /// </summary>
        private List<Core.Model.BOM_SECTION_PROCESS> ni = new List<BOM_SECTION_PROCESS>();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on a full page request; Ajax calls rebuild it through
            // RefreshMenu instead.
            if (!X.IsAjaxRequest)
            {
                this.InitTree(gpnl.Root);
            }
        }

        /// <summary>
        /// 初始化树节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            // A null argument gives a new, detached collection, which RefreshMenu uses to produce
            // JSON without touching gpnl.Root.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            Ext.Net.Node nodeRoot = new Ext.Net.Node();
            nodeRoot.Text = "";
            nodeRoot.NodeID = "";
            nodeRoot.Expanded = true;
            nodeRoot.CustomAttributes.Add(new ConfigItem("DEPTH", "0", Ext.Net.ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("P_ID", "", Ext.Net.ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("SECTION_ID", "", Ext.Net.ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("SECTION_NAME", "物料工段", Ext.Net.ParameterMode.Value));
            nodeRoot.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", "", Ext.Net.ParameterMode.Value));
            // Clearing first keeps a repeated call on the same collection from adding a second
            // root.
            nodes.Clear();
            nodes.Add(nodeRoot);

            li = _bllMaterialSection.GetMaterialSectionList();
            ni = _bllMaterialSection.GetRelationSectionProcess();
            // Depth 0 is passed because CreateTree increments before testing, so the first call
            // builds the section level.
            CreateTree(nodeRoot, "", 0);
            return nodes;
        }

        #region 绑定树

        /// <summary>
        /// Depth 1 adds one folder node per section and recurses into it. Any deeper call adds that
        /// section's relations as leaf nodes and does not recurse, so the tree never goes below two
        /// levels. Example: section S1 with relations R1 and R2 gives root &gt; S1 &gt; two process
        /// leaves.
        /// </summary>
        private void CreateTree(Ext.Net.Node tnRoot, string strRootValue, int intDepth)
        {
            intDepth++;
            if (intDepth == 1)
            {
                foreach (var row in li)
                {
                    Ext.Net.Node tnChildNode = new Ext.Net.Node();
                    tnChildNode.Text = row.SECTION_NAME;
                    // A new GUID after "#" makes each NodeID unique but different on every
                    // rebuild, so code needing the real key reads the SECTION_ID attribute
                    // instead.
                    tnChildNode.NodeID = row.SECTION_ID + "#" + Guid.NewGuid();
                    tnChildNode.CustomAttributes.Add(new ConfigItem("DEPTH", "1", Ext.Net.ParameterMode.Value));
                    // An empty P_ID marks this as a section node; Delete relies on that to call
                    // DeleteMaterialSection.
                    tnChildNode.CustomAttributes.Add(new ConfigItem("P_ID", "", Ext.Net.ParameterMode.Value));
                    tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_ID", row.SECTION_ID, Ext.Net.ParameterMode.Value));
                    tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_NAME", row.SECTION_NAME, Ext.Net.ParameterMode.Value));
                    tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", row.SECTION_DSCR, Ext.Net.ParameterMode.Value));
                    tnChildNode.Icon = Icon.Folder;
                    tnChildNode.Checked = false;
                    tnChildNode.Expanded = true;
                    List<Core.Model.BOM_SECTION_PROCESS> lm = ni.Where(y => y.SECTION_ID == row.SECTION_ID).ToList();
                    // A section with no relations is marked Leaf so it shows no expander; the
                    // recursive call below then adds no children.
                    if (lm.Count == 0) tnChildNode.Leaf = true;
                    tnRoot.Children.Add(tnChildNode);
                    // 递归
                    CreateTree(tnChildNode, row.SECTION_ID, intDepth);
                }
            }
            else
            {
                var v = ni.Where(x => x.SECTION_ID == strRootValue);
                if (v != null)
                {
                    foreach (var row in v)
                    {
                        Ext.Net.Node tnChildNode = new Ext.Net.Node();
                        tnChildNode.Text = row.BOM_PROCESS.PROCESS_NAME;
                        // P_ID holds the relation key, which Delete passes to DeleteRelation.
                        tnChildNode.NodeID = row.P_ID + "#" + Guid.NewGuid();
                        tnChildNode.CustomAttributes.Add(new ConfigItem("DEPTH", "2", Ext.Net.ParameterMode.Value));
                        tnChildNode.CustomAttributes.Add(new ConfigItem("P_ID", row.P_ID, Ext.Net.ParameterMode.Value));
                        // On process nodes the SECTION_ID and SECTION_NAME attributes hold the
                        // process's ID and name, so columns bound to them show process data at
                        // this level.
                        tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_ID", row.BOM_PROCESS.PROCESS_ID, Ext.Net.ParameterMode.Value));
                        tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_NAME", row.BOM_PROCESS.PROCESS_NAME, Ext.Net.ParameterMode.Value));
                        tnChildNode.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", row.BOM_PROCESS.PROCESS_DSCR, Ext.Net.ParameterMode.Value));
                        // HOUR and HOUR_COST exist only on process nodes; section nodes have no
                        // such attributes.
                        tnChildNode.CustomAttributes.Add(new ConfigItem("HOUR", row.HOUR.ToString(), Ext.Net.ParameterMode.Value));
                        tnChildNode.CustomAttributes.Add(new ConfigItem("HOUR_COST", row.HOUR_COST.ToString(), Ext.Net.ParameterMode.Value));
                        tnChildNode.Icon = Icon.Add;
                        tnChildNode.Checked = false;
                        tnChildNode.Expanded = true;
                        tnChildNode.Leaf = true;

                        tnRoot.Children.Add(tnChildNode);
                    }
                }
            }
        }
        #endregion

        #region 删除节点
        [Ext.Net.DirectMethod]
        public void Delete()
        {
            if (gpnl.CheckedNodes == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要编辑的行！");
            }
            else
            {
                foreach (SubmittedNode node in gpnl.CheckedNodes)
                {
                    // For each checked node, a non-empty P_ID means a process under a section, so
                    // only that relation is deleted; otherwise the whole section is deleted by its
                    // SECTION_ID.
                    string pid = node.Attributes["P_ID"].ToString();
                    string sectionID = node.Attributes["SECTION_ID"].ToString();
                    if (string.IsNullOrEmpty(pid))
                        _bllMaterialSection.DeleteMaterialSection(sectionID);
                    else
                        _bllMaterialSection.DeleteRelation(pid);
                }
                // The success message follows the loop and does not rebuild the tree.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            }
        }
        #endregion

        #region 刷新树节点菜单
        [Ext.Net.DirectMethod]
        public string RefreshMenu()
        {
            // Passing null also reloads li and ni, so the JSON reflects current data.
            Ext.Net.NodeCollection tempNodes = InitTree(null);

            return tempNodes.ToJson();
        }
        #endregion
    }
}
