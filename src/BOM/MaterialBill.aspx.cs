/*
 * Code-behind for a page that edits a material's bill of materials and its section links,
 * answering Ext.Net direct events and direct methods from the client. One path builds a BOM tree.
 * RefreshMenu loads a flat list of bill entries into source, and InitTree and CreateTree nest each
 * entry under the entry whose MATERIAL_ID equals its PARENT_ID, returning the nodes as JSON. The
 * bill grids are bound in InitStore from the material held in the CurrentMaterialID hidden field,
 * and ShowBillEditWin, btnSave_Click and Delete read, write and remove single bill lines through
 * bllMaterialBill. A second path fills li, ni and oi in RefreshMenuSection and turns them into a
 * section-and-process tree whose checked sections SaveMaterialSection and
 * SaveDefaultMaterialSection store. The list fields are page state for one request, so each tree
 * is loaded and built within the same call.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.BOM
{
    /// <summary>
    /// Page class; several of its methods key off CurrentMaterialID.Value, the hidden field holding
    /// the material being edited.
    /// </summary>
    public class MaterialBill : PageBase
    {
        #region 字段定义

        /// <summary>
        /// Business-layer helpers created with each page instance; every data read and write in the
        /// page goes through one of these three.
        /// </summary>
        bllMaterial _bllMaterial = new bllMaterial();//物料
        bllMaterialBill _bllMaterialBill = new bllMaterialBill();//BOM主表
        bllMaterialSection _bllMaterialSection = new bllMaterialSection();//物料工段


        /// <summary>
        /// Lookup lists for the section tree: li holds the sections, ni the section-to-process
        /// links and oi the current material's section links. RefreshMenuSection fills them and
        /// CreateTreeSection reads them, so on any other call they are still the empty lists made
        /// here.
        /// </summary>
        List<BOM_SECTION> li = new List<BOM_SECTION>();
        List<BOM_SECTION_PROCESS> ni = new List<BOM_SECTION_PROCESS>();
        List<BOM_MATERIAL_SECTION> oi = new List<BOM_MATERIAL_SECTION>();

        #endregion 字段定义

        #region 控件

        /// <summary>
        /// Controls declared in the markup; the page framework assigns each field to the control
        /// whose ID matches its name.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden CurrentMaterialID;
        protected Ext.Net.FormPanel fpnl;
        protected Ext.Net.ComboBox cbxQuery;
        protected ALSAREL.Site.UserControls.wucChooseMaterial wucMaterial;
        protected Ext.Net.Button btnQuery;
        protected Ext.Net.TreePanel tpnl;
        protected Ext.Net.TreeView TreeView;
        protected Ext.Net.Panel pnlSection;
        protected Ext.Net.Button btnSaveSection;
        protected Ext.Net.Button btnSaveDefault;
        protected Ext.Net.TreePanel tpnlSection;
        protected Ext.Net.Panel pnl;
        protected Ext.Net.GridPanel gpnl;
        protected Ext.Net.Store Store;
        protected Ext.Net.GridView GridView;
        protected Ext.Net.GridPanel gpnlBill;
        protected Ext.Net.Button btnAdd;
        protected Ext.Net.Button btnEdit;
        protected Ext.Net.Button btnDelete;
        protected Ext.Net.Store StoreBill;
        protected Ext.Net.GridView GridViewBill;
        protected Ext.Net.Window BillEditWin;
        protected Ext.Net.FormPanel BillEditForm;
        protected Ext.Net.TextField tfdParentID;
        protected Ext.Net.TextField tfdPID;
        protected Ext.Net.TextField tfdHeirarchyType;
        protected ALSAREL.Site.UserControls.wucChooseMaterial wucMaterialBill;
        protected Ext.Net.NumberField tfdMaterialNum;
        protected Ext.Net.NumberField tfdAttachMentNum;
        protected Ext.Net.NumberField tfdSeqNO;
        protected Ext.Net.TextField tfdCreateUser;
        protected Ext.Net.TextField tfdCreateDate;
        protected Ext.Net.TextField tfdModifyUser;
        protected Ext.Net.TextField tfdModifyDate;
        protected Ext.Net.TextField tfdRemark;
        protected Ext.Net.Button btnSave;

        #endregion 控件

        /// <summary>
        /// Flat list of bill entries that InitTree and CreateTree search; it is set only inside
        /// RefreshMenu, so a tree can be built only in the same call that loaded it.
        /// </summary>
        private List<BomMaterialBill> source;//BOM树
        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest) { }
        }

        #endregion Page_Load

        #region BO清单
        /// <summary>
        /// 加载数据
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            #region 物料主数据

            // Binds gpnl's store to a one-item list, the material record fetched for the hidden
            // CurrentMaterialID value.
            Store store = gpnl.GetStore();
            List<BOM_MATERIAL> list = new List<BOM_MATERIAL>()
            {
                _bllMaterial.GetMaterial(CurrentMaterialID.Value.ToString())
            };
            store.DataSource = list;
            store.DataBind();

            #endregion 物料主数据

            #region BOM信息

            // Binds the bill grid to the lines whose parent is the current material, so each call
            // refreshes both stores together.
            Store storeBill = gpnlBill.GetStore();
            List<BomMaterialBill> bill = _bllMaterialBill.GetMaterialSubBillListByParentMaterialID(CurrentMaterialID.Value.ToString());
            storeBill.DataSource = bill;
            storeBill.DataBind();

            #endregion BOM信息
        }

        /// <summary>
        /// 查询部件信息
        /// </summary>
        [DirectMethod]
        public void GetMaterialInfo()
        {
            // Asks the client to reload gpnl's store; btnSave_Click calls this after a successful
            // save.
            this.gpnl.GetStore().Reload();
        }
        /// <summary>
        /// 刷新菜单树
        /// </summary>
        /// <param name="QueryType">查询类型(1:无可视化 2:使用中)</param>
        /// <returns></returns>
        [DirectMethod]
        public string RefreshMenu(string QueryType, string MaterialID)
        {
            // Makes the tree panel and both side panels visible before the tree is returned.
            tpnl.Hidden = false;
            pnlSection.Hidden = false;
            pnl.Hidden = false;


            // QueryType "1" loads every bill entry for the material and "2" uses the stock query
            // with both extra arguments null; source must be set here before InitTree runs, since
            // InitTree and CreateTree read only this field.
            if (QueryType == "1")//无可视化 
                source = _bllMaterialBill.GetMaterialBillListByMaterialIDAll(MaterialID);
            else if (QueryType == "2")//使用中
                source = _bllMaterialBill.GetMaterialBillListByMaterialIDInStock(MaterialID, null, null);

            // InitTree clears tpnl.Root and rebuilds it; the returned JSON string is what the
            // client uses to render the tree.
            NodeCollection ncRoot = InitTree(tpnl.Root);
            return ncRoot.ToJson();
        }

        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="NodeCollection"></param>
        public NodeCollection InitTree(NodeCollection nodes)
        {
            // A null collection is replaced by a new one, so the method still returns a usable
            // collection.
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }
            // The root is the first entry whose PARENT_ID is null or empty; source is expected to
            // contain such an entry.
            BomMaterialBill _MaterialBill = source.Where(x => string.IsNullOrEmpty(x.PARENT_ID)).FirstOrDefault();

            Node rootNode2 = new Node();
            rootNode2.NodeID = _MaterialBill.MATERIAL_ID + "叒" + Guid.NewGuid().ToString();
            rootNode2.Text = _MaterialBill.MATERIAL_ID + "(" + _MaterialBill.MATERIAL_NAME + ")";
            rootNode2.Expanded = true;
            rootNode2.Icon = Icon.ServerNetwork;
            // The root's PARENT_ID attribute is written as empty, matching how it was selected, so
            // every node carries the same four attribute keys.
            rootNode2.CustomAttributes.Add(new ConfigItem("PARENT_ID", "", ParameterMode.Value));
            rootNode2.CustomAttributes.Add(new ConfigItem("P_ID", _MaterialBill.P_ID, ParameterMode.Value));
            rootNode2.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", _MaterialBill.MATERIAL_ID, ParameterMode.Value));
            rootNode2.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", _MaterialBill.MATERIAL_NAME, ParameterMode.Value));

            // Clearing first makes each refresh replace the previous tree rather than add a second
            // root.
            nodes.Clear();
            nodes.Add(rootNode2);

            // Children are looked up by the root's MATERIAL_ID with depth 0, which CreateTree
            // raises to 1 for the first level.
            CreateTree(rootNode2, _MaterialBill.MATERIAL_ID, 0);
            return nodes;
        }

        /// <summary>
        /// BOM树
        /// </summary>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        private void CreateTree(Node root, string rootValue, int intDepth)
        {
            // intDepth counts levels below the root: the first call receives 0 and turns it into
            // 1, the next level gets 2, and so on.
            intDepth += 1;
            // Children are entries whose PARENT_ID equals this node's MATERIAL_ID, not its P_ID;
            // repeats that BomMaterialBillComparer counts as equal are dropped so each appears
            // once under this parent.
            List<BomMaterialBill> materialList = source.Where(x => x.PARENT_ID == rootValue).Distinct(new BomMaterialBillComparer()).ToList();

            using (var enumerator = materialList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var material = enumerator.Current;
                    Node rootNode4 = new Node();
                    // The NodeID joins the material ID, a separator character and a fresh GUID, so
                    // a material that appears under several parents still gets a distinct node ID
                    // each time; the plain ID stays in the MATERIAL_ID attribute.
                    rootNode4.NodeID = material.MATERIAL_ID + "叒" + Guid.NewGuid().ToString();
                    rootNode4.Text = material.MATERIAL_ID + "(" + material.MATERIAL_NAME + ")";
                    // Only the first level below the root starts expanded; a grandchild, for
                    // example, is built with intDepth 2 and stays collapsed.
                    if (intDepth <= 1)
                        rootNode4.Expanded = true;

                    rootNode4.CustomAttributes.Add(new ConfigItem("PARENT_ID", material.PARENT_ID, ParameterMode.Value));
                    rootNode4.CustomAttributes.Add(new ConfigItem("P_ID", material.P_ID, ParameterMode.Value));
                    rootNode4.CustomAttributes.Add(new ConfigItem("MATERIAL_ID", material.MATERIAL_ID, ParameterMode.Value));
                    rootNode4.CustomAttributes.Add(new ConfigItem("MATERIAL_NAME", material.MATERIAL_NAME, ParameterMode.Value));

                    root.Children.Add(rootNode4);
                    // The child filter is run here only to decide whether this node is a leaf; the
                    // recursive call repeats it to build the children, and recursion goes on as
                    // long as some entry names the current MATERIAL_ID as its PARENT_ID.
                    List<BomMaterialBill> materialListChild = source.Where(y => y.PARENT_ID == material.MATERIAL_ID).Distinct(new BomMaterialBillComparer()).ToList();
                    if (materialListChild.Count == 0)//无下一节点，标记为叶子
                    {
                        rootNode4.Icon = Icon.Cog;
                        rootNode4.Leaf = true;
                    }
                    else
                    {
                        rootNode4.Icon = Icon.ServerNetwork;
                        CreateTree(rootNode4, material.MATERIAL_ID, intDepth);
                    }
                }
            }
        }

        #region 编辑窗口


        /// <summary>
        /// 保存
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // A bill line needs a chosen material; without one the method shows a message and
            // returns before building anything.
            if (string.IsNullOrEmpty(wucMaterialBill.Value))
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "请输入物料编码");
                return;
            }

            BOM_MATERIAL_BILL bom_MATERIAL_BILL = new BOM_MATERIAL_BILL();
            // Parent and key come from the form as ShowBillEditWin filled it; an empty P_ID is
            // what ShowBillEditWin leaves for a new line.
            bom_MATERIAL_BILL.PARENT_ID = tfdParentID.Text;
            bom_MATERIAL_BILL.P_ID = tfdPID.Text;
            bom_MATERIAL_BILL.HEIRARCHY_TYPE = tfdHeirarchyType.Text;
            bom_MATERIAL_BILL.MATERIAL_ID = wucMaterialBill.Value;
            if (string.IsNullOrEmpty(tfdMaterialNum.Text) || tfdMaterialNum.Text == "null")
                bom_MATERIAL_BILL.MATERIAL_NUM = null;
            else
                bom_MATERIAL_BILL.MATERIAL_NUM = Convert.ToDouble(tfdMaterialNum.Text);
            if (string.IsNullOrEmpty(tfdAttachMentNum.Text) || tfdAttachMentNum.Text == "null")
                bom_MATERIAL_BILL.ATTACHMENT_NUM = null;
            else
                bom_MATERIAL_BILL.ATTACHMENT_NUM = Convert.ToDouble(tfdAttachMentNum.Text);
            if (string.IsNullOrEmpty(tfdSeqNO.Text) || tfdSeqNO.Text == "null")
                bom_MATERIAL_BILL.SEQ_NO = null;
            else
                bom_MATERIAL_BILL.SEQ_NO = int.Parse(tfdSeqNO.Text);
            // Creator and creation date keep the values loaded into the form for an existing line
            // and fall back to the current user and time for a new one, while modifier and modify
            // date are always set to the current user and time; the date text round-trips through
            // ToString and DateTime.Parse, both using the current culture.
            bom_MATERIAL_BILL.CREATE_USER = string.IsNullOrEmpty(tfdCreateUser.Text) ? new LoginUserInfo().UserID : tfdCreateUser.Text;
            bom_MATERIAL_BILL.CREATE_DATE = string.IsNullOrEmpty(tfdCreateDate.Text) ? DateTime.Now : DateTime.Parse(tfdCreateDate.Text);
            bom_MATERIAL_BILL.MODIFY_USER = new LoginUserInfo().UserID;
            bom_MATERIAL_BILL.MODIFY_DATE = DateTime.Now;
            bom_MATERIAL_BILL.REMARK = tfdRemark.Text;
            // SaveMaterialBill returns a P_ID; a null or empty result is treated as a failed save
            // and the window stays open.
            string P_ID = _bllMaterialBill.SaveMaterialBill(bom_MATERIAL_BILL);
            if (!string.IsNullOrEmpty(P_ID))
            {
                GetMaterialInfo();
                // Writing the returned key into the form leaves the window's fields pointing at
                // the saved line.
                tfdPID.Text = P_ID;
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
                BillEditWin.Hide();

            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }

        }

        #endregion 编辑窗口

        #region 绑定方法

        [DirectMethod]
        /// <summary>
        /// 打开编辑窗口
        /// </summary>
        /// <param name="ID"></param>
        public void ShowBillEditWin(string PID)
        {
            // An empty PID opens the window for a new line under the current material with an
            // empty P_ID; the other fields keep whatever they held before.
            if (string.IsNullOrEmpty(PID))
            {
                tfdParentID.Text = CurrentMaterialID.Value.ToString();
                tfdPID.Text = string.Empty;
            }
            else
            {
                // For an existing line the fields are refilled from the stored record; a nullable
                // number without a value gives empty text, which btnSave_Click reads back as null.
                BOM_MATERIAL_BILL bom_MATERIAL_BILL = _bllMaterialBill.GetMaterialBill(PID);
                tfdParentID.Text = bom_MATERIAL_BILL.PARENT_ID;
                tfdPID.Text = bom_MATERIAL_BILL.P_ID;
                tfdHeirarchyType.Text = bom_MATERIAL_BILL.HEIRARCHY_TYPE;
                // The material picker is set through its own SetMaterialById, and btnSave_Click
                // reads the choice back from wucMaterialBill.Value.
                wucMaterialBill.SetMaterialById(bom_MATERIAL_BILL.MATERIAL_ID);
                tfdMaterialNum.Text = bom_MATERIAL_BILL.MATERIAL_NUM.ToString();
                tfdAttachMentNum.Text = bom_MATERIAL_BILL.ATTACHMENT_NUM.ToString();
                tfdSeqNO.Text = bom_MATERIAL_BILL.SEQ_NO.ToString();
                tfdCreateUser.Text = bom_MATERIAL_BILL.CREATE_USER;
                tfdCreateDate.Text = bom_MATERIAL_BILL.CREATE_DATE.ToString();
                tfdModifyUser.Text = bom_MATERIAL_BILL.MODIFY_USER;
                tfdModifyDate.Text = bom_MATERIAL_BILL.MODIFY_DATE.ToString();
                tfdRemark.Text = bom_MATERIAL_BILL.REMARK;
            }
            BillEditWin.Show();
        }

        [DirectMethod]
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="values"></param>
        public void Delete(string Values)
        {
            #region 数据处理

            // Values is a JSON array of row objects with string values; each object must carry a
            // P_ID key, the only field used.
            Dictionary<string, string>[] entities = JSON.Deserialize<Dictionary<string, string>[]>(Values);//接受Json数组，并做转换
            // An empty array returns at once, with no message and no reload.
            if (entities.Count() == 0) return;

            #endregion 数据处理

            #region 逻辑处理

            foreach (var entity in entities)//接受Json数组，循环删除
            {
                // Each row is deleted by its P_ID in a separate call, in array order.
                _bllMaterialBill.DeleteMaterialBill(entity["P_ID"]);
            }

            #endregion 逻辑处理

            #region 提示信息

            ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");

            #endregion 提示信息

            // Reloading gpnl's store lets the client fetch the data again after the deletes.
            this.gpnl.GetStore().Reload();
        }

        #endregion 绑定方法

        #endregion BO清单

        #region 物料工段

        [DirectMethod]
        /// <summary>
        /// 刷新菜单树----物料工段
        /// </summary> 
        /// <returns></returns>
        public string RefreshMenuSection()
        {
            // All three lists must be filled before InitTreeSection runs, since CreateTreeSection
            // reads only these fields; sections and section-process links are fetched without a
            // filter, while oi is fetched for the current material.
            li = _bllMaterialSection.GetMaterialSectionList();
            ni = _bllMaterialSection.GetRelationSectionProcess();

            //物料工段
            oi = _bllMaterialSection.GetRelationMaterialSection(CurrentMaterialID.Value.ToString());

            NodeCollection ncRoot = InitTreeSection(tpnlSection.Root);

            return ncRoot.ToJson();
        }


        /// <summary>
        /// 初始化树
        /// </summary>
        /// <param name="NodeCollection"></param>
        public NodeCollection InitTreeSection(NodeCollection nodes)
        {
            if (nodes == null)
            {
                nodes = new NodeCollection();
            }

            #region 根节点

            // The top node has empty text and ID with DEPTH 0; it carries the same attribute keys
            // as the section nodes, so client code can read them on any node.
            Node tnRoot = new Node();
            tnRoot.Text = "";
            tnRoot.NodeID = "";
            tnRoot.Expanded = true;
            tnRoot.CustomAttributes.Add(new ConfigItem("DEPTH", "0", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("P_ID", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("SECTION_ID", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("SECTION_NAME", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));
            nodes.Clear();
            nodes.Add(tnRoot);
            // Passing depth 0 makes CreateTreeSection build the section level first, with
            // processes one level below it.
            CreateTreeSection(tnRoot, "", 0);
            #endregion 根节点
            return nodes;
        }

        /// <summary>
        /// 绑定树菜单
        /// </summary>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        private void CreateTreeSection(Node tnRoot, string strRootValue, int intDepth)
        {

            intDepth += 1;
            // Depth 1 lists every section from li; each section then calls back with depth 1,
            // which becomes 2 and takes the else branch to list that section's processes, which
            // make no further call.
            if (intDepth == 1)
            {
                using (var enumerator = li.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var dr = enumerator.Current;
                        Node rootNode2 = new Node();
                        rootNode2.Text = dr.SECTION_NAME + "(" + dr.SECTION_DSCR + ")";
                        // Section nodes use SECTION_ID as their NodeID, with DEPTH 1 and an empty
                        // P_ID attribute.
                        rootNode2.NodeID = dr.SECTION_ID;
                        rootNode2.CustomAttributes.Add(new ConfigItem("DEPTH", "1", ParameterMode.Value));
                        rootNode2.CustomAttributes.Add(new ConfigItem("P_ID", "", ParameterMode.Value));
                        rootNode2.CustomAttributes.Add(new ConfigItem("SECTION_ID", dr.SECTION_ID, ParameterMode.Value));
                        rootNode2.CustomAttributes.Add(new ConfigItem("SECTION_NAME", dr.SECTION_NAME, ParameterMode.Value));
                        rootNode2.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", dr.SECTION_DSCR, ParameterMode.Value));
                        rootNode2.Icon = Icon.ServerNetwork;


                        // A section is checked when the current material already has a link to it;
                        // the link's DEFAULT_FLAG is copied, and the value 1 also swaps the icon
                        // to mark the default section. The link's DEFAULT_FLAG must hold a value,
                        // since .Value is read.
                        BOM_MATERIAL_SECTION material = oi.Where(y => y.SECTION_ID == dr.SECTION_ID).FirstOrDefault();
                        if (material != null)
                        {
                            rootNode2.Checked = true;
                            rootNode2.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", material.DEFAULT_FLAG.Value.ToString(), ParameterMode.Value));
                            if (material.DEFAULT_FLAG.Value == 1)
                                rootNode2.Icon = Icon.TagBlue;
                        }
                        else
                        {
                            // Unlinked sections get an empty DEFAULT_FLAG, which
                            // SaveMaterialSection turns into 0.
                            rootNode2.Checked = false;
                            rootNode2.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));
                        }

                        rootNode2.Expanded = true;
                        // A section with no processes in ni is marked as a leaf; it is still
                        // passed to the recursive call, which then finds nothing to add.
                        List<BOM_SECTION_PROCESS> materialListChild = ni.Where(y => y.SECTION_ID == dr.SECTION_ID).ToList();
                        if (materialListChild.Count == 0)//无下一节点，标记为叶子
                        {
                            rootNode2.Leaf = true;
                        }
                        tnRoot.Children.Add(rootNode2);
                        CreateTreeSection(rootNode2, dr.SECTION_ID, intDepth);

                    }
                }
            }
            else
            {
                // Processes are matched by the parent section's ID, passed in as strRootValue.
                var result = ni.Where(x => x.SECTION_ID == strRootValue);
                if (result != null)
                {
                    foreach (BOM_SECTION_PROCESS dr in result)
                    {
                        Node rootNodesub = new Node();
                        rootNodesub.Text = dr.BOM_PROCESS.PROCESS_NAME + "(" + dr.BOM_PROCESS.PROCESS_DSCR + ")";
                        // Process nodes use the link's P_ID as NodeID but put the process's
                        // PROCESS_ID under the SECTION_ID key, add HOUR and HOUR_COST, and set no
                        // Checked value, unlike section nodes; each link must carry its
                        // BOM_PROCESS record.
                        rootNodesub.NodeID = dr.P_ID;
                        rootNodesub.CustomAttributes.Add(new ConfigItem("DEPTH", "2", ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("P_ID", dr.P_ID, ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("SECTION_ID", dr.BOM_PROCESS.PROCESS_ID, ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("SECTION_NAME", dr.BOM_PROCESS.PROCESS_NAME, ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("SECTION_DSCR", dr.BOM_PROCESS.PROCESS_DSCR, ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("HOUR", dr.HOUR.ToString(), ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("HOUR_COST", dr.HOUR_COST.ToString(), ParameterMode.Value));
                        rootNodesub.CustomAttributes.Add(new ConfigItem("DEFAULT_FLAG", "", ParameterMode.Value));

                        rootNodesub.Icon = Icon.Cog;
                        rootNodesub.Expanded = true;
                        rootNodesub.Leaf = true;
                        tnRoot.Children.Add(rootNodesub);

                    }
                }
            }
        }

        #region 编辑窗口

        [DirectMethod]
        /// <summary>
        /// 保存工段
        /// </summary>
        public void SaveMaterialSection()
        {
            // seq_no numbers the checked nodes from 1 in the order the client submits them.
            int seq_no = 0;

            #region 接收前台值

            List<BOM_MATERIAL_SECTION> listResult = new List<BOM_MATERIAL_SECTION>();
            BOM_MATERIAL_SECTION bOM_MATERIAL_SECTION = null;
            #endregion 接收前台值

            int intResult = 0;

            #region 逻辑处理
            // With no checked nodes an empty list is passed along with the current material ID.
            if (tpnlSection.CheckedNodes == null)
            {
                intResult = _bllMaterialSection.SaveRelationMaterialSection(listResult, CurrentMaterialID.Value.ToString());

                if (intResult > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
            else
            {
                foreach (SubmittedNode item in tpnlSection.CheckedNodes)
                {
                    seq_no += 1;
                    bOM_MATERIAL_SECTION = new BOM_MATERIAL_SECTION();
                    // Every saved link gets a new P_ID, and SECTION_ID and DEFAULT_FLAG are read
                    // from the node attributes that CreateTreeSection set.
                    bOM_MATERIAL_SECTION.P_ID = ALSAREL.Component.Tools.DotNetCode.CommonHelper.GetGuid;
                    bOM_MATERIAL_SECTION.SECTION_ID = item.Attributes["SECTION_ID"].ToString();
                    bOM_MATERIAL_SECTION.MATERIAL_ID = CurrentMaterialID.Value.ToString();
                    bOM_MATERIAL_SECTION.SEQ_NO = seq_no;
                    // Only the text "1" yields 1; the empty flag of a newly checked section and
                    // "0" both yield 0.
                    bOM_MATERIAL_SECTION.DEFAULT_FLAG = item.Attributes["DEFAULT_FLAG"].ToString() == "1" ? 1 : 0;
                    listResult.Add(bOM_MATERIAL_SECTION);

                }
                //没有默认工段时，第一个工段设为默认
                if (listResult.Where(x => x.DEFAULT_FLAG == 1).FirstOrDefault() == null)
                {
                    // Example: checked sections A with flag "" and B with "0" get SEQ_NO 1 and 2
                    // and both flag 0, so A, first in the list, becomes the default; if any
                    // section already has flag 1, the list is saved as built.
                    listResult.FirstOrDefault().DEFAULT_FLAG = 1;
                }
                // One call saves the whole list for the material; a result above 0 counts as
                // success.
                intResult = _bllMaterialSection.SaveRelationMaterialSection(listResult, CurrentMaterialID.Value.ToString());

                if (intResult > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
            #endregion 逻辑处理

        }

        /// <summary>
        /// 保存默认工段
        /// </summary>
        [DirectMethod]
        public void SaveDefaultMaterialSection()
        {
            #region 逻辑处理
            if (tpnlSection.CheckedNodes == null)
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请选择需要编辑的行！");
            }
            else
            {
                // Only the first checked node is used: its SECTION_ID is saved as the material's
                // default section, and any other checked nodes are ignored.
                int intResult = _bllMaterialSection.SaveRelationDefaultMaterialSection(tpnlSection.CheckedNodes.FirstOrDefault().Attributes["SECTION_ID"].ToString(), CurrentMaterialID.Value.ToString());

                if (intResult > 0)
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功！");
                else
                    ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败！");
            }
            #endregion 逻辑处理
        }

        #endregion 编辑窗口

        #endregion 物料工段
    }
}
