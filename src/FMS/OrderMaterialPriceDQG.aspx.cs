/*
 * Shows an order's bill of materials as a tree and a grid of the per-order quantity and price
 * values saved for it, and lets the user edit, delete and export those values. RefreshMenu and
 * InitStore load the BOM lines and the order's saved values into the source and FPVList fields.
 * InitTree and CreateTree read those fields to build nodes whose quantity and price come from the
 * saved value, else the latest DQG record, else the BOM line. The grid lists only BOM lines that
 * have a saved value. Edit, EditDQG and Delete write through _bllMaterialBill and then reload the
 * grid store, which runs InitStore again.
 */
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.FMS
{
    public partial class OrderMaterialPriceDQG : PageBase
    {
        private bllMaterial _bllMaterial = new bllMaterial();
        private bllMaterialBill _bllMaterialBill = new bllMaterialBill();
        /// <summary>
        /// BOM lines for the material in the MATERIALID query value. RefreshMenu fills it, and so
        /// does InitStore on a store read; InitTree, CreateTree and InitStore read it. Each request
        /// gets a fresh page instance, so it stays empty until one of those loaders runs.
        /// </summary>
        private List<BomMaterialBill> source;
        /// <summary>
        /// Quantity and price values saved for the order in the PID query value. They are matched
        /// to BOM lines by PARA_P_ID equal to the line's P_ID.
        /// </summary>
        private List<FMS_PARA_VALUE> FPVList;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first full page load fills the hidden order id, the tree and the grid; Ajax
            // calls go to the direct methods and store handlers instead.
            if (!X.IsAjaxRequest)
            {
                hidOrderPID.Value = Request["PID"].ToString();
                // Must run before InitStore(null, null), because a null sender makes InitStore
                // skip loading and use the source and FPVList this call just filled. The returned
                // JSON is not needed here, since InitTree writes straight into tpnl.Root.
                RefreshMenu();
                InitStore(null, null);
            }
        }

        /// <summary>
        /// Lets the client rebuild the tree: it reloads both lists from the query string, refills
        /// tpnl.Root and returns the nodes as JSON.
        /// </summary>
        [DirectMethod]
        public string RefreshMenu()
        {
            bllMaterialProduce bllMP = new bllMaterialProduce(Request["MATERIALID"].ToString(),true, null, "不计算");
            source = bllMP.MaterialBillList;
            FPVList = _bllMaterialBill.GetFPVList(Request["PID"].ToString());
            Ext.Net.NodeCollection nodes = InitTree(tpnl.Root);
            return nodes.ToJson();
        }

        public NodeCollection InitTree(NodeCollection nodes)
        {
            if (nodes == null) nodes = new NodeCollection(); //检查是否为Null对象，如果是则新建。

            //找到顶节点
            BomMaterialBill sourceRoot = source.Where(x => string.IsNullOrEmpty(x.PARENT_ID)).FirstOrDefault();
            // Requires source to hold a line with an empty PARENT_ID, and the first such line
            // becomes the root. The NodeID adds a new GUID after a fixed separator character, so a
            // material that appears in several places still gets unique node ids.
            Node root = new Node();
            root.NodeID = sourceRoot.MATERIAL_ID + "叒" + System.Guid.NewGuid().ToString();
            root.Text = sourceRoot.MATERIAL_ID + "(" + sourceRoot.MATERIAL_NAME + ")";
            root.Expanded = true;
            root.Icon = Ext.Net.Icon.Delete;

            // Custom attributes carry the row fields to the client; the root's PARENT_ID is always
            // empty.
            root.CustomAttributes.Add(new ConfigItem("PARENT_ID", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("P_ID", sourceRoot.P_ID, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", sourceRoot.MATERIAL_ID, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", sourceRoot.MATERIAL_NAME, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", sourceRoot.SPEC_DSCR, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", sourceRoot.TEXTURE_DSCR, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("UNIT", sourceRoot.UNIT, ParameterMode.Value));

            // Quantity and price come from the order's saved value when there is one. Otherwise
            // they come from the latest GetLastDQG("P_DQG") record with the same P_ID, and only if
            // that is missing too, from the BOM line's own numbers.
            FMS_PARA_VALUE FPV = FPVList.Where(x => x.PARA_P_ID == sourceRoot.P_ID).FirstOrDefault();
            if (FPV == null)
            {
                //先取得材料的定签报数据，至于利用标准数据
                List<FMS_PARA_VALUE> lastDQGList = _bllMaterialBill.GetLastDQG("P_DQG");
                var DQG = lastDQGList.Where(y => y.PARA_P_ID == sourceRoot.P_ID).FirstOrDefault();
                if (DQG != null)
                {
                    root.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", DQG.MATERIAL_NUM.ToString(), ParameterMode.Value));
                    root.CustomAttributes.Add(new ConfigItem("PRICE_NUM", DQG.PRICE_NUM.ToString(), ParameterMode.Value));
                }
                else
                {
                    root.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", sourceRoot.MATERIAL_NUM.ToString(), ParameterMode.Value));
                    root.CustomAttributes.Add(new ConfigItem("PRICE_NUM", sourceRoot.PRICE_NUM.ToString(), ParameterMode.Value));
                }
            }
            else
            {
                root.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", FPV.MATERIAL_NUM.ToString(), ParameterMode.Value));
                root.CustomAttributes.Add(new ConfigItem("PRICE_NUM", FPV.PRICE_NUM.ToString(), ParameterMode.Value));
            }

            // Clearing first means a repeated call replaces the tree instead of adding a second
            // root.
            nodes.Clear();
            // After the root is added, CreateTree starts at depth 0, so the root's direct children
            // are created expanded.
            nodes.Add(root);

            //生成结构树
            CreateTree(root, sourceRoot.MATERIAL_ID, 0);
            return nodes;
        }

        /// <summary>
        /// Recursively adds under root the rows whose PARENT_ID equals rootValue, dropping
        /// duplicates as judged by BomMaterialBillComparer. intDepth counts levels: the root call
        /// passes 0, which becomes 1 here, so its children are expanded. Their own call passes 1,
        /// which becomes 2, so deeper nodes start collapsed.
        /// </summary>
        private void CreateTree(Node root, string rootValue, int intDepth)
        {
            intDepth++;
            //查询子节
            List<BomMaterialBill> lstChild = source.Where(x => x.PARENT_ID == rootValue).Distinct(new BomMaterialBillComparer()).ToList();
            foreach (BomMaterialBill child in lstChild)
            {
                Node n = new Node();
                // Same id scheme as the root: the material id plus a fresh GUID.
                n.NodeID = child.MATERIAL_ID + "叒" + System.Guid.NewGuid().ToString();
                n.Text = child.MATERIAL_ID + "(" + child.MATERIAL_NAME + ")";
                if (intDepth <= 1)
                {
                    n.Expanded = true;
                }

                n.CustomAttributes.Add(new ConfigItem("PARENT_ID", child.PARENT_ID, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("P_ID", child.P_ID, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", child.MATERIAL_ID, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", child.MATERIAL_NAME, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("SPEC_DSCR", child.SPEC_DSCR, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("TEXTURE_DSCR", child.TEXTURE_DSCR, ParameterMode.Value));
                n.CustomAttributes.Add(new ConfigItem("UNIT", child.UNIT, ParameterMode.Value));

                // Same three-step choice of quantity and price as for the root: saved value, then
                // latest DQG record, then BOM line.
                FMS_PARA_VALUE FPV = FPVList.Where(x => x.PARA_P_ID == child.P_ID).FirstOrDefault();
                if (FPV == null)
                {
                    //先取得材料的定签报数据，至于利用标准数据
                    List<FMS_PARA_VALUE> lastDQGList = _bllMaterialBill.GetLastDQG("P_DQG");
                    var DQG = lastDQGList.Where(y => y.PARA_P_ID == child.P_ID).FirstOrDefault();
                    if (DQG != null)
                    {
                        n.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", DQG.MATERIAL_NUM.ToString(), ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("PRICE_NUM", DQG.PRICE_NUM.ToString(), ParameterMode.Value));
                    }
                    else
                    {
                        n.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", child.MATERIAL_NUM.ToString(), ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("PRICE_NUM", child.PRICE_NUM.ToString(), ParameterMode.Value));
                    }
                }
                else
                {
                    n.CustomAttributes.Add(new ConfigItem("MATERIAL_NUM", FPV.MATERIAL_NUM.ToString(), ParameterMode.Value));
                    n.CustomAttributes.Add(new ConfigItem("PRICE_NUM", FPV.PRICE_NUM.ToString(), ParameterMode.Value));
                }
                root.Children.Add(n);
                //递归生成下一级
                List<BomMaterialBill> lstSource = source.Where(y => y.PARENT_ID == child.MATERIAL_ID).Distinct(new BomMaterialBillComparer()).ToList();
                // A second query finds this child's own children. With none, the child becomes a
                // leaf with a page icon; otherwise it gets the root's icon and the recursion
                // continues one level down, with the child's MATERIAL_ID as parent.
                if (lstSource.Count == 0)
                {
                    n.Icon = Ext.Net.Icon.PageWhite;
                    n.Leaf = true;
                }
                else
                {
                    n.Icon = Ext.Net.Icon.Delete;
                    CreateTree(n, child.MATERIAL_ID, intDepth);
                }
            }//end for each
        }

        /// <summary>
        /// Grid store handler. Page_Load calls it with a null sender after RefreshMenu has loaded
        /// the fields, while a store read passes the store as sender, so the lists are loaded fresh
        /// for that request. Only BOM lines whose P_ID has a saved value are bound, and each has
        /// its spec, texture, price and quantity overwritten with the saved ones.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            //用store 进行加载
            if (sender != null)
            {
                bllMaterialProduce bllMP = new bllMaterialProduce(Request["MATERIALID"].ToString(), true, null, "不计算");
                source = bllMP.MaterialBillList;
                FPVList = _bllMaterialBill.GetFPVList(Request["PID"].ToString());
            }
            List<string> PIDList = new List<string>();
            FPVList.ForEach(x => PIDList.Add(x.PARA_P_ID));
            List<BomMaterialBill> newSource = source.Where(x => PIDList.Contains(x.P_ID)).ToList();
            foreach (var item in newSource)
            {
                FMS_PARA_VALUE FPV = FPVList.Where(y => y.PARA_P_ID == item.P_ID).FirstOrDefault();
                if (FPV != null)
                {
                    item.SPEC_DSCR = FPV.SPEC_DSCR;
                    item.TEXTURE_DSCR = FPV.TEXTURE_DSCR;
                    item.PRICE_NUM = FPV.PRICE_NUM;
                    item.MATERIAL_NUM = FPV.MATERIAL_NUM;
                    // DISTRIBUTE_NUM is price times quantity, with the price converted through its
                    // string form; for example, price 2.5 and quantity 4 give 10.
                    item.DISTRIBUTE_NUM = double.Parse(FPV.PRICE_NUM.ToString()) * FPV.MATERIAL_NUM;
                }
            }
            
            //绑定数据
            Store mainStore = gpnl.GetStore();
            mainStore.DataSource = newSource;
            mainStore.DataBind();
        }

        /// <summary>
        /// Called from the client after a grid cell edit, and only Data, the edited row as JSON, is
        /// read. It saves a value for the row's P_ID under the order and material from the query
        /// string. PARA_VALUE is price times quantity as text, so 2.5 and 4 give "10".
        /// </summary>
        [Ext.Net.DirectMethod(Namespace = "CompanyX")]
        public void Edit(string id, string field, string oldValue, string newValue, object Data)
        {
            BomMaterialBill bomMaterialBill = JSON.Deserialize<BomMaterialBill>(Data.ToString());
            string MATERIALID = Request["MATERIALID"].ToString();
            string MATERIALNAME = Request["MATERIALNAME"].ToString();
            string ORDERID = Request["ORDERID"].ToString();
            string PID = Request["PID"].ToString();

            FMS_PARA_VALUE _FPV = new FMS_PARA_VALUE()
            {
                ORDER_ID = ORDERID,
                MATERIAL_ID = MATERIALID,
                PARA_P_ID = bomMaterialBill.P_ID,
                PARA_VALUE = (double.Parse(bomMaterialBill.PRICE_NUM.ToString()) * bomMaterialBill.MATERIAL_NUM).ToString(),
                MATERIAL_NAME = MATERIALNAME,
                ORDER_P_ID = PID,
                MATERIAL_NUM = bomMaterialBill.MATERIAL_NUM,
                PRICE_NUM = bomMaterialBill.PRICE_NUM
            };
            int result = _bllMaterialBill.SaveFPV(_FPV);

            // A positive result from SaveFPV triggers a grid reload, which runs InitStore and
            // shows the saved numbers.
            if (result > 0)
            {
                gpnl.GetStore().Reload();
            }
        }

        /// <summary>
        /// Same save as Edit, but the row JSON is read as an FMS_PARA_VALUE and its P_ID becomes
        /// PARA_P_ID.
        /// </summary>
        [Ext.Net.DirectMethod(Namespace = "CompanyX")]
        public void EditDQG(string id, string field, string oldValue, string newValue, object Data)
        {
            FMS_PARA_VALUE fpv = JSON.Deserialize<FMS_PARA_VALUE>(Data.ToString());
            string MATERIALID = Request["MATERIALID"].ToString();
            string MATERIALNAME = Request["MATERIALNAME"].ToString();
            string ORDERID = Request["ORDERID"].ToString();
            string PID = Request["PID"].ToString();

            FMS_PARA_VALUE _FPV = new FMS_PARA_VALUE()
            {
                ORDER_ID = ORDERID,
                MATERIAL_ID = MATERIALID,
                PARA_P_ID = fpv.P_ID,
                PARA_VALUE = (double.Parse(fpv.PRICE_NUM.ToString()) * fpv.MATERIAL_NUM).ToString(),
                MATERIAL_NAME = MATERIALNAME,
                ORDER_P_ID = PID,
                MATERIAL_NUM = fpv.MATERIAL_NUM,
                PRICE_NUM = fpv.PRICE_NUM
            };
            int result = _bllMaterialBill.SaveFPV(_FPV);

            if (result > 0)
            {
                gpnl.GetStore().Reload();
            }
        }

        /// <summary>
        /// Values is a JSON array of row objects, each needing a P_ID key. The saved value of every
        /// listed row is deleted for the order PID, and the grid is reloaded once; an empty array
        /// returns without a reload.
        /// </summary>
        [Ext.Net.DirectMethod]
        public void Delete(string Values)
        {
            Dictionary<string, string>[] tables = JSON.Deserialize<Dictionary<string, string>[]>(Values);

            if (tables.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> table in tables)
                {
                    _bllMaterialBill.DeleteFPV(table["P_ID"], Request["PID"].ToString());
                }
                gpnl.GetStore().Reload();
            }
        }

        /// <summary>
        /// Passes the JSON held in hidJson and the grid to LYGridToExcel to produce the export.
        /// </summary>
        protected void Export(object sender, EventArgs e)
        {
            LYGridToExcel(this.Page, hidJson.Value.ToString(), gpnl);
        }
    }
}
