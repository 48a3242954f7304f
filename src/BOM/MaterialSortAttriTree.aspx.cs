/*
 * Builds a tree from a material sort and the values of its ordered attributes, and lets a chosen
 * path replace the material on an order bill line. On a normal page request InitTree finds the
 * sort, makes a single root node and has CreateTree add the first level. Deeper levels come from
 * NodeLoad, one level per call. Both builders step through attributes by SEQ_NO and join each
 * value's name and description onto its parent's using the connector fields. ReplaceMaterial takes
 * such a joined name and description, finds or creates the matching material, and writes it to the
 * bill named by PID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortAttriTree : PageBase
    {
        /// <summary>
        /// Business-layer objects are created per page instance and shared by the tree builders and
        /// ReplaceMaterial.
        /// </summary>
        bllMaterialSort _bllMaterialSort = new bllMaterialSort();
        bllSortAttri _bllSortAttri = new bllSortAttri();
        bllSortAttriValue _bllSortAttriValue = new bllSortAttriValue();
        bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();
        bllMaterial _bllMaterial = new bllMaterial();

        //字符替换连接
        char NameConnector = Convert.ToChar("_"); //名称连接字符
        /// <summary>
        /// Joins descriptions along a tree path. ReplaceMaterial splits VALUE_DSCR on this same
        /// character, so changing it here changes how that method reads the parts.
        /// </summary>
        char OtherConnector = Convert.ToChar("+"); //其他连接字符
        /// <summary>
        /// Separates the real id from a random Guid in each NodeID. The same value ID can then
        /// appear under several parents without two nodes sharing an ID.
        /// </summary>
        char DefaultConnector = Convert.ToChar("叒"); //默认连接字符

        /// <summary>
        /// DirectMethod calls arrive as Ajax requests, so the guard below keeps them from
        /// rebuilding the tree and re-querying the sort.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                //加载树形结构
                InitTree(gpnl.Root);
            }
        }

        //点击节点加载树形结构（延期加载）
        [DirectMethod]
        public string NodeLoad(string DEPTH, string VALUE_ID, string VALUE_NAME, string VALUE_DSCR, string VALUE_NAME_ORG, string VALUE_DSCR_ORG,
            string SEQ_NO, string REMARK, string ATTRI_ID, string SORT_ID,string PATH)
        { 
            // Collects the child nodes for one level. They are returned as JSON; the caller's node
            // itself is not modified here.
            NodeCollection tnRoot = new NodeCollection();

            // The depth is the SEQ_NO of the attribute whose values the caller's node shows; the
            // root uses 0. A non-numeric DEPTH makes int.Parse throw.
            int intDepth = int.Parse(DEPTH); //节点深度

            //获取当前节点的属性
            List<BOM_SORT_ATTRI> lstSortAttri = _bllSortAttri.GetListBySortID(SORT_ID);

            //获取当前节点属性值
            List<BOM_SORT_ATTRI_VALUE> lstSortAttriValue = null;

            // If the sort has no attribute values at all, the whole block is skipped and an empty
            // JSON collection is returned.
            if (_bllSortAttriValue.GetListAllAttriValue(SORT_ID).Count > 0)
            {
                // Moves to the next attribute SEQ_NO until one has values or no higher SEQ_NO is
                // left. For example, with attributes SEQ_NO 1, 2 and 3 and depth 0: if attribute 1
                // has no values, depth becomes 2 and attribute 2's values are used. A missing
                // SEQ_NO, such as 1 and 3 only, gives a null lookup at 2 and the loop continues to
                // 3.
                while ((lstSortAttriValue == null || lstSortAttriValue.Count == 0) && lstSortAttri.Any(x => x.SEQ_NO > intDepth))
                {
                    intDepth = intDepth + 1;
                    BOM_SORT_ATTRI sortAttriChild = lstSortAttri.Where(x => x.SEQ_NO == intDepth).FirstOrDefault();

                    if (sortAttriChild != null) lstSortAttriValue = _bllSortAttriValue.GetListByAttriID(sortAttriChild.ATTRI_ID, SORT_ID);
                }

                // When every remaining attribute is empty, the list stays null and becomes empty
                // here, so no children are added.
                if (lstSortAttriValue == null) lstSortAttriValue = new List<BOM_SORT_ATTRI_VALUE>();

                foreach (BOM_SORT_ATTRI_VALUE _sortAttriValue in lstSortAttriValue)
                {
                    Node tnChild = new Node();
                    // Builds the display text as a path. A parent VALUE_NAME of "AB" and a value
                    // name of "10" give "AB_10", and a child of that node would give "AB_10_X".
                    tnChild.Text = VALUE_NAME + NameConnector + _sortAttriValue.VALUE_NAME;
                    tnChild.NodeID = _sortAttriValue.VALUE_ID + DefaultConnector + Guid.NewGuid().ToString();
                    // Stores the depth reached after skipping empty attributes, not the caller's
                    // depth. The next call therefore starts from this attribute's SEQ_NO.
                    tnChild.CustomAttributes.Add(new ConfigItem("DEPTH", intDepth.ToString(), ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("VALUE_ID", _sortAttriValue.VALUE_ID, ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("VALUE_NAME", VALUE_NAME + NameConnector + _sortAttriValue.VALUE_NAME, ParameterMode.Value));
                    // Descriptions build up the same way with '+'. ReplaceMaterial later reads the
                    // first part and the last two parts.
                    tnChild.CustomAttributes.Add(new ConfigItem("VALUE_DSCR", VALUE_DSCR + OtherConnector + _sortAttriValue.VALUE_DSCR, ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("VALUE_NAME_ORG", _sortAttriValue.VALUE_NAME, ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("VALUE_DSCR_ORG", _sortAttriValue.VALUE_DSCR, ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("SEQ_NO", _sortAttriValue.SEQ_NO.ToString(), ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("REMARK", _sortAttriValue.REMARK, ParameterMode.Value));
                    tnChild.CustomAttributes.Add(new ConfigItem("ATTRI_ID", _sortAttriValue.ATTRI_ID, ParameterMode.Value));
                    // Every node keeps the sort it belongs to, so later calls query that sort's
                    // attributes rather than a value ID.
                    tnChild.CustomAttributes.Add(new ConfigItem("SORT_ID", SORT_ID, ParameterMode.Value));
                    tnChild.Checked = false;

                    // A node is a leaf only when no attribute has exactly the next SEQ_NO. With
                    // SEQ_NO 1 and 3, values of attribute 1 become leaves even though attribute 3
                    // exists.
                    BOM_SORT_ATTRI sortAttriNext = lstSortAttri.Where(y => y.SEQ_NO == intDepth + 1).FirstOrDefault();

                    if (sortAttriNext == null)
                    {
                        tnChild.Icon = Icon.Add;
                        tnChild.Leaf = true;
                    }
                    else
                    {
                        tnChild.Icon = Icon.Folder;
                        tnChild.Leaf = false;
                        tnChild.Expanded = false;
                    }

                    tnRoot.Add(tnChild);
                }
            }

            return tnRoot.ToJson();
        }

        //加载树形结构
        public NodeCollection InitTree(NodeCollection nodes)
        {
            //检查节点是否为空
            if (nodes == null)
            {
                nodes = new NodeCollection();
            } 

            BOM_MATERIAL_SORT _materialSort = null;

            // With PID set, the sort comes from the material on that bill line, and columns MC and
            // MS are hidden. Otherwise the SortID query value names the sort directly.
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                MMS_ORDER_BILL _materialBillDesign = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                BOM_MATERIAL _material = _bllMaterial.GetMaterial(_materialBillDesign.MATERIAL_ID);
                _materialSort = _bllMaterialSort.GetMaterialSort(_material.MATERIAL_SORT);
                MC.Hidden = true;
                MS.Hidden = true;
            }
            else
                _materialSort = _bllMaterialSort.GetMaterialSort(Request.QueryString["SortID"]);

            //创建根节点
            Node nnDefaultRoot = new Node();
            nnDefaultRoot.Text = _materialSort.SORT_NAME;
            // The root's NodeID is the sort ID followed by the connector and a Guid, the same
            // format as the children's IDs.
            nnDefaultRoot.NodeID = _materialSort.SORT_ID + DefaultConnector + Guid.NewGuid().ToString();
            nnDefaultRoot.Expanded = true;
            // The root starts at depth 0, so the first attribute searched is SEQ_NO 1. Its
            // VALUE_NAME is the sort code, which begins every child's joined name.
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("DEPTH", "0", ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("VALUE_ID", _materialSort.SORT_ID, ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("VALUE_NAME", _materialSort.SORT_CODE, ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("VALUE_DSCR", _materialSort.SORT_DSCR, ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("VALUE_NAME_ORG", _materialSort.SORT_CODE, ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("VALUE_DSCR_ORG", _materialSort.SORT_DSCR, ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("SEQ_NO", "1", ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("REMARK", _materialSort.REMARK, ParameterMode.Value));
            // The root belongs to no attribute, so its ATTRI_ID is empty.
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("ATTRI_ID", "", ParameterMode.Value));
            nnDefaultRoot.CustomAttributes.Add(new ConfigItem("SORT_ID", _materialSort.SORT_ID, ParameterMode.Value));
            nodes.Clear();
            nodes.Add(nnDefaultRoot);

            //创建树形结构
            CreateTree(nnDefaultRoot, _materialSort.SORT_ID, _materialSort.SORT_CODE, _materialSort.SORT_DSCR, 0);

            return nodes;
        }

        //创建树形结构
        private void CreateTree(Node tnRoot, string VALUE_ID, string VALUE_NAME, string VALUE_DSCR, int intDepth)
        {
            //获取当前节点的属性
            List<BOM_SORT_ATTRI> lstSortAttri = _bllSortAttri.GetListBySortID(VALUE_ID);

            // A sort with no attributes leaves the root without children.
            if (lstSortAttri.Count > 0)
            {
                //获取当前节点属性值
                List<BOM_SORT_ATTRI_VALUE> lstSortAttriValue = null;             

                if (_bllSortAttriValue.GetListAllAttriValue(VALUE_ID).Count > 0)
                {
                    while ((lstSortAttriValue == null || lstSortAttriValue.Count == 0) && lstSortAttri.Any(x => x.SEQ_NO > intDepth))
                    {
                        intDepth = intDepth + 1;
                        BOM_SORT_ATTRI sortAttriChild = lstSortAttri.Where(x => x.SEQ_NO == intDepth).FirstOrDefault();

                        if (sortAttriChild != null) lstSortAttriValue = _bllSortAttriValue.GetListByAttriID(sortAttriChild.ATTRI_ID, VALUE_ID);
                    }

                    if (lstSortAttriValue == null) lstSortAttriValue = new List<BOM_SORT_ATTRI_VALUE>();

                    foreach (BOM_SORT_ATTRI_VALUE _sortAttriValue in lstSortAttriValue)
                    {
                        Node tnChild = new Node();
                        tnChild.Text = VALUE_NAME + NameConnector + _sortAttriValue.VALUE_NAME;
                        tnChild.NodeID = _sortAttriValue.VALUE_ID + DefaultConnector + Guid.NewGuid().ToString();
                        tnChild.CustomAttributes.Add(new ConfigItem("DEPTH", intDepth.ToString(), ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("VALUE_ID", _sortAttriValue.VALUE_ID, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("VALUE_NAME", VALUE_NAME + NameConnector + _sortAttriValue.VALUE_NAME, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("VALUE_DSCR", VALUE_DSCR + OtherConnector + _sortAttriValue.VALUE_DSCR, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("VALUE_NAME_ORG", _sortAttriValue.VALUE_NAME, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("VALUE_DSCR_ORG", _sortAttriValue.VALUE_DSCR, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("SEQ_NO", _sortAttriValue.SEQ_NO.ToString(), ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("REMARK", _sortAttriValue.REMARK, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("ATTRI_ID", _sortAttriValue.ATTRI_ID, ParameterMode.Value));
                        tnChild.CustomAttributes.Add(new ConfigItem("SORT_ID", VALUE_ID, ParameterMode.Value));
                        tnChild.Checked = false;

                        BOM_SORT_ATTRI sortAttriNext = lstSortAttri.Where(y => y.SEQ_NO == intDepth + 1).FirstOrDefault();

                        if (sortAttriNext == null)
                        {
                            tnChild.Icon = Icon.Add;
                            tnChild.Leaf = true;
                        }
                        else
                        {
                            tnChild.Icon = Icon.Folder;
                            tnChild.Leaf = false;
                            tnChild.Expanded = false;
                        }

                        // Children go straight into the root's Children, so they are sent with the
                        // first page render.
                        tnRoot.Children.Add(tnChild);
                    }
                }
            }
        }

        //替换目标物料
        [DirectMethod]
        public string ReplaceMaterial(string VALUE_NAME, string VALUE_DSCR)
        {
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                MMS_ORDER_BILL _materialBillDesign = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                BOM_MATERIAL _materialOrg = _bllMaterial.GetMaterial(_materialBillDesign.MATERIAL_ID);
                BOM_MATERIAL_SORT _materialSort = _bllMaterialSort.GetMaterialSort(_materialOrg.MATERIAL_SORT);

                // Reads VALUE_DSCR as the '+'-joined description from the tree. "Pipe+DN50+Steel"
                // gives the name "Pipe" from the first part, the spec "DN50" from the
                // second-to-last part and the texture "Steel" from the last part.
                string[] _tmpArray = VALUE_DSCR.Split(OtherConnector);
                // The joined VALUE_NAME is used directly as the material ID.
                BOM_MATERIAL _material = _bllMaterial.GetMaterial(VALUE_NAME);

                // A material that does not exist yet is created as a purchased raw material,
                // placed in the same sort as the bill's current material.
                if (_material == null)
                {
                    _material = new BOM_MATERIAL();
                    _material.MATERIAL_ID = VALUE_NAME;
                    _material.MATERIAL_NAME = _tmpArray[0];
                    _material.TEXTURE_DSCR = _tmpArray[_tmpArray.Length - 1];
                    _material.SPEC_DSCR = _tmpArray[_tmpArray.Length - 2];
                    _material.INSTOCK_FLAG = 1;
                    _material.MATERIAL_RESOURCE = "1";
                    _material.MATERIAL_RESOURCE_DSCR = "采购";
                    _material.MATERIAL_TYPE = "1";
                    _material.MATERIAL_TYPE_DSCR = "原材料";
                    _material.MATERIAL_SORT = _materialSort.SORT_ID;
                    _material.MATERIAL_SORT_DSCR = _materialSort.SORT_DSCR;
                    _bllMaterial.SaveMaterial(_material);
                }

                // Copies the chosen material's identity and stock flag onto the bill line before
                // saving it.
                _materialBillDesign.MATERIAL_ID = _material.MATERIAL_ID;
                _materialBillDesign.MATERIAL_NAME = _material.MATERIAL_NAME;
                _materialBillDesign.SPEC_DSCR = _material.SPEC_DSCR;
                _materialBillDesign.TEXTURE_DSCR = _material.TEXTURE_DSCR;
                _materialBillDesign.INSTOCK_FLAG = Convert.ToDecimal(_material.INSTOCK_FLAG); 
              
                _bllMaterialBillDesign.UpdateOneBill(_materialBillDesign);

                bllMarketOrder _bllMkmMarketOrder = new bllMarketOrder();
                // Looks up the market order detail by the bill's ORDER_ID. Its ORDER_ID is then
                // passed on with the new material and the bill's P_ID to finish the replacement.
                MKM_ORDER_DETAIL _orderDetailMarket = _bllMkmMarketOrder.GetDetail(_materialBillDesign.ORDER_ID);
                _bllMaterialBillDesign.UpdateBillAfterReplace(_material.MATERIAL_ID, _material.MATERIAL_NAME,_materialBillDesign.P_ID,_orderDetailMarket.ORDER_ID);
            } 
             
            return "";
        }
    }
}
