/*
 * Lets a user register a new instrument in two steps: its basic record, then the values of the
 * parameters defined for its classification. The first full page request fills the department and
 * classification trees, and the store read events fill the inspection department and inspection
 * type lists. btnSave_Click inserts the basic record and keeps its new key in hdnPID.
 * pnlInstrumentPara_Activate builds one input per parameter of the classification in
 * hdnClassification. btnSaveParaInfo_Click reads the entered values, matched by PARA_ID, and saves
 * them against hdnPID, so the basic record must be saved before the parameters.
 */
using System;
using System.Collections.Generic;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using Newtonsoft.Json.Linq;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentAddForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ext.Net direct events arrive as Ajax requests, so the trees are built only on the
            // initial full page request and not again on every button or panel event.
            if (!X.IsAjaxRequest)
            {
                LoadOrganizaTree(tpnlDepartment.Root);
                LoadSortTree(tpnlSort.Root);
            }
        }

        #region 检测部门
        /// <summary>
        /// 加载检测部门
        /// </summary>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            bllInspect oBll = new bllInspect();
            List<EAM_INSPECT_DEPT> li = oBll.GetInspectDept();
            // The list is bound to the select box's own store. btnSave_Click later reads the
            // displayed text of the chosen item from this box.
            this.sbxInspectDept.GetStore().DataSource = li;
            this.sbxInspectDept.GetStore().DataBind();
        }
        #endregion

        #region 检测类型分类树
        private void LoadSortTree(NodeCollection nodeCollection)
        {
            // The same shared classification tree builder is used by the other archive pages, and
            // here it fills the drop-down tree behind ddlClassification.
            bllInstrumentClassification bll = new bllInstrumentClassification();
            bll.InitInstrumentClassificationTree(nodeCollection);
        }
        #endregion

        #region 部门树
        /// <summary>
        /// 初始化树
        /// </summary>
        private NodeCollection LoadOrganizaTree(NodeCollection nodeCollection)
        {
            // Builds a fixed root node with id "100000" and then hangs every organization whose
            // PARENT_ID is "100000" beneath it, recursing down through their descendants.
            nodeCollection.Clear();
            bllOrganizaManage bll = new bllOrganizaManage();

            //第一层展示
            if (nodeCollection == null)
            {
                nodeCollection = new NodeCollection();
            }
            // The root node carries the same custom attribute keys as the real organization nodes,
            // so client code can read ORGANIZATION_ID, PARENT_ID and the other keys from any node
            // it selects, including the root.
            Node nodeRoot = new Node();
            nodeRoot.NodeID = "100000";
            nodeRoot.Text = "部门";
            nodeRoot.Icon = Ext.Net.Icon.Application;
            nodeRoot.Expanded = true;
            nodeRoot.CustomAttributes.Add("ORGANIZATION_ID", "100000");
            nodeRoot.CustomAttributes.Add("PARENT_ID", "100000");
            nodeRoot.CustomAttributes.Add("ORGANIZATION_CODE", "");
            nodeRoot.CustomAttributes.Add("ORGANIZATION_NAME", "部门");
            nodeRoot.CustomAttributes.Add("ORGANIZATION_REMARK", "");
            nodeRoot.CustomAttributes.Add("SEQ", "1");
            nodeRoot.CustomAttributes.Add("ENABLE", "1");

            nodeCollection.Add(nodeRoot);

            //查询所有数据
            List<WELVALIA_ORGANIZATION> li = bll.GetList();
            //加载树状
            CreateTree(li, nodeRoot, "100000", 0);
            return nodeCollection;
        }
        #endregion

        #region 保存基本信息
        /// <summary>
        /// 保存页面信息
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson holds the basic information form, serialized on the client, and its field
            // names must match the properties of EAM_MEASURE.
            EAM_MEASURE MeasureInfo = JSON.Deserialize<EAM_MEASURE>(hdnJson.Text);

            // A fresh key is generated on every click, so saving twice produces two records with
            // different P_ID values.
            MeasureInfo.P_ID = CommonHelper.GetGuid;
            MeasureInfo.CREATE_DATE = DateTime.Now;
            MeasureInfo.MODIFY_DATE = DateTime.Now;
            // On insert the creation and modification fields get the same user and the same time.
            MeasureInfo.CREATE_USER = new LoginUserInfo().UserID;
            MeasureInfo.MODIFY_USER = new LoginUserInfo().UserID;
            // Only the displayed text of the inspection department is copied here. Any other
            // department field comes from the deserialized JSON.
            MeasureInfo.INSPECT_DEPT_NAME = sbxInspectDept.SelectedItem.Text;

            bllInstrument bll = new bllInstrument();

            // The result -1 counts as failure, and every other return value counts as success.
            if (bll.AddInstrumentInfo(MeasureInfo) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                // hdnPID is set only after a successful insert. It is the device key that
                // btnSaveParaInfo_Click needs before it will save any parameter values.
                this.hdnPID.Text = MeasureInfo.P_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }

        }
        #endregion

        #region 部门树
        /// <summary>
        /// 加载树状结构
        /// </summary>
        /// <param name="li"></param>
        /// <param name="tnRoot"></param>
        /// <param name="strRootValue"></param>
        /// <param name="intDepth"></param>
        private void CreateTree(List<WELVALIA_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth)
        {
            // Selects the direct children of strRootValue. For example, with strRootValue "100000"
            // it selects only the organizations whose PARENT_ID is "100000".
            List<WELVALIA_ORGANIZATION> li1 = li.FindAll(delegate(WELVALIA_ORGANIZATION pm1) { return pm1.PARENT_ID == strRootValue; });
            intDepth++;

            foreach (WELVALIA_ORGANIZATION pm in li1)
            {
                Node TreeNode = new Node();
                string strValue = pm.ORGANIZATION_ID.ToString();
                string strText = pm.ORGANIZATION_NAME.ToString();

                TreeNode.Text = strText;
                TreeNode.NodeID = strValue;

                TreeNode.CustomAttributes.Add("ORGANIZATION_ID", pm.ORGANIZATION_ID.ToString());
                TreeNode.CustomAttributes.Add("PARENT_ID", pm.PARENT_ID.ToString());
                TreeNode.CustomAttributes.Add("ORGANIZATION_CODE", pm.ORGANIZATION_CODE);
                TreeNode.CustomAttributes.Add("ORGANIZATION_NAME", pm.ORGANIZATION_NAME);
                TreeNode.CustomAttributes.Add("ORGANIZATION_REMARK", pm.ORGANIZATION_REMARK);
                TreeNode.CustomAttributes.Add("SEQ", pm.SEQ.ToString());
                TreeNode.CustomAttributes.Add("ENABLE", pm.ENABLE.ToString());

                tnRoot.Children.Add(TreeNode);

                // A second scan of the whole list decides the node's shape. With no children the
                // node becomes a leaf. Otherwise the node is expanded and the method recurses with
                // this organization's id as the new parent.
                List<WELVALIA_ORGANIZATION> li2 = li.FindAll(delegate(WELVALIA_ORGANIZATION pm2) { return pm2.PARENT_ID == pm.ORGANIZATION_ID; });
                if (li2.Count == 0)
                {
                    TreeNode.Leaf = true;
                }
                else
                {
                    TreeNode.Expanded = true;
                    //递归添加树状
                    CreateTree(li, TreeNode, pm.ORGANIZATION_ID, intDepth);
                }
            }
        }
        #endregion

        #region 加载设备参数
        /// <summary>
        /// 加载设备参数
        /// </summary>
        protected void pnlInstrumentPara_Activate(object sender, DirectEventArgs e)
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // Returns one row per parameter defined for the classification currently held in
            // hdnClassification.
            System.Data.DataTable dt = bll.GetInstrumentPara(hdnClassification.Text);

            // The panel is cleared first, so switching to another classification replaces the
            // inputs instead of adding to them.
            this.fpnlInstrumentPara.Items.Clear();
            if (dt != null)
            {
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    // DATA_TYPE "0" produces a NumberField and "1" produces a TextField, and rows
                    // with any other type get no input. Each field is named by its PARA_ID, which
                    // is the key btnSaveParaInfo_Click looks up in the submitted JSON.
                    switch (dr["DATA_TYPE"].ToString())
                    {
                        case "0":
                            this.fpnlInstrumentPara.Items.Add(new NumberField
                            {
                                FieldLabel = dr["PARA_NAME"].ToString(),
                                Name = dr["PARA_ID"].ToString(),
                                Margin = 5,
                                ColumnWidth = 0.25
                            });
                            break;

                        case "1":
                            this.fpnlInstrumentPara.Items.Add(new TextField
                            {
                                FieldLabel = dr["PARA_NAME"].ToString(),
                                Name = dr["PARA_ID"].ToString(),
                                Margin = 5,
                                ColumnWidth = 0.25
                            });
                            break;
                    }
                }
            }
            // Because the items were changed during a direct event, the panel has to be
            // re-rendered on the client for the new fields to appear.
            this.fpnlInstrumentPara.UpdateContent();
        }
        #endregion

        #region 保存参数值
        /// <summary>
        /// 保存参数值
        /// </summary>
        protected void btnSaveParaInfo_Click(object sender, DirectEventArgs e)
        {
            // Parameter values are attached to a device key, so they are refused until the basic
            // record has been saved and hdnPID is filled.
            if (this.hdnPID.Text == "" || this.hdnPID.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存设备的基本信息！</font>");
                return;
            }

            string strJson = hdnParaJson.Text;
            // hdnParaJson holds the parameter form's values as a JSON object keyed by PARA_ID.
            JObject o = JSON.Deserialize<JObject>(strJson);

            bllInstrumentClassification bllSort = new bllInstrumentClassification();
            // The parameter definitions are read again from the server, so only parameters that
            // are currently defined get a value row.
            System.Data.DataTable dt = bllSort.GetInstrumentPara(hdnClassification.Text);

            System.Data.DataView dv = dt.DefaultView;
            // The distinct copy over PARA_ID, PARA_NAME and DATA_TYPE merges identical rows. Two
            // rows with the same three values yield a single value record.
            System.Data.DataTable dtt = dv.ToTable(true, "PARA_ID", "PARA_NAME", "DATA_TYPE");

            List<EAM_MEASURE_PARA_VALUE> listPara = new List<EAM_MEASURE_PARA_VALUE>();

            if (dt != null)
            {
                foreach (System.Data.DataRow item in dtt.Rows)
                {
                    EAM_MEASURE_PARA_VALUE ParaVal = new EAM_MEASURE_PARA_VALUE();
                    string strParaId = item["PARA_ID"].ToString();
                    string strParaType = item["DATA_TYPE"].ToString();
                    // Parameters of any type other than "0" or "1" are still saved, with an empty
                    // value.
                    string strVal = "";
                    switch (strParaType)
                    {
                        // Types "0" (number) and "1" (text) read a value from the form JSON. A key
                        // missing from the JSON makes the indexer return null and ToString throws.
                        case "0":
                        case "1":
                            strVal = o[strParaId].ToString();
                            break;
                    }

                    // Each value row gets its own key and points to the device through
                    // DEVICE_P_ID.
                    ParaVal.P_ID = CommonHelper.GetGuid;
                    ParaVal.DEVICE_P_ID = hdnPID.Text;
                    ParaVal.PARA_P_ID = strParaId;
                    ParaVal.PARA_NAME = item["PARA_NAME"].ToString();
                    ParaVal.PARA_VALUE = strVal;
                    ParaVal.MODIFY_DATE = DateTime.Now;
                    ParaVal.MODIFY_USER = new LoginUserInfo().UserID;

                    listPara.Add(ParaVal);
                }

                bllInstrument bll = new bllInstrument();
                if (bll.SaveInstrumentParaValue(listPara, 0))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            else
            {
                // This branch runs when no parameter table came back for the classification.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>参数配置与您当前显示的参数不符，请刷新后重试！</font>");
            }

        }
        #endregion

        #region 检测方式
        /// <summary>
        /// 加载检测方式
        /// </summary>
        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary bll = new bllDictionary();
            // The inspection types are the dictionary entries stored under EAM_INSPECT and
            // INSPECT_TYPE.
            sreInspectType.DataSource = bll.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            sreInspectType.DataBind();
        }
        #endregion
    }
}
