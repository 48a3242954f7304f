/*
 * Shows and edits the bill of materials for one material, whose ID sits in the hidden field
 * CurrentMaterialID, on an Ext.Net page. InitStore binds that material and its direct child bill
 * lines to two grids. RefreshMenu fills source, and InitTree and CreateTree use it to build a
 * two-level tree that goes back to the client as JSON, while NodeLoad fetches deeper levels when a
 * node is expanded. ShowBillEditWin fills the edit window, btnSave_Click reads it back into a
 * model and saves it, and Delete removes the selected lines by P_ID. RefreshMenuSection fills li,
 * ni and oi, which InitTreeSection and CreateTreeSection read to build a checkable tree of
 * sections and their processes; SaveMaterialSection and SaveDefaultMaterialSection write the
 * checked sections back. Each of these fields is filled in the same request just before the tree
 * builders read it, so the filling call has to run first.
 */
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialBillGradual : PageBase
    {
        #region 全局变量
        /// <summary>
        /// Business-layer helpers, one set per page instance; every handler below goes through them
        /// for reads and writes.
        /// </summary>
        private Core.Bussiness.bllMaterial _bllMaterial = new Core.Bussiness.bllMaterial();
        private Core.Bussiness.bllMaterialBill _bllMaterialBill = new Core.Bussiness.bllMaterialBill();
        private Core.Bussiness.bllMaterialSection _bllMaterialSection = new Core.Bussiness.bllMaterialSection();
        /// <summary>
        /// Filled only by RefreshMenuSection; CreateTreeSection makes one depth-1 node for each
        /// entry.
        /// </summary>
        List<Core.Model.BOM_SECTION> li = new List<Core.Model.BOM_SECTION>();//所有工段
        /// <summary>
        /// Section-to-process links, filtered by SECTION_ID both to decide whether a section node
        /// is a leaf and to create its depth-2 process nodes.
        /// </summary>
        List<Core.Model.BOM_SECTION_PROCESS> ni = new List<Core.Model.BOM_SECTION_PROCESS>();//所有工艺流程
        /// <summary>
        /// Links between the current material and sections; a match marks the section node as
        /// checked and supplies its DEFAULT_FLAG.
        /// </summary>
        List<Core.Model.BOM_MATERIAL_SECTION> oi = new List<Core.Model.BOM_MATERIAL_SECTION>();//所有工段流程

        /// <summary>
        /// Set only by RefreshMenu, and InitTree reads it, so InitTree needs RefreshMenu to have
        /// run earlier in the same request.
        /// </summary>
        List<Core.Model.BomMaterialBill> source; //物料BOM结构的数据列表

        #endregion

        #region 主页事件

        // <summary>
        /// 初始化内容
        /// </summary>
        // <param name="sender"></param>
        // <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both branches do nothing, so the first load binds no data on the server; grids and
            // trees get their data through the store read handler and the direct methods.
            if (!X.IsAjaxRequest)
            {
            }
        }
        /// <summary>
        /// 查询物料信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            // Both stores are keyed by CurrentMaterialID: the material grid gets a one-row list
            // holding that material, and the bill grid gets its direct sub-lines.
            Store store1 = this.gpnl.GetStore();
            // The single material is wrapped in a list because the store binds a collection.
            List<Core.Model.BOM_MATERIAL> listMaterial = new List<Core.Model.BOM_MATERIAL>() { _bllMaterial.GetMaterial(CurrentMaterialID.Value.ToString()) };
            store1.DataSource = listMaterial;
            store1.DataBind();
           
            Store store2 = this.gpnlBill.GetStore();
            // Only direct children of the current material are listed here; deeper levels appear
            // only in the tree.
            List<Core.Model.BomMaterialBill> listBill = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(CurrentMaterialID.Value.ToString());
            store2.DataSource = listBill;
            store2.DataBind();
        }
        /// <summary>
        /// 刷新BOM项目列表
        /// </summary>
        [DirectMethod]
        public void GetMaterialInfo()
        {
            // Reloading asks the material grid's store to read its data again, so the grid shows
            // lines that were just saved or deleted.
            this.gpnl.GetStore().Reload();
        }
        #endregion

        #region 加载BOM项目
        /// <summary>
        /// 树形菜单
        /// </summary>
        [DirectMethod]
        public string RefreshMenu(string QueryType, string MaterialID)
        {
            // The tree, section and main panels are made visible before the tree is built.
            this.tpnl.Hidden = false;
            this.pnlSection.Hidden = false;
            this.pnl.Hidden = false;
            // QueryType "1" takes the direct sub-lines and "2" takes the in-stock list with both
            // extra filters null; any other value leaves source unchanged.
            if (QueryType == "1")
            {
                source = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(MaterialID);
                // The root record is appended so that InitTree can find it as the item with an
                // empty PARENT_ID.
                source.Add(_bllMaterialBill.GetMaterialBillRoot(MaterialID));
            }
            else if (QueryType == "2")
            {
                source = _bllMaterialBill.GetMaterialBillListByMaterialIDInStock(MaterialID, null, null);
                source.Add(_bllMaterialBill.GetMaterialBillRoot(MaterialID));
            }
            // InitTree clears and refills the tree panel's root collection, which is then
            // serialized for the client.
            NodeCollection tree = InitTree(this.tpnl.Root);
            return tree.ToJson();
        }
        /// <summary>
        /// 加载树形菜单
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            if (nodes == null)
                nodes = new NodeCollection();
            // The root is the first item whose PARENT_ID is null or empty; if there is none,
            // FirstOrDefault gives null and the next line throws NullReferenceException.
            Core.Model.BomMaterialBill bomMaterialBill = source.Where(x => string.IsNullOrEmpty(x.PARENT_ID)).FirstOrDefault();
            Node root = new Node();
            // NodeID has the form P_ID#MATERIAL_ID#guid, and NodeLoad takes index 1 after
            // Split('#'), e.g. "A1#M100#<guid>" gives "M100"; the GUID keeps IDs unique when one
            // material appears in several branches, and index 1 is the material ID only while P_ID
            // holds no '#'.
            root.NodeID = bomMaterialBill.P_ID + "#" + bomMaterialBill.MATERIAL_ID + "#" + Guid.NewGuid();
            root.Text = bomMaterialBill.MATERIAL_ID + "(" + bomMaterialBill.MATERIAL_NAME + ")";
            root.Expanded = true;
            root.Icon = Icon.Link;
            // The root has no parent, so its PARENT_ID attribute is an empty string.
            root.CustomAttributes.Add(new ConfigItem("PARENT_ID", "", ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("P_ID", bomMaterialBill.P_ID, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", bomMaterialBill.MATERIAL_ID, ParameterMode.Value));
            root.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", bomMaterialBill.MATERIAL_NAME, ParameterMode.Value));
            //清空文档结构中的所有节点。
            nodes.Clear();
            nodes.Add(root);
            //显示子级节点
            CreateTree(root, bomMaterialBill.MATERIAL_ID, 0);
            return nodes;
        }
        /// <summary>
        /// 显示树形目录结构的子级节点。
        /// </summary>
        /// <param name="root">当前的节点。</param>
        /// <param name="rootValue">当前节点的值。</param>
        /// <param name="intDepth">树形结构的深度。</param>
        private void CreateTree(Node root, string rootValue, int intDepth)
        {
            //树形结构的深度做累加。
            intDepth += 1;
            // Only the call at depth 1 adds children; the recursive call below passes 1, which
            // becomes 2 and fails this check, so the tree holds the root plus one level and
            // NodeLoad supplies the rest.
            if (intDepth == 1)
            {
                // Children come from the business layer keyed by material ID, not from source,
                // which serves only to locate the root.
                List<Core.Model.BomMaterialBill> bomMaterialBillList = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(rootValue);
                foreach (var item in bomMaterialBillList)
                {
                    Node node1 = new Node();
                    node1.NodeID = item.P_ID + "#" + item.MATERIAL_ID + "#" + Guid.NewGuid();
                    node1.Text = item.MATERIAL_ID + "(" + item.MATERIAL_NAME + ")";
                    node1.CustomAttributes.Add(new ConfigItem("PARENT_ID", item.PARENT_ID, ParameterMode.Value));
                    node1.CustomAttributes.Add(new ConfigItem("P_ID", item.P_ID, ParameterMode.Value));
                    node1.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", item.MATERIAL_ID, ParameterMode.Value));
                    node1.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", item.MATERIAL_NAME, ParameterMode.Value));
                    root.Children.Add(node1);

                    // One more query per child, used only to pick leaf or branch styling.
                    List<Core.Model.BomMaterialBill> bomMaterialBillXiaList = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(item.MATERIAL_ID);
                    //第二阶目录样式
                    if (bomMaterialBillXiaList.Count == 0)
                    {
                        node1.Icon = Icon.Paper;
                        node1.Leaf = true;
                    }
                    else
                    {
                        node1.Icon = Icon.Link;
                        node1.Leaf = false;
                        node1.Expanded = false;
                        // This call adds nothing, because depth reaches 2 inside it; the node
                        // stays collapsed and its children arrive through NodeLoad when the user
                        // expands it.
                        CreateTree(node1, item.MATERIAL_ID, intDepth);
                    } 
                }
                
            }
          
        }
        /// <summary>
        /// 加载二阶目录节点信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NodeLoad(object sender, NodeLoadEventArgs e)
        {
            // Runs when the client expands an unloaded node; the material ID comes from index 1 of
            // the '#'-split NodeID built by InitTree, CreateTree or this method, and one level of
            // children is returned.
            List<Core.Model.BomMaterialBill> bomMaterialBillList = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(e.NodeID.Split('#')[1]);
            foreach (var item in bomMaterialBillList)
            {
                Node node1 = new Node();
                node1.NodeID = item.P_ID + "#" + item.MATERIAL_ID + "#" + Guid.NewGuid();
                node1.Text = item.MATERIAL_ID + "(" + item.MATERIAL_NAME + ")";
                node1.CustomAttributes.Add(new ConfigItem("PARENT_ID", item.PARENT_ID, ParameterMode.Value));
                node1.CustomAttributes.Add(new ConfigItem("P_ID", item.P_ID, ParameterMode.Value));
                node1.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", item.MATERIAL_ID, ParameterMode.Value));
                node1.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", item.MATERIAL_NAME, ParameterMode.Value));
                // The grandchildren are fetched only to set the leaf flag and icon; they are
                // loaded when this node is expanded in turn.
                List<Core.Model.BomMaterialBill> bomMaterialBillXiaList = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(item.MATERIAL_ID);
                //第二阶目录样式
                if (bomMaterialBillXiaList.Count == 0)
                {
                    node1.Icon = Icon.Paper;
                    node1.Leaf = true;
                }
                else
                {
                    node1.Icon = Icon.Link;
                    node1.Leaf = false;
                    node1.Expanded = false;
                }
                e.Nodes.Add(node1);
            }
        }
        #endregion

        #region BOM编辑
        /// <summary>
        /// 保存BOM结构
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // The material code is the only required field; nothing is saved without it.
            if (string.IsNullOrEmpty(this.wucMaterialBill.Text))
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "请输入物料编码");
            }
            else
            {
                Core.Model.BOM_MATERIAL_BILL model = new Core.Model.BOM_MATERIAL_BILL();
                // For a new line ShowBillEditWin sets only tfdParentID, so P_ID is whatever tfdPID
                // already holds.
                model.PARENT_ID = tfdParentID.Text;//父物料ID
                model.P_ID = tfdPID.Text;//本身ID               
                model.HEIRARCHY_TYPE = tfdHeirarchyType.Text; //层级类型
                model.MATERIAL_ID = this.wucMaterialBill.Text; //物料ID
                if (string.IsNullOrEmpty(this.tfdMaterialNum.Text) || this.tfdMaterialNum.Text == "null")
                    model.MATERIAL_NUM = null; //物料数量
                else
                    model.MATERIAL_NUM = Convert.ToDouble(this.tfdMaterialNum.Text);
                if (string.IsNullOrEmpty(this.tfdAttachMentNum.Text) || this.tfdAttachMentNum.Text == "null")
                    model.ATTACHMENT_NUM = null; //附件数量
                else
                    model.ATTACHMENT_NUM = Convert.ToDouble(this.tfdAttachMentNum.Text);
                // int.Parse throws on text that is not a whole number, such as "2.5".
                if (string.IsNullOrEmpty(this.tfdSeqNO.Text) || this.tfdSeqNO.Text == "null")
                    model.SEQ_NO = null; //置无顺序
                else
                    model.SEQ_NO = int.Parse(this.tfdSeqNO.Text);//序号                                                                                                                                                                                                                         
                // An edited line keeps its original creator and date from the form; a new line
                // gets the logged-in user and the current time. DateTime.Parse reads back the text
                // written by ShowBillEditWin using the current culture.
                model.CREATE_USER = string.IsNullOrEmpty(this.tfdCreateUser.Text) ? new LoginUserInfo().UserID : this.tfdCreateUser.Text; //创建用户
                model.CREATE_DATE = string.IsNullOrEmpty(this.tfdCreateDate.Text) ? DateTime.Now : DateTime.Parse(this.tfdCreateDate.Text); //创建时间               
                // The modifier and the modify time are always replaced, whatever the read-only
                // form fields show.
                model.MODIFY_USER = new LoginUserInfo().UserID; //修改用户
                model.MODIFY_DATE = DateTime.Now; //修改时间
                model.REMARK = this.tfdRemark.Text; //备注
                model.FIGURE_NUMBER = this.tfdFigureNumber.Text; //图纸号

                // Any non-empty return counts as success and is taken to be the saved line's ID.
                string strRetValue = _bllMaterialBill.SaveMaterialBill(model);
                if (!string.IsNullOrEmpty(strRetValue))
                {
                    GetMaterialInfo();
                    // The returned ID is written back so the form holds the saved line's ID.
                    tfdPID.Text = strRetValue;
                    this.BillEditWin.Hide();
                }
                else
                {
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
                }
            }
        }
        /// <summary>
        /// 编辑BOM
        /// </summary>
        [DirectMethod]
        public void ShowBillEditWin(string PID)
        {
            //PID为空，改为新增
            if (string.IsNullOrEmpty(PID))
                this.tfdParentID.Text= this.CurrentMaterialID.Value.ToString();
            else
            {
                // MATERIAL_NUM, ATTACHMENT_NUM and SEQ_NO are nullable (btnSave_Click assigns null
                // to them), so a missing value becomes an empty string here, which btnSave_Click
                // reads back as null.
                Core.Model.BOM_MATERIAL_BILL model = _bllMaterialBill.GetMaterialBill(PID);
                this.tfdParentID.Text = model.PARENT_ID;
                this.tfdPID.Text = model.P_ID;
                this.tfdHeirarchyType.Text = model.HEIRARCHY_TYPE;
                this.wucMaterialBill.Text = model.MATERIAL_ID;                
                this.tfdMaterialNum.Text = model.MATERIAL_NUM.ToString();
                this.tfdAttachMentNum.Text = model.ATTACHMENT_NUM.ToString();
                this.tfdSeqNO.Text = model.SEQ_NO.ToString();
                this.tfdCreateUser.Text = model.CREATE_USER;
                this.tfdCreateDate.Text = model.CREATE_DATE.ToString();
                this.tfdModifyUser.Text = model.MODIFY_USER;
                this.tfdModifyDate.Text = model.MODIFY_DATE.ToString();
                this.tfdRemark.Text = model.REMARK;
                this.tfdFigureNumber.Text = model.FIGURE_NUMBER;
            }
             // The window opens in both cases; for a new line only tfdParentID is set, so the
             // other fields keep whatever values they already hold.
             this.BillEditWin.Show(); ;

        }
        #endregion

        
        #region 删除BOM

        /// <summary>
        /// 删除数据
        /// </summary>
        [DirectMethod]
        public void Delete(string Values)
        {
            // Values is a JSON array of row objects, e.g. [{"P_ID":"a"},{"P_ID":"b"}] deletes two
            // lines; an empty array returns without reloading.
            var teams = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            //当没有选中的值时直接返回不执行下面的操作
            if (teams.Count() == 0)
            {
                return;
            }
            foreach (var t in teams)
            {
                // One delete call per row, with results not checked; a row without a P_ID key
                // throws KeyNotFoundException and stops the remaining deletes.
                _bllMaterialBill.DeleteMaterialBill(t["P_ID"]);
            }
            this.gpnl.GetStore().Reload();
        }
        #endregion

        #region 工段流程关联
        /// <summary>
        /// 树形菜单
        /// </summary>
        [DirectMethod]
        public string RefreshMenuSection()
        {
            // The three fields have to be filled before InitTreeSection, because CreateTreeSection
            // reads them.
            li = _bllMaterialSection.GetMaterialSectionList();
            ni = _bllMaterialSection.GetRelationSectionProcess();
            oi = _bllMaterialSection.GetRelationMaterialSection(CurrentMaterialID.Value.ToString());
            NodeCollection tree = InitTreeSection(this.tpnlSection.Root);
            return tree.ToJson();
        }
        /// <summary>
        /// 加载树形菜单
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public NodeCollection InitTreeSection(NodeCollection nodes)
        {
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            // The root has empty text and an empty ID but carries the same attribute keys as the
            // other nodes, so client code can read every node the same way.
            Node node = new Node();
            node.Text = "";
            node.NodeID = "";
            node.Expanded = true;
            node.CustomAttributes.Add(new ConfigItem("DEPTH", "0", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("P_ID", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SECTION_ID", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SECTION_NAME", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", "", ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));

            nodes.Clear();
            nodes.Add(node);

            // The empty root value and depth 0 make CreateTreeSection start at the section level.
            CreateTreeSection(node, "", 0);

            return nodes;
        }
        /// <summary>
        /// 显示树形目录结构的子级节点。
        /// </summary>
        /// <param name="tnRoot">当前的节点。</param>
        /// <param name="strRootValue">当前节点的值。</param>
        /// <param name="intDepth">树形结构的深度。</param>
        private void CreateTreeSection(Node tnRoot, string strRootValue, int intDepth)
        {
            //树形结构的深度做累加。
            intDepth += 1;
            // Depth 1 adds one node per section in li, and each recursive call at depth 2 takes
            // the else branch to add that section's processes, giving three levels: root,
            // sections, processes.
            if (intDepth == 1)
            {
                foreach (Core.Model.BOM_SECTION dr in li)
                {
                    Node n = new Node();
                    n.Text = dr.SECTION_NAME + "(" + dr.SECTION_DSCR + ")";
                    // Section nodes use SECTION_ID as their NodeID, while process nodes use the
                    // link's P_ID.
                    n.NodeID = dr.SECTION_ID;
                    n.CustomAttributes.Add(new ConfigItem("DEPTH", "1", ParameterMode.Value));
                    n.CustomAttributes.Add(new ConfigItem("P_ID", "", ParameterMode.Value));
                    n.CustomAttributes.Add(new ConfigItem("SECTION_ID", dr.SECTION_ID, ParameterMode.Value));
                    n.CustomAttributes.Add(new ConfigItem("SECTION_NAME", dr.SECTION_NAME, ParameterMode.Value));
                    n.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", dr.SECTION_DSCR, ParameterMode.Value));

                    n.Icon = Icon.Link;

                    // The first link in oi with the same SECTION_ID checks the node;
                    // DEFAULT_FLAG.Value throws InvalidOperationException if the flag is null, and
                    // the value 1 switches the icon to Tag.
                    Core.Model.BOM_MATERIAL_SECTION model = oi.Where(y => y.SECTION_ID == dr.SECTION_ID).FirstOrDefault();
                    if (model != null)
                    {
                        n.Checked = true;
                        n.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", model.DEFAULT_FLAG.Value.ToString(), ParameterMode.Value));
                        if (model.DEFAULT_FLAG.Value == 1)
                            n.Icon = Icon.Tag;
                    }
                    else
                    {
                        n.Checked = false;
                        n.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));
                    }
                    n.Expanded = true;
                    // Only the count is used: a section with no processes is marked as a leaf, and
                    // otherwise Leaf keeps its default.
                    List<Core.Model.BOM_SECTION_PROCESS> scList = ni.Where(y => y.SECTION_ID == dr.SECTION_ID).ToList();
                    if (scList.Count == 0)
                        n.Leaf = true;
                    tnRoot.Children.Add(n);
                    CreateTreeSection(n, dr.SECTION_ID, intDepth);
                }
            }
            else
            {                
                // Where gives a possibly empty sequence; an empty one adds no process nodes.
                var sc = ni.Where(x => x.SECTION_ID == strRootValue);
                if (sc != null)
                {
                    foreach (Core.Model.BOM_SECTION_PROCESS dr in sc)
                    {
                        Node n = new Node();
                        n.Text = dr.BOM_PROCESS.PROCESS_NAME + "(" + dr.BOM_PROCESS.PROCESS_DSCR + ")";
                        n.NodeID = dr.P_ID;
                        n.CustomAttributes.Add(new ConfigItem("DEPTH", "2", ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("P_ID", dr.P_ID, ParameterMode.Value));
                        // The SECTION_ID attribute carries the process ID here, and
                        // SaveMaterialSection reads this attribute from every checked node.
                        n.CustomAttributes.Add(new ConfigItem("SECTION_ID", dr.BOM_PROCESS.PROCESS_ID, ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("SECTION_NAME", dr.BOM_PROCESS.PROCESS_NAME, ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", dr.BOM_PROCESS.PROCESS_DSCR, ParameterMode.Value));

                        // Hours and hour cost are attached only to process nodes; section nodes
                        // carry no such attributes.
                        n.CustomAttributes.Add(new ConfigItem("HOUR", dr.HOUR.ToString(), ParameterMode.Value));
                        n.CustomAttributes.Add(new ConfigItem("HOUR_COST", dr.HOUR_COST.ToString(), ParameterMode.Value));
                        // The empty flag is read as 0 by SaveMaterialSection.
                        n.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));

                        n.Icon = Icon.Paper;
                        n.Expanded = true;
                        n.Leaf = true;
                        tnRoot.Children.Add(n);
                    }
                }
            }

        }

        /// <summary>
        /// 保存工段关联
        /// </summary>
        [DirectMethod]
        public void SaveMaterialSection()
        {
            // i numbers the checked nodes 1, 2, 3 in the order of CheckedNodes, and this becomes
            // each link's SEQ_NO.
            int i = 0;
            List<Core.Model.BOM_MATERIAL_SECTION> listSave = new List<Core.Model.BOM_MATERIAL_SECTION>();
            Core.Model.BOM_MATERIAL_SECTION modelSave = null;
            int iret = 0;
            // With no checked nodes, an empty list is passed for the current material; a result
            // above 0 counts as success.
            if (this.tpnlSection.CheckedNodes == null)
            {
                iret = _bllMaterialSection.SaveRelationMaterialSection(listSave, CurrentMaterialID.Value.ToString());
                if (iret > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
            else
            {
                foreach (Ext.Net.SubmittedNode node in this.tpnlSection.CheckedNodes)
                {
                    i += 1;
                    modelSave = new Core.Model.BOM_MATERIAL_SECTION();
                    // Each save gives every link a new GUID, so link IDs do not carry over between
                    // saves.
                    modelSave.P_ID = ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid;
                    modelSave.SECTION_ID = node.Attributes["SECTION_ID"].ToString();
                    modelSave.MATERIAL_ID = CurrentMaterialID.Value.ToString();
                    modelSave.SEQ_NO = i;
                    // Only the text "1" becomes 1; anything else, including the empty flag on
                    // unlinked sections, becomes 0.
                    modelSave.DEFAULT_FLAG= node.Attributes["DEFAULT_FLAG"].ToString() == "1" ? 1 : 0;
                    listSave.Add(modelSave);
                }
                // If no checked section is marked as default, the first one is, e.g. checked A and
                // B with empty flags gives A the value 1; if CheckedNodes is non-null but empty,
                // FirstOrDefault gives null and the assignment throws NullReferenceException.
                if (listSave.Where(x => x.DEFAULT_FLAG == 1).FirstOrDefault() == null)
                {
                     listSave.FirstOrDefault().DEFAULT_FLAG = 1;//未默认工艺路线时获取勾选的第一条设置为默认
                }
                iret = _bllMaterialSection.SaveRelationMaterialSection(listSave, CurrentMaterialID.Value.ToString());
                if (iret > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }
        /// <summary>
        /// Only the first checked node's SECTION_ID is saved as the material's default section; any
        /// other checked nodes are ignored, and with none checked the user is only prompted.
        /// </summary>
        [DirectMethod]
        public void SaveDefaultMaterialSection()
        {
            if (this.tpnlSection.CheckedNodes == null)
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要编辑的行！");
            }
            else
            {
                int i = _bllMaterialSection.SaveRelationDefaultMaterialSection(this.tpnlSection.CheckedNodes.FirstOrDefault().Attributes["SECTION_ID"].ToString(), CurrentMaterialID.Value.ToString());
                if (i > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
        }
        #endregion
    }
}
