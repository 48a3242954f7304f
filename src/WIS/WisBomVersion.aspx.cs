/*
 * Code-behind for a BOM version maintenance page: the first full load fills the material grid, and
 * the client then drives everything else through store reads and DirectMethods. Picking a material
 * puts its id in the BomMaterialIds hidden field, which BOMStore reads to list that material's
 * versions. Picking a version fills BomversionId, which InitBomversion and CopytBomversion read to
 * show its bill rows. Deletes and copies go through bllBomVersin and then reload the grid they
 * affect. A BOM tree is built either all at once by InitTree and CreateTree or one level at a time
 * by NodeLoad, and all three use the same node ID and attribute layout.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// WisBomVersion 的摘要说明
    /// </summary>
    public partial class WisBomVersion : PageBase
    {
        /// <summary>
        /// Shared by the version list, bill list, delete, copy and check handlers; a new instance
        /// is created for each page request.
        /// </summary>
        bllBomVersin _bllBomVersin = new bllBomVersin();
        #region 初始化页面数据

        /// <summary>
        /// Used only by the tree builders, to fetch a version's bill rows and a material's
        /// versions.
        /// </summary>
        bllbombill _bllbombill = new bllbombill();

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ext.Net DirectEvents and DirectMethods arrive as Ajax requests, so the material grid
            // is bound only on the full page load and is not rebound on every later call.
            if (!X.IsAjaxRequest)
            {
                InitBomMaterial();
            }
        }

        /// <summary>
        /// 初始化BOM物料列表
        /// </summary>
        private void InitBomMaterial()
        { 
            Store store1 = this.pnlSection.GetStore();
          
            bllprocesscontrol por = new bllprocesscontrol();
            // The material list comes from the process-control business class rather than from the
            // BOM classes.
            store1.DataSource = por.Getwismaterial();

            store1.DataBind();
        }
        #endregion
        /// <summary>
        /// 加载BOM版本列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BOMStore(object sender, StoreReadDataEventArgs e)
        {
           
            // BomMaterialIds is set on the client when a material is picked, and the version grid
            // reloads from it each time its store asks for data.
            DataTable dt = this._bllBomVersin.GetVWisBomversion(this.BomMaterialIds.Text);
            Store store1 = this.gpnl.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }

        #region 页面事件处理

        /// <summary>
        /// 加载所选BOM版本的物料组成
        /// </summary>
        [DirectMethod]
        public void InitBomversion()
        {
            // Nothing is loaded while no version is selected. A non-numeric value would make
            // int.Parse throw.
            if (this.BomversionId.Text != "")
            {
                DataTable dt = this._bllBomVersin.GetVWisBombill(int.Parse(this.BomversionId.Text));
                Store store1 = this.gpnlBill.GetStore();
                store1.DataSource = dt;

                store1.DataBind();
            }
           

        }

        protected void btnSave_Click(object sender, StoreReadDataEventArgs e)
        {
           
        }

        private DataTable _wisbombill;

        
     
        
    
           /// <summary>
        /// 初始化bom树
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            //定义Node的集合
            if (nodes == null) nodes = new NodeCollection();

            // The first row of this table supplies the root, so the table must hold at least one
            // row or Rows[0] throws.
            DataTable dt = _wisbombill;

            //定义父节点
            Node node = new Node();
            // Node IDs have the form bombill_id#material_id#GUID. The GUID keeps IDs unique when
            // one material appears in several branches, and NodeLoad later splits on '#' to read
            // the material id from the second segment. For example, bill 12 and material M01 give
            // 12#M01#<guid>.
            node.NodeID = dt.Rows[0]["bombill_id"].ToString() + "#" + dt.Rows[0]["material_id"].ToString() + "#" + System.Guid.NewGuid();
            node.Text = dt.Rows[0]["material_id"].ToString() + "(" + dt.Rows[0]["MATERIAL_NAME"].ToString() + ")";
            node.Expanded = true;
            node.Icon = Icon.WrenchScrewdriver;
            // The root has no parent, so parent_id is an empty string. Raw-mode attributes are
            // sent unquoted, as numbers; Value-mode ones are sent as quoted strings.
            node.CustomAttributes.Add(new ConfigItem("parent_id", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("bombill_id", dt.Rows[0]["bombill_id"].ToString(), ParameterMode.Raw));
            node.CustomAttributes.Add(new ConfigItem("bomver_id", dt.Rows[0]["bomver_id"].ToString(), ParameterMode.Raw));
            node.CustomAttributes.Add(new ConfigItem("material_id", dt.Rows[0]["material_id"].ToString(), ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", dt.Rows[0]["MATERIAL_NAME"].ToString(), ParameterMode.Value));
            // Any nodes passed in are discarded, so the collection always ends up holding exactly
            // this single root.
            nodes.Clear();
            nodes.Add(node);

           //递归调用方法创建父节点的子节点。
            CreateTree(node, dt.Rows[0]["bomver_id"].ToString(), 0);
            return nodes;
        }
        /// <summary>
        /// 递归创建树
        /// </summary>
        /// <param name="root">父节点</param>
        /// <param name="rootValue">父节点的值</param>
        /// <param name="intDepth">递归深度，这里采用了广度记数，就是层数</param>
        private void CreateTree(Node root, string rootValue, int intDepth)
        {
            intDepth++;
            // Loads every bill row of the version given by rootValue; each row becomes one child
            // of root.
            DataTable treeItem = _bllbombill.Getbombill(rootValue);
            foreach (System.Data.DataRow item in treeItem.Rows)
            {
                Node newNode = new Node();
                newNode.NodeID = item["bombill_id"].ToString() + "#" + item["material_id"].ToString() + "#" + System.Guid.NewGuid(); ;
                newNode.Text = item["material_id"].ToString() + "(" + item["MATERIAL_NAME"].ToString() + ")";
                newNode.CustomAttributes.Add(new ConfigItem("parent_id", item["parent_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("bombill_id", item["bombill_id"].ToString(), ParameterMode.Raw));
                newNode.CustomAttributes.Add(new ConfigItem("material_id", item["material_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", item["MATERIAL_NAME"].ToString(), ParameterMode.Value));
                root.Children.Add(newNode);
                // A child counts as an assembly only if its own material has at least one BOM
                // version. Its first version row decides which bill the recursion descends into.
                DataTable dt1 = _bllbombill.Getbomversion(item["material_id"].ToString());
                if (dt1.Rows.Count == 0)
                {
                    // A material with no version ends its branch as a leaf.
                    newNode.Icon = Icon.PageYellow; newNode.Leaf = true;
                }
                else
                {
                    newNode.Icon = Icon.WrenchScrewdriver;
                    newNode.Leaf = false;
                    newNode.Expanded = false;
                    newNode.CustomAttributes.Add(new ConfigItem("bomver_id", dt1.Rows[0]["bomver_id"].ToString(), ParameterMode.Raw));
                    // Recursion stops only at materials without versions, so the whole subtree is
                    // built in one request. Each assembly node also carries bomver_id, so the
                    // client knows which version it stands for.
                    CreateTree(newNode, dt1.Rows[0]["bomver_id"].ToString(), intDepth);
                }
            }
        }


        /// <summary>
        /// 当节点点击是触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NodeLoad(object sender, NodeLoadEventArgs e)
        {
            // 节点的物料取其默认版本的组成
            DataTable version = _bllbombill.Getbomversion(e.NodeID.Split('#')[1]);
            // When the clicked node's material has no version, "0" is passed as the version id
            // instead of indexing an empty table.
            DataTable insttable = _bllbombill.Getbombill(version.Rows.Count == 0 ? "0" : version.Rows[0]["bomver_id"].ToString());
            foreach (DataRow item in insttable.Rows)
            {
                Node newNode = new Node();
                newNode.NodeID = item["bombill_id"].ToString() + "#" + item["material_id"].ToString() + "#" + System.Guid.NewGuid();
                newNode.Text = item["material_id"].ToString() + "(" + item["MATERIAL_NAME"].ToString() + ")";
                newNode.CustomAttributes.Add(new ConfigItem("parent_id", item["parent_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("bombill_id", item["bombill_id"].ToString(), ParameterMode.Raw));
                newNode.CustomAttributes.Add(new ConfigItem("material_id", item["material_id"].ToString(), ParameterMode.Value));
                newNode.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", item["MATERIAL_NAME"].ToString(), ParameterMode.Value));
                DataTable dt1 = _bllbombill.Getbomversion(item["material_id"].ToString());
                if (dt1.Rows.Count == 0)
                {
                    newNode.Icon = Icon.PageYellow; newNode.Leaf = true;
                }
                else
                {
                    newNode.Icon = Icon.WrenchScrewdriver;
                    newNode.Leaf = false;
                    // Only one level is built here. Assembly children stay collapsed, and their
                    // own children are fetched by a later NodeLoad call when they are expanded.
                    newNode.Expanded = false;
                    newNode.CustomAttributes.Add(new ConfigItem("bomver_id", dt1.Rows[0]["bomver_id"].ToString(), ParameterMode.Raw));
                }
                e.Nodes.Add(newNode);
            }
        }

        [DirectMethod]
        public void GetBomMaterialInfo(string BomMaterialId)
        {
            // The user id and name come from two separate LoginUserInfo instances. They are passed
            // to selectmid2 together with the material id, and nothing is returned to the client.
            string userID = new LoginUserInfo().UserID;
            string userName = new LoginUserInfo().UserName;
            bllBomVersin se = new bllBomVersin();
            se.selectmid2(BomMaterialId, userID, userName);

        }

        [DirectMethod]
        public void DeleteBomversion(int bomverid_2)
        {
            // A version id of 0 is ignored without any message.
            if (bomverid_2 != 0)
            {
               
                // Deletion is refused while the version still has bill rows, and then while it
                // still has process steps. Only when both checks find nothing is the version
                // deleted and the version grid reloaded.
                DataTable dt3 = _bllBomVersin.GetVWisBombill(bomverid_2);
                if (dt3.Rows.Count > 0)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "此BOM和工艺版本关联物料组成，请先删除物料组成！");
                }
                else
                {
                    bllProcessBill pb = new bllProcessBill();
                    DataTable dt4 = pb.GetProcess(bomverid_2);
                    if (dt4.Rows.Count > 0)
                    {
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "此BOM和工艺版本关联工序，请先删除工序！");
                    }

                    else
                    {
                        _bllBomVersin.DeleteBomVersion(bomverid_2);
                        ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "删除成功");
                        this.gpnl.GetStore().Reload();
                    }
                }
            }
        }

        [DirectMethod]
        public void Delete()
        {


            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "保存成功");

        }

        [DirectMethod]
        public void DeleteBomBill(string Values)
        {

            bllBomVersin _iedRes1 = new bllBomVersin();
            // Values is a JSON array of row objects. Each object must carry a bombill_id key, or
            // the dictionary lookup throws KeyNotFoundException after the earlier rows have
            // already been deleted.
            Dictionary<string, string>[] dt = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty selection returns without reloading the grid or showing a message.
            if (dt.Count() == 0)
            {               
                return;
            }

            foreach (var rowData in dt)
            {
                _iedRes1.DeleteBombill(rowData["bombill_id"]);
            }
            this.gpnlBill.GetStore().Reload();
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "删除成功");
        }

        /// <summary>
        /// 物料版本复制
        /// </summary>
        /// <param name="oldmaterialId1"></param>
        /// <param name="oldbomverId1"></param>
        /// <param name="materialid"></param>
        /// <param name="bomverId"></param>
        /// <returns></returns>
        [DirectMethod]
        public int CopytBomversion(string oldmaterialId1, string oldbomverId1, string materialid, string bomverId)
        {
          
            // The copy runs only when ifBomConflict returns true; otherwise -1 tells the client
            // that nothing was done.
            if (_bllBomVersin.ifBomConflict(oldbomverId1, materialid))
            {
                // Passes the source and target material and version to the four-argument overload;
                // the table it returns is not used.
                _bllBomVersin.GetVWisBombill(oldmaterialId1, oldbomverId1, materialid, bomverId);

                // The bill grid is then rebound for the version held in BomversionId, not for the
                // bomverId argument.
                DataTable dt = this._bllBomVersin.GetVWisBombill(int.Parse(this.BomversionId.Text));
                Store store1 = this.gpnlBill.GetStore();
                store1.DataSource = dt;

                store1.DataBind();
                return 1;
            }
            else
            {
                return -1;
            }
        }


        [DirectMethod]
        public string CheckBom(string materialid, string bomverId)
        {
            // Returns "ok" when the two-argument lookup finds no rows for this material and
            // version, and "no" otherwise.
            DataTable dt = this._bllBomVersin.GetVWisBombill(materialid, bomverId);
            if (dt.Rows.Count == 0)
            {
                return "ok";
            }
            else
            {
                return "no";
            }

        }
        #endregion

    }
}
