/*
 * Lets a user pick attribute values for a material sort, composes a material code from them, and
 * then either offers that code as a new material or puts it in place of the material on a
 * design-bill line. On the full page load, Ini finds the sort and CreateSelect builds one combo
 * per attribute. On a query, btnQuery_Click takes the selected values from hdnJson and builds
 * MaterialID from them. It merges related attributes into bomDistinct, and CalculateFromDataBase
 * computes spec, remark, figure and quantity values from standard tables. All this state lives in
 * page fields that start empty on each request, so the call order matters: CalculateFromDataBase
 * runs before Data, and Data runs before MD is indexed. AddMaterial, called directly from the
 * client, saves the grid rows as materials.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortAttriList : PageBase
    {
        /// <summary>
        /// 命名连接符
        /// </summary>
        char NameConnector = '_';

        /// <summary>
        /// 主连接符
        /// </summary>
        char OtherConnector = '+';

        /// <summary>
        /// 默认其他符号
        /// </summary>
        char DefaultConnector = '叒';

        /// <summary>
        /// 拼接
        /// </summary>
        char AllStringConnector = '刕';

        /// <summary>
        /// 物料分类BLL
        /// </summary>
        private bllMaterialSort _bllMaterialSort = new bllMaterialSort();

        /// <summary>
        /// 物料属性BLL
        /// </summary>
        private bllSortAttri _bllSortAttri = new bllSortAttri();

        /// <summary>
        /// 物料属性值BLL
        /// </summary>
        private bllSortAttriValue _bllSortAttriValue = new bllSortAttriValue();

        /// <summary>
        /// 属性设计BLL
        /// </summary>
        private bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();

        /// <summary>
        /// 物料BLL
        /// </summary>
        private bllMaterial _bllMaterial = new bllMaterial();

        /// <summary>
        /// 物料BOMBLL
        /// </summary>
        private bllMaterialBill _bllMaterialBill = new bllMaterialBill();

        /// <summary>
        /// 物料分类
        /// </summary>
        private BOM_MATERIAL_SORT Sort = null;

        /// <summary>
        /// 物料分类全部属性
        /// </summary>
        private List<BOM_SORT_ATTRI> AllAttri = null;

        /// <summary>
        /// 物料分类全部属性值
        /// </summary>
        private List<BOM_SORT_ATTRI_VALUE> AllAttriValue = null;

        /// <summary>
        /// AttriTree集合
        /// </summary>
        private List<AttriTree> attriTreeList = new List<AttriTree>();

        /// <summary>
        /// BOM插入表
        /// </summary>
        private List<BOM_SORT_ATTRI> bom = new List<BOM_SORT_ATTRI>();

        /// <summary>
        /// BOM插入表
        /// </summary>
        private List<BOM_SORT_ATTRI> bomDistinct = new List<BOM_SORT_ATTRI>();

        /// <summary>
        /// 单个BOM设计视图
        /// </summary>
        private MMS_ORDER_BILL onebill = null;

        /// <summary>
        /// 单个BOM物料视图
        /// </summary>
        private BOM_MATERIAL onebillMaterial = null;

        /// <summary>
        /// 保存属性
        /// </summary>
        private object[] MD = null;

        /// <summary>
        /// 物料ID
        /// </summary>
        private string MaterialID = "";

        /// <summary>
        /// 物料名称
        /// </summary>
        private string MaterialName = "";

        /// <summary>
        /// 图号
        /// </summary>
        private string FigureNumber = "";

        /// <summary>
        /// 单位数量
        /// </summary>
        private double MaterialNum = 0;

        /// <summary>
        /// 备注
        /// </summary>
        private string Remark = "";

        /// <summary>
        /// 是否能替换
        /// </summary>
        private bool canReplace = true;

        /// <summary>
        /// 计算后的字段
        /// </summary>
        private string FigureCal = "";

        /// <summary>
        /// 计算后的规格
        /// </summary>
        private string SpecCal = "";

        /// <summary>
        /// 计算后的备注
        /// </summary>
        private string RemarkCal = "";

        /// <summary>
        /// 计算后的单位数量
        /// </summary>
        private decimal MaterialNumCal = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct events and direct methods skip Ini, so the dynamic combos are built only on
            // the full page load; the Ajax handlers reload the sort and attributes themselves
            // because the fields are empty again.
            if (!X.IsAjaxRequest)
            {
                Ini();
            }
        }

        #region 点击列表上的信息，初始化该页面
        /// <summary>
        /// 点击列表上的信息，初始化该页面
        /// </summary>
        public void Ini()
        {
            // With PID, the sort is taken from the material on that design-bill line; otherwise
            // SortID names the sort directly.
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                onebill = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                BOM_MATERIAL Material = _bllMaterial.GetMaterial(onebill.MATERIAL_ID);
                Sort =_bllMaterialSort.GetMaterialSort(Material.MATERIAL_SORT);
            }
            else
                Sort = _bllMaterialSort.GetMaterialSort(Request.QueryString["SortID"]);
            // When no sort is found the method stops here, leaving AllAttri null and building no
            // controls.
            if (Sort == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "未找到该物料的分类");
                return;
            }
            AllAttri = _bllSortAttri.GetListBySortID(Sort.SORT_ID);
            // CreateSelect reads Sort and AllAttri, so both must be set before this call.
            CreateSelect();
        }
        #endregion

        #region 递归出父项到最底层的树
        /// <summary>
        /// 递归出父项到最底层的树
        /// </summary>
        /// <param name="VALUE_ID"></param>
        /// <param name="VALUE_NAME"></param>
        /// <param name="VALUE_DSCR"></param>
        /// <param name="intDepth"></param>
        public void CreateTree(string VALUE_ID, string VALUE_NAME, string VALUE_DSCR, int intDepth)
        {

            List<BOM_SORT_ATTRI_VALUE> parents = null;
            while (parents == null || parents.Count == 0)
            {

                intDepth += 1;
                BOM_SORT_ATTRI First = AllAttri.Where(x => (x.SEQ_NO == intDepth)).FirstOrDefault();
                parents = AllAttriValue.Where(x => x.ATTRI_ID == First.ATTRI_ID && (string.IsNullOrEmpty(x.SORT_ID) || x.SORT_ID == Sort.SORT_ID)).OrderBy(x => x.SEQ_NO).ToList();//获取父类列表的顺序自从动保存到数据库以后就没用了，因为那时候数据的条数没变动，就算value_id乱了携带了属性展示的时候也还是正确的属性对象。
            }
            foreach (BOM_SORT_ATTRI_VALUE parent in parents)//出层次为2的父项集合
            {
                AttriTree newAttriTree = new AttriTree();
                newAttriTree.DEPTH = intDepth.ToString();//标识树的层次
                newAttriTree.VALUE_ID = VALUE_ID + DefaultConnector + parent.VALUE_ID;//组合编码
                newAttriTree.VALUE_NAME = VALUE_NAME + NameConnector + parent.VALUE_NAME;
                newAttriTree.VALUE_DSCR = VALUE_DSCR + DefaultConnector + parent.VALUE_DSCR;
                newAttriTree.VALUE_NAME_ORG = parent.VALUE_NAME;//原来名称
                newAttriTree.VALUE_DSCR_ORG = parent.VALUE_DSCR;//原来描述
                newAttriTree.SEQ_NO = parent.SEQ_NO.ToString();
                newAttriTree.REMARK = parent.REMARK;
                newAttriTree.ATTRI_ID = parent.ATTRI_ID;
                newAttriTree.SORT_ID = Sort.SORT_ID;
                if (newAttriTree.DEPTH == AllAttri.Count.ToString())
                    attriTreeList.Add(newAttriTree);//添加最后一层的节点
                BOM_SORT_ATTRI Last = AllAttri.Where(y => y.SEQ_NO == (intDepth + 1)).FirstOrDefault();
                if (Last == null)
                    continue;
                else
                {
                    CreateTree(newAttriTree.VALUE_ID, newAttriTree.VALUE_NAME, newAttriTree.VALUE_DSCR, intDepth);
                }
            }
        }
        #endregion

        #region 创建下拉框属性
        /// <summary>
        /// 创建下拉框属性
        /// </summary>
        public void CreateSelect()
        {
            // Controls are built in AllAttri order; an attribute with no values for this sort gets
            // no combo, and btnQuery_Click skips any attribute ID that has no entry in the JSON.
            foreach (BOM_SORT_ATTRI attri in AllAttri)
            {
                List<BOM_SORT_ATTRI_VALUE> parent = _bllSortAttriValue.GetListByAttriID(attri.ATTRI_ID, Sort.SORT_ID);
                // VALUE_NAME becomes name + DefaultConnector + description, and this combined
                // string is the combo's value; later code splits it on DefaultConnector, with
                // index 0 the name and index 1 the description.
                foreach (BOM_SORT_ATTRI_VALUE one in parent)
                    one.VALUE_NAME = one.VALUE_NAME + DefaultConnector + one.VALUE_DSCR;
                if (parent.Count == 0)
                    continue;
                // The attribute ID serves as both control ID and name, and is the key
                // btnQuery_Click and CalculateFromDataBase look up in the parsed JSON.
                ComboBox cb = new ComboBox() { ID = attri.ATTRI_ID };
                cb.Name = attri.ATTRI_ID;
                cb.EmptyText = "请选择...";
                cb.Margin = new int?(5);
                cb.FieldLabel = attri.ATTRI_DSCR;
                cb.ColumnWidth = 0.50;
                // The combined name and description is submitted, while only the plain description
                // is shown.
                cb.ValueField = "VALUE_NAME";
                cb.DisplayField = "VALUE_DSCR";
                cb.AllowBlank = false;
                cb.QueryMode = DataLoadMode.Local;//默认本地模式
                ModelField model_value_name = new ModelField() { Name = "VALUE_NAME" };//下拉框的代码 
                ModelField model_value_dscr = new ModelField() { Name = "VALUE_DSCR" };//下拉框的显示 
                Ext.Net.Model md = new Ext.Net.Model();
                md.Fields.Add(model_value_name);
                md.Fields.Add(model_value_dscr);
                Store s = new Store();
                s.Model.Add(md);
                s.DataSource = parent;
                s.DataBind();
                cb.Store.Add(s);
                cb.GetStore().DataBind();
                // With exactly one value the combo is preselected, so the user need not touch it
                // even though blanks are not allowed.
                if (parent.Count == 1)
                    cb.Select(parent[0].VALUE_NAME);//属性值中如果只有一个值那么默认选择
                fpnl.Items.Add(cb);//添加到表单里面
            }
            //如果是从设计BOM过来的则显示备注
            if (onebill != null)
            {
                // Added only in the PID flow, where Ini set onebill; btnQuery_Click reads the
                // RemarkTextArea key to overwrite the line's remark.
                TextArea 备注 = new TextArea() { ID = "RemarkTextArea" };
                备注.Name = "RemarkTextArea";
                备注.Text = onebill.REMARK;
                备注.Margin = new int?(5);
                备注.FieldLabel = "备注";
                备注.ColumnWidth = 1;
                fpnl.Items.Add(备注);
            }
        }
        #endregion

        #region 查询按钮，创建表格和查询到的物料ID
        /// <summary>
        /// 查询按钮，创建表格和查询到的物料ID
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQuery_Click(object sender, DirectEventArgs e)
        {
            // With PID, the name, figure number, quantity and remark come from the design-bill
            // line; otherwise the sort description is the name, the quantity is 1 and the figure
            // number and remark are empty.
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                //获取基本信息
                onebill = _bllMaterialBillDesign.GetMaterialBillDesign(Request.QueryString["PID"]);
                onebillMaterial = _bllMaterial.GetMaterial(onebill.MATERIAL_ID);
                Sort = _bllMaterialSort.GetMaterialSort(onebillMaterial.MATERIAL_SORT);
                MaterialName = onebill.MATERIAL_NAME;
                FigureNumber = onebill.FIGURE_NUMBER;
                MaterialNum = (double)onebill.MATERIAL_NUM;
                Remark = onebill.REMARK;
            }
            else
            {
                Sort = _bllMaterialSort.GetMaterialSort(Request.QueryString["SortID"]);
                MaterialName = Sort.SORT_DSCR;
                FigureNumber = "";
                MaterialNum = 1;
                Remark = "";
            }
            AllAttri = _bllSortAttri.GetListBySortID(Sort.SORT_ID);
            //获取页面传递过来的JSON字符串
            JObject ja = (JObject)JSON.Deserialize<JObject>(hdnJson.Text);//获取设计属性的json对象   
            // The code starts with the sort code, and each selected attribute whose ID has no '$'
            // appends NameConnector plus its value name in AllAttri order; for example, sort code
            // FL with SPEC1..SPEC4 names a, b, c, d gives FL_a_b_c_d, while $STANDARD is kept in
            // bom but not in the code.
            StringBuilder MaterialIDStringBuilder = new StringBuilder(Sort.SORT_CODE);
            for (int i = 0; i < AllAttri.Count; i++)
            {
                var serializedProduct = ja[AllAttri[i].ATTRI_ID];//针对一个对象，则列表第一个
                if (serializedProduct != null)
                {
                    //此处是工具的多项属性 
                    BOM_SORT_ATTRI BOM = new BOM_SORT_ATTRI();
                    // Without a separator the whole value becomes REMARK; otherwise the
                    // description part does.
                    string[] strarr = serializedProduct.ToString().Split(DefaultConnector);//以“叒”分割字段
                    //把属性详情给到替换物料的BOM中                 
                    BOM.ATTRI_ID = AllAttri[i].ATTRI_ID;//唯一值
                    BOM.ATTRI_NAME = AllAttri[i].ATTRI_NAME;//物料名称
                    BOM.ATTRI_DSCR = AllAttri[i].ATTRI_DSCR;//属性描述
                    BOM.SEQ_NO = AllAttri[i].SEQ_NO;//父类实际上就是这里
                    if (BOM.ATTRI_ID.IndexOf("$") == -1)//不含$的，需要拼接
                    {
                        MaterialIDStringBuilder.Append(NameConnector);//命名链接符
                        MaterialIDStringBuilder.Append(strarr[0]);
                    }
                    if (strarr.Length == 1)
                        BOM.REMARK = strarr[0];
                    else
                        BOM.REMARK = strarr[1];//把说明替代
                    BOM.SORT_ID = AllAttri[i].SORT_ID;
                    bom.Add(BOM);
                }
            }
            //去重
            foreach (BOM_SORT_ATTRI x in bom)
            {
                // IDs that share everything but the last character form a group, for example
                // SPEC1..SPEC4 share "SPEC"; the match uses Contains, so any ID holding the prefix
                // joins the group, and a one-character ID gives an empty prefix that matches every
                // record.
                string likeID = x.ATTRI_ID.Substring(0, x.ATTRI_ID.Length - 1);
                var likeList = bom.Where(y => y.ATTRI_ID.Contains(likeID));//第一条是:DN_$VALUE12，属性集合全部显示
                // The group member with the lowest SEQ_NO represents the group; on a tie, the
                // first one in bom order wins.
                BOM_SORT_ATTRI replace = likeList.Where(w => w.SEQ_NO == likeList.Min(q => q.SEQ_NO)).FirstOrDefault();//选择该序列中的作替换，替换规则有更改
                // The group is merged only when the loop reaches its representative, so each group
                // enters bomDistinct once; for example, remarks r1..r4 become "r1,r2,r3,r4" on
                // SPEC1.
                if (x.ATTRI_ID == replace.ATTRI_ID)
                {
                    //将序列下列的描述替换第一个
                    foreach (BOM_SORT_ATTRI one in likeList)
                        if (one.ATTRI_ID != replace.ATTRI_ID)//把序列下的描述取出来替代
                        {
                            replace.REMARK = replace.REMARK + "," + one.REMARK;
                        }
                    bomDistinct.Add(replace);
                }
            }
            // MaterialID is set before CalculateFromDataBase because GetMaterialCal rewrites part
            // of it in place.
            MaterialID = MaterialIDStringBuilder.ToString();//获取工具选中的物料ID
            //根据标准和规格获取F_TYPE==FMS_Standrd_FLANGE
            CalculateFromDataBase(ja);//用于计算选中的钢材如果是法兰的话其物料ID则变成数据库中的数值，而不是8寸8MPA变成DN200+PN08
            // Every merged record carries the final, possibly rewritten code as ATTRI_NAME.
            bomDistinct.ForEach(x => x.ATTRI_NAME = MaterialID);
            if (string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                // canReplace is cleared only by CalculateFromDataBase, when a standard-table
                // lookup for FL, CRSDP, QLWLZ or DCSTLZ finds no row; every other sort passes.
                if (!canReplace)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "没有查询到相关物料信息！");
                }
                else
                {
                    // The add button, the read-only code field and the result grid appear only
                    // after a successful query.
                    btnAdd.Hidden = false;//查询到物料以后才显示按钮
                    //以下二者添加容器
                    BuildtfdMaterialID().AddTo(fpnl);
                    BuildGridPanel("物料信息").AddTo(Container);
                }
            }
            else
            {
                if (!canReplace)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "没有查询到相关物料信息！");
                }
                else
                {
                    #region 执行替换操作  (计算后属性（X_CAL）-> 计算前属性(X))                          
                    //1.执行新物料ID和新物料名字的替换，如果规格中有特殊规格，比如螺栓你需要带特殊字符              
                    //先扫一遍设计表中的属性，如果有则获取其相应的计算值
                    BOM_MATERIAL replaceMaterial = _bllMaterial.GetMaterial(MaterialID);
                    //先只计算图号、规格、备注和单位数量
                    Data();//获取计算后的
                    // Data() has just filled MD, which the code below indexes. A code not yet
                    // present as a material is created and saved once.
                    if (replaceMaterial == null)//第一次替换则需要在BOM-MATERIAL中添加相应的信息，刷新即可提示物料已做计算并替换
                    {
                        replaceMaterial = new BOM_MATERIAL() { MATERIAL_ID = MaterialID, MATERIAL_NAME = MaterialName };//有了编号和名称可以用于计算
                        //计算规格
                        int Count = 0;
                        // The MD indexes rely on bomDistinct listing STANDARD records first, then
                        // SPEC, then TEXTURE, since Count skips the STANDARD entries to reach the
                        // SPEC slot; for example, one record of each gives SPEC_DSCR = MD[1]
                        // (SpecCal when computed) and TEXTURE_DSCR = MD[2].
                        if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("STANDARD") != -1).FirstOrDefault() != null)
                            Count += bomDistinct.Where(x => x.ATTRI_ID.IndexOf("STANDARD") != -1).Count();
                        if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("SPEC") != -1).FirstOrDefault() != null)
                        {
                            replaceMaterial.SPEC_DSCR = MD[Count].ToString();
                            Count += bomDistinct.Where(x => x.ATTRI_ID.IndexOf("SPEC") != -1).Count();
                        }
                        if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("TEXTURE") != -1).FirstOrDefault() != null)
                        {
                            replaceMaterial.TEXTURE_DSCR = MD[Count].ToString();
                        }
                        // A new material is always created as an in-stock, purchased raw material
                        // of the current sort.
                        replaceMaterial.INSTOCK_FLAG = 1;
                        replaceMaterial.MATERIAL_RESOURCE = "1";
                        replaceMaterial.MATERIAL_RESOURCE_DSCR = "采购";
                        replaceMaterial.MATERIAL_TYPE = "1";
                        replaceMaterial.MATERIAL_TYPE_DSCR = "原材料";
                        replaceMaterial.MATERIAL_SORT = Sort.SORT_ID;
                        replaceMaterial.MATERIAL_SORT_DSCR = Sort.SORT_DSCR;
                        // SpecCal, and RemarkCal prefixed to the remark, are applied before the
                        // first save.
                        MaterialAndBillUpdate(replaceMaterial, null);//更新计算后的属性
                        _bllMaterial.SaveMaterial(replaceMaterial);
                    }//后续替换则找到当前物料更新即可并提示物料已做计算并替换                 
                    // Whether the material is new or existing, the design-bill line is repointed
                    // to the new code and name.
                    onebill.MATERIAL_ID = MaterialID;
                    onebill.MATERIAL_NAME = MaterialName;
                    onebill.FIGURE_NUMBER = FigureNumber;
                    onebill.INSTOCK_FLAG = Convert.ToDecimal(replaceMaterial.INSTOCK_FLAG);
                    onebill.NEW_FLAG = 1;//是否新建有在库标示
                    // The same index scheme as above, applied to the design-bill line.
                    int Count2 = 0;
                    if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("STANDARD") != -1).FirstOrDefault() != null)
                        Count2 += bomDistinct.Where(x => x.ATTRI_ID.IndexOf("STANDARD") != -1).Count();
                    if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("SPEC") != -1).FirstOrDefault() != null)
                    {
                        onebill.SPEC_DSCR = MD[Count2].ToString();
                        Count2 += bomDistinct.Where(x => x.ATTRI_ID.IndexOf("SPEC") != -1).Count();
                    }
                    if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("TEXTURE") != -1).FirstOrDefault() != null)
                    {
                        onebill.TEXTURE_DSCR = MD[Count2].ToString();
                    }
                    // With a STANDARD attribute, the figure number becomes MD[0], which is
                    // FigureCal when set and otherwise the first merged description.
                    if (bomDistinct.Where(x => x.ATTRI_ID.IndexOf("STANDARD") != -1).FirstOrDefault() != null)
                        onebill.FIGURE_NUMBER = MD[0].ToString();
                    // The computed values then override figure number, spec, remark prefix and
                    // quantity on the line wherever they are nonempty or nonzero.
                    MaterialAndBillUpdate(null, onebill);//更新计算后属性到设计视图
                    // A nonempty remark from the text area replaces the whole remark, including
                    // any RemarkCal prefix just added.
                    if (!string.IsNullOrEmpty(ja["RemarkTextArea"].ToString()))
                    {
                        onebill.REMARK = ja["RemarkTextArea"].ToString();
                    }
                    // The line is saved first; then the order detail found by its ORDER_ID
                    // supplies the order ID passed with the new material and line P_ID to
                    // UpdateBillAfterReplace.
                    _bllMaterialBillDesign.UpdateOneBill(onebill);//更新计算后的设计BOM
                    bllMarketOrder Order = new bllMarketOrder();
                    MKM_ORDER_DETAIL model = Order.GetDetail(onebill.ORDER_ID);
                    _bllMaterialBillDesign.UpdateBillAfterReplace(replaceMaterial.MATERIAL_ID, replaceMaterial.MATERIAL_NAME, onebill.P_ID, model.ORDER_ID);
                    #endregion
                    // The client-side ReplaceMaterial function receives the P_ID of the replaced
                    // line.
                    Ext.Net.X.AddScript("ReplaceMaterial('" + onebill.P_ID + "')");
                }
            }
        }
        #endregion

        #region 调用非标物料
        /// <summary>
        /// 调用非标物料,现在使用初始值替换了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSelect_Click(object sender, DirectEventArgs e)
        {
        }
        #endregion

        #region AttriTree（创建类）
        public class AttriTree
        {
            public string DEPTH { get; set; }//深度

            public string VALUE_ID { get; set; }//编号用于查询

            public string VALUE_NAME { get; set; }//ID用于拼接命名值

            public string VALUE_DSCR { get; set; }//信息用于显示

            public string VALUE_NAME_ORG { get; set; }//原生ID

            public string VALUE_DSCR_ORG { get; set; }//原生描述

            public string SEQ_NO { get; set; }//序号（父类）

            public string REMARK { get; set; }//描述

            public string ATTRI_ID { get; set; }//属性值对象

            public string SORT_ID { get; set; }//分类ID
        }
        #endregion

        #region 创建表格的方法BuildGridPanel（创建表格出来展示结果）
        /// <summary>
        /// 创建表格的方法BuildGridPanel（创建表格出来展示结果）
        /// </summary>
        /// <param name="Title"></param>
        /// <returns></returns>
        private GridPanel BuildGridPanel(string Title)
        {
            // The columns are the bomDistinct attributes followed by quantity and remark, the same
            // order in which BuildStore adds model fields, so the single positional row from Data
            // lines up with them.
            GridPanel gp = new GridPanel
            {
                ID = "gp",
                Title = Title,
                ForceFit = true,
                Region = Region.Center,//在中心
                Border = false,
                Store = { BuildStore() },
                SelectionModel =
                {
                    new CheckboxSelectionModel //选择框
                    {
                        // Several rows can be checked, and AddMaterial accepts an array of rows.
                        Mode = SelectionMode.Multi//多选
                    }
                },
                View =
                {
                    new GridView
                    {
                        StripeRows = true,
                        TrackOver = true
                    }
                }
            };
            foreach (BOM_SORT_ATTRI attri in bomDistinct)//其实物料名称就是第一个
            {
                gp.ColumnModel.Columns.Add(new Column
                {
                    Text = attri.ATTRI_DSCR,
                    DataIndex = attri.ATTRI_ID
                });//添加关于属性
            }
            gp.ColumnModel.Columns.Add(new Column
            {
                Text = "单位数量",
                DataIndex = "MaterialNum"
            });
            gp.ColumnModel.Columns.Add(new Column
            {
                Text = "备注",
                DataIndex = "Remark"
            });
            return gp;
        }
        #endregion

        #region 创建Store(在创建gridpanel时必须用到,用于装填Model)
        /// <summary>
        /// 创建Store(在创建gridpanel时必须用到,用于装填Model)
        /// </summary>
        /// <returns></returns>
        private Store BuildStore()
        {
            // Field order must match Data's array: first the merged attributes in bomDistinct
            // order, then MaterialNum, then Remark.
            Ext.Net.Model md = new Ext.Net.Model();
            foreach (BOM_SORT_ATTRI BOM in bomDistinct)
            {
                md.Fields.Add(new ModelField(BOM.ATTRI_ID));//添加规格
            }
            md.Fields.Add(new ModelField("MaterialNum"));
            md.Fields.Add(new ModelField("Remark"));
            Store s = new Store();
            s.Model.Add(md);
            // Calling Data here also refreshes MD as a side effect.
            s.DataSource = Data();
            s.DataBind();//数据源绑定
            return s;
        }
        #endregion

        #region 取得Store的数据，确保一一对应
        /// <summary>
        /// 取得Store的数据
        /// </summary>
        /// <returns></returns>
        private object[] Data()
        {
            // The length is the merged record count plus the quantity and remark slots; for
            // example, three records give [r0, r1, r2, quantity, remark].
            object[] s = new object[bomDistinct.Count + 2];//这个数组不能多加，不然就会变成null的无用属性
            // The outer array makes the store see exactly one row.
            object[] obj = new object[1] { s };
            for (int i = 0; i < bomDistinct.Count; i++)
            {
                s[i] = bomDistinct[i].REMARK;//属性全部都是说明
            }
            // Slots 0 and 1 are overwritten by FigureCal and SpecCal when set, whatever attribute
            // sits there; with fewer than two records, the quantity and remark assignments below
            // overwrite those slots again.
            if (FigureCal != "") s[0] = FigureCal;//第一个是工具类型
            if (SpecCal != "") s[1] = SpecCal;
            // A nonzero computed stud count takes precedence over the bill's quantity or the
            // default of 1.
            s[s.Length - 2] = MaterialNumCal == 0 ? double.Parse(MaterialNum.ToString()) : double.Parse(MaterialNumCal.ToString());
            s[s.Length - 1] = RemarkCal == "" ? Remark : RemarkCal;
            // MD holds this same row for the positional reads in btnQuery_Click.
            MD = s;//替代原生属性
            return obj;
        }
        #endregion

        #region 创建文本框
        private TextField BuildtfdMaterialID()
        {
            TextField tfdMaterialID = new TextField() { ID = "tfdMaterialID" };
            tfdMaterialID.Name = "tfdMaterialID";
            tfdMaterialID.Margin = new int?(5);
            tfdMaterialID.FieldLabel = "物料ID";
            tfdMaterialID.ColumnWidth = 0.50;
            tfdMaterialID.Text = MaterialID;
            // The code is composed by the query and only shown, not edited here.
            tfdMaterialID.Disabled = true;//不允许编辑
            return tfdMaterialID;
        }
        #endregion

        #region 应该抽来的公共方法区域，但必须要采用连接符进行连接 (从数据库中获取相应的备注、规格等值）
        /// <summary>
        /// 应该抽来的公共方法区域，但必须要采用连接符进行连接
        /// 从数据库中获取相应的备注、规格等值
        /// </summary>
        /// <param name="list"></param>
        public void CalculateFromDataBase(JObject list)
        {
            //从数据库中取得相应的数值！！！！，非标的要组合再取符号去分割 这些值必须从数据库中取，这样方便变更。通过页面上的值再此重新组装
            //如果不同工具对应的属性不一样，则需要通过if判断
            if (Sort.SORT_CODE == "FL")
            {
                // For flanges, the name parts of $STANDARD and SPEC1..SPEC4 form the lookup keys
                // for the flange standard row.
                FMS_STANDARD_FLANGE model = new FMS_STANDARD_FLANGE();
                model.STD_ID = list["$STANDARD"].ToString().Split(DefaultConnector)[0];
                model.FLANGE_MFMXS = list["SPEC4"].ToString().Split(DefaultConnector)[0];
                model.FLANGE_TYPE = list["SPEC1"].ToString().Split(DefaultConnector)[0];
                model.PRESSURE = list["SPEC2"].ToString().Split(DefaultConnector)[0];
                model.NOMINAL_SIZE = list["SPEC3"].ToString().Split(DefaultConnector)[0];
                FMS_STANDARD_FLANGE flangemodel = _bllMaterialBill.GetFMS_STANDARD_FLANGE(model);
                // On a match the spec becomes diameter × (thickness + MFMCC), for example 200 with
                // 20 + 3 gives "200×23", and the SPEC1..SPEC4 segment of MaterialID is replaced by
                // it; without a match, canReplace blocks both flows.
                if (flangemodel != null)//说明有相应的值
                {
                    SpecCal = flangemodel.FLANGE_DIAMETER.ToString() + "×" + (flangemodel.FLANGE_THICKNESS + flangemodel.FLANGE_MFMCC).ToString();//组合后的新值
                    GetMaterialCal(list["SPEC1"].ToString(), list["SPEC2"].ToString(), list["SPEC3"].ToString(), list["SPEC4"].ToString(), SpecCal);
                }
                else
                {
                    canReplace = false;//否则不允许替换
                }
            }
            if (Sort.SORT_CODE == "CRSDP")//垫片
            {
                FMS_STANDARD_SHIM model = new FMS_STANDARD_SHIM();
                model.STD_ID = list["$STANDARD"].ToString().Split(DefaultConnector)[0];
                model.SHIM_MFMXS = list["SPEC4"].ToString().Split(DefaultConnector)[0];
                // The shim sort key is the sort description followed by the SPEC1 name in
                // parentheses.
                model.SHIM_SORT = Sort.SORT_DSCR + "(" + list["SPEC1"].ToString().Split(DefaultConnector)[0] + ")";
                model.PRESSURE = list["SPEC2"].ToString().Split(DefaultConnector)[0];
                model.NOMINAL_SIZE = list["SPEC3"].ToString().Split(DefaultConnector)[0];
                FMS_STANDARD_SHIM shimmodel = _bllMaterialBill.GetFMS_STANDARD_SHIM(model);
                if (shimmodel != null)//说明有相应的值
                {
                    // In all three branches the spec is "D" + the nominal size without "DN" + "-"
                    // + PRESSURE_BM, for example DN200 gives "D200-…"; the SPEC1 name picks the φ
                    // list: D lists D4, D3, D2, D1; C lists D4, D3, D2; B lists D3, D2, D1.
                    if (list["SPEC1"].ToString().Split(DefaultConnector)[0] == "D")
                    {
                        SpecCal = "D" + shimmodel.NOMINAL_SIZE.Replace("DN", "") + "-" + shimmodel.PRESSURE_BM;//组合后的新值
                        RemarkCal = "φ" + shimmodel.NOMINAL_D4 + "×φ"
                                     + shimmodel.NOMINAL_D3 + "×φ" + shimmodel.NOMINAL_D2
                                     + "×φ" + shimmodel.SHIM_D1;
                    }
                    if (list["SPEC1"].ToString().Split(DefaultConnector)[0] == "C")
                    {
                        SpecCal = "D" + shimmodel.NOMINAL_SIZE.Replace("DN", "") + "-" + shimmodel.PRESSURE_BM;//组合后的新值
                        RemarkCal = "φ" + shimmodel.NOMINAL_D4 + "×φ"
                                     + shimmodel.NOMINAL_D3 + "×φ" + shimmodel.NOMINAL_D2;
                    }
                    if (list["SPEC1"].ToString().Split(DefaultConnector)[0] == "B")
                    {
                        SpecCal = "D" + shimmodel.NOMINAL_SIZE.Replace("DN", "") + "-" + shimmodel.PRESSURE_BM;//组合后的新值
                        RemarkCal = "φ" + shimmodel.NOMINAL_D3 + "×φ"
                                     + shimmodel.NOMINAL_D2 + "×φ"
                                     + shimmodel.SHIM_D1;
                    }
                    // For shims, RemarkCal rather than SpecCal replaces the code segment, so a
                    // SPEC1 name other than D, C or B replaces it with whatever RemarkCal already
                    // holds.
                    GetMaterialCal(list["SPEC1"].ToString(), list["SPEC2"].ToString(), list["SPEC3"].ToString(), list["SPEC4"].ToString(), RemarkCal);//获取非标物料中的注明以垫片为例备注
                }
                else
                {
                    canReplace = false;
                }
            }
            if (Sort.SORT_CODE == "QLWLZ" || Sort.SORT_CODE == "DCSTLZ")
            {
                FMS_STANDARD_STUD model = new FMS_STANDARD_STUD();
                // Studs are looked up by standard, SPEC4 name, flange type, pressure and nominal
                // size.
                model.STD_ID = list["$STANDARD"].ToString().Split(DefaultConnector)[0];
                model.STUD_MFMXX = list["SPEC4"].ToString().Split(DefaultConnector)[0];
                if (Sort.SORT_CODE == "QLWLZ" || Sort.SORT_CODE == "DCSTLZ")
                    model.STUD_SORT = "螺柱";
                else model.STUD_SORT = "六角头螺栓";
                model.FLANGE_TYPE = list["SPEC1"].ToString().Split(DefaultConnector)[0];
                model.PRESSURE = list["SPEC2"].ToString().Split(DefaultConnector)[0];
                model.NOMINAL_SIZE = list["SPEC3"].ToString().Split(DefaultConnector)[0];
                FMS_STANDARD_STUD flangemodel = _bllMaterialBill.GetFMS_STANDARD_STUD(model);
                if (flangemodel != null)//说明有相应的值
                {
                    // A figure number is set only for DCSTLZ in this block; QLWLZ leaves FigureCal
                    // empty, so the bill keeps its figure number.
                    if (Sort.SORT_CODE == "DCSTLZ")
                        FigureCal = "GB/T901";
                    else if (Sort.SORT_CODE == "LJTLS")
                        FigureCal = "GB/T5783";
                    // The spec is diameter × length, and the table's stud count becomes
                    // MaterialNumCal, which then overrides the quantity in Data and
                    // MaterialAndBillUpdate.
                    SpecCal = flangemodel.STUD_DIAMETER + "×" + flangemodel.STUD_LANG;//组合后的新值
                    MaterialNumCal = Convert.ToDecimal(flangemodel.STUD_NUMBER.Value);
                    GetMaterialCal(list["SPEC1"].ToString(), list["SPEC2"].ToString(), list["SPEC3"].ToString(), list["SPEC4"].ToString(), SpecCal);
                }
                else
                {
                    canReplace = false;//否则不允许替换
                }
            }
        }
        /// <summary>
        /// 得到替换后的ID
        /// </summary>
        /// <param name="Spec1"></param>
        /// <param name="Spec2"></param>
        /// <param name="Spec3"></param>
        /// <param name="Spec4"></param>
        /// <param name="Spec"></param>
        public void GetMaterialCal(string Spec1, string Spec2, string Spec3, string Spec4, string Spec)
        {
            // This rebuilds the SPEC1..SPEC4 name segment exactly as btnQuery_Click appended it
            // and replaces every occurrence in MaterialID; for example, FL_a_b_c_d with spec S
            // becomes FL_S, and when the segment is absent, MaterialID stays the same.
            string NEEDREPLACE = Spec1.Split(DefaultConnector)[0] + NameConnector + Spec2.Split(DefaultConnector)[0]
                                    + NameConnector + Spec3.Split(DefaultConnector)[0] + NameConnector + Spec4.Split(DefaultConnector)[0];
            MaterialID = MaterialID.Replace(NEEDREPLACE, Spec);//替换物料编码            
        }
        /// <summary>
        /// 更新工单和物料的属性
        /// </summary>
        /// <param name="B"></param>
        /// <param name="M"></param>
        public void MaterialAndBillUpdate(BOM_MATERIAL B, MMS_ORDER_BILL M)
        {
            // Only nonempty computed values are applied, and RemarkCal is put in front of the
            // existing remark; a material gets only spec and remark, while a bill line also gets
            // figure number and quantity.
            if (B != null)//更新物料属性
            {
                if (SpecCal != "")
                {
                    B.SPEC_DSCR = SpecCal;
                }
                if (RemarkCal != "")
                {
                    B.REMARK = RemarkCal + B.REMARK;
                }
            }
            if (M != null)//更新订单属性
            {
                if (FigureCal != "")
                {
                    M.FIGURE_NUMBER = FigureCal;
                }
                if (SpecCal != "")
                {
                    M.SPEC_DSCR = SpecCal;
                }
                if (RemarkCal != "")
                {
                    M.REMARK = RemarkCal + M.REMARK;
                }
                if (MaterialNumCal != 0)
                {
                    M.MATERIAL_NUM = Convert.ToDouble(MaterialNumCal);
                }
            }
        }
        #endregion

        #region 添加物料
        /// <summary>
        /// 添加物料
        /// </summary>
        /// <param name="Values"></param>
        /// <param name="MaterialID"></param>
        [DirectMethod]//必须要指定
        public void AddMaterial(string Values, string MaterialID)
        {
            // Values holds the grid rows as dictionaries keyed by column DataIndex, and every row
            // is saved under the single MaterialID passed in.
            var model = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // This flow has no PID, so the sort comes from SortID.
            Sort = _bllMaterialSort.GetMaterialSort(Request.QueryString["SortID"]);//获取选中的
            foreach (Dictionary<string, string> m in model)
            {
                BOM_MATERIAL BOM = new BOM_MATERIAL();
                BOM.MATERIAL_ID = MaterialID;
                BOM.MATERIAL_NAME = Sort.SORT_DSCR;
                // Only the SPEC1 and TEXTURE1 columns are copied; other attribute columns are
                // ignored.
                if (m.ContainsKey("SPEC1"))
                    BOM.SPEC_DSCR = m["SPEC1"];
                if (m.ContainsKey("TEXTURE1"))
                    BOM.TEXTURE_DSCR = m["TEXTURE1"];
                BOM.INSTOCK_FLAG = 1;
                BOM.MATERIAL_RESOURCE = "1";
                BOM.MATERIAL_RESOURCE_DSCR = "采购";
                BOM.MATERIAL_TYPE = "1";
                BOM.MATERIAL_TYPE_DSCR = "原材料";
                BOM.MATERIAL_SORT = Sort.SORT_ID;
                BOM.MATERIAL_SORT_DSCR = Sort.SORT_DSCR;
                // A row is saved only when its code does not exist yet; the first existing code
                // shows an error and returns, which skips the success message, while rows saved
                // before it stay saved.
                if (_bllMaterial.GetMaterial(BOM.MATERIAL_ID) == null)
                {
                    _bllMaterial.SaveMaterial(BOM);
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败，该物料ID已经存在");
                    return;
                }
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "物料添加成功");
        }
        #endregion
    }
}
