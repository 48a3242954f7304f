/*
 * Backs an edit form for one measuring-instrument record, found by the PID query-string value. On
 * the first, non-Ajax load it fills the department and classification trees and puts the record's
 * values into the basic-info form. Later DirectEvents do the rest: saving the basic info, building
 * the parameter panel when it is activated, and saving the parameter values. Saving parameters
 * needs hdnPID and hdnClassification to hold values. Activating the panel and saving both read the
 * same parameter rows, and the field names set from PARA_ID during activation are the keys the
 * save reads back from the posted JSON.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // DirectEvents arrive as Ajax requests, so they skip this block; the trees are not
            // rebuilt and form values the user is editing are not reset by clicking a save button.
            if (!X.IsAjaxRequest)
            {
                string pid = Request.QueryString["PID"];


                // The returned collection is not used; the nodes go straight into the tree panel's
                // root collection passed in.
                LoadOrganizaTree(this.tpnlDepartment.Root);//加载部门树
                LoadSortTree(this.tpnlSort.Root);//加载设备分类树
                InitInstrumentInfo(pid);
            }
        }

        /// <summary>
        /// 初始化检具校准部门select
        /// </summary>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Store read handler: on each read request the inspect-department list is fetched
            // again and bound to the select box's own store.
            bllInspect bllInspect = new bllInspect();

            List<EAM_INSPECT_DEPT> lstInspectDept = bllInspect.GetInspectDept();

            Store sre = this.sbxInspectDept.GetStore();
            sre.DataSource = lstInspectDept;
            sre.DataBind();
        }

        /// <summary>
        /// 初始化计量器具表单信息
        /// </summary>
        /// <param name="strPID"></param>
        private void InitInstrumentInfo(string strPID)
        {
            bllInstrument bllInstrument = new bllInstrument();
            EAM_MEASURE modInstrument = new EAM_MEASURE();
            modInstrument = bllInstrument.GetInstrumentInfoByPID(strPID);

            // SetValues copies the model's property values into the form fields that share their
            // names.
            this.fpnlBasicInfo.SetValues(modInstrument);
        }

        /// <summary>
        /// 加载设备分类树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void LoadSortTree(NodeCollection nodeCollection)
        {
            bllInstrumentClassification bllInstrumentClassification = new bllInstrumentClassification();

            // The classification business object writes the nodes straight into the given
            // collection.
            bllInstrumentClassification.InitInstrumentClassificationTree(nodeCollection);
        }

        /// <summary>
        /// 加载部门树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private NodeCollection LoadOrganizaTree(NodeCollection nodeCollection)
        {
            nodeCollection.Clear();
            bllOrganizaManage bll = new bllOrganizaManage();

            // node 节点
            if (nodeCollection == null)
            {
                nodeCollection = new NodeCollection();
            }

            // A root node with ID "100000" is built with the same custom attributes as the real
            // department nodes, so client code can read any node the same way. Top-level
            // departments must have PARENT_ID "100000" to appear under it.
            Node tnRoot = new Node();
            tnRoot.NodeID = "100000";
            tnRoot.Text = "部门";
            tnRoot.Icon = Icon.Application;
            tnRoot.Expanded = true; //是否默认加载子节点，最好是false
            tnRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", "100000", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("PARENT_ID", "100000", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", "部门", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", "", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("SEQ", "1", ParameterMode.Value));
            tnRoot.CustomAttributes.Add(new ConfigItem("ENABLE", "1", ParameterMode.Value));

            nodeCollection.Add(tnRoot);

            List<WELVALIA_ORGANIZATION> li = bll.GetList();

            // Depth starts at 0 and CreateTree increments it once for each level it goes down.
            CreateTree(li, tnRoot, "100000", 0);

            return nodeCollection;
        }

        /// <summary>
        /// 保存基础信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson must hold the basic-info form serialized as EAM_MEASURE before this event
            // runs.
            EAM_MEASURE modInstrument = JSON.Deserialize<EAM_MEASURE>(this.hdnJson.Text);
            // The inspect department's display name is taken from the select box's selected item
            // text, not from the posted JSON.
            modInstrument.INSPECT_DEPT_NAME = this.sbxInspectDept.SelectedItem.Text;

            modInstrument.MODIFY_USER = new LoginUserInfo().UserID;
            modInstrument.MODIFY_DATE = DateTime.Now;

            bllInstrument bll = new bllInstrument();

            // UpdateInstrumentInfo returning -1 means failure; any other value counts as success.
            if (bll.UpdateInstrumentInfo(modInstrument) == -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }

        }

        /// <summary>
        /// Builds the department tree one level at a time. It attaches every organization whose
        /// PARENT_ID equals strRootValue, then recurses into each child that has children of its
        /// own. Every level scans the whole list again. Example: with A (parent 100000) and B
        /// (parent A), A goes under the root and has a child, so it is expanded and the call
        /// recurses with "A". That call attaches B, finds no children for it, and marks it as a
        /// leaf.
        /// </summary>
        private void CreateTree(List<WELVALIA_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth)
        {
            List<WELVALIA_ORGANIZATION> li_Children = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue);//获取子节点列表
            intDepth++;

            foreach (WELVALIA_ORGANIZATION pm in li_Children)
            {
                Node nChild = new Node();

                string id = pm.ORGANIZATION_ID.ToString();
                string txt = pm.ORGANIZATION_NAME.ToString();
                nChild.Text = txt;
                nChild.NodeID = id;

                nChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_ID", pm.ORGANIZATION_ID.ToString(), ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_CODE", pm.ORGANIZATION_CODE, ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_NAME", pm.ORGANIZATION_NAME, ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("ORGANIZATION_REMARK", pm.ORGANIZATION_REMARK, ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("SEQ", pm.SEQ.ToString(), ParameterMode.Value));
                nChild.CustomAttributes.Add(new ConfigItem("ENABLE", pm.ENABLE.ToString(), ParameterMode.Value));

                tnRoot.Children.Add(nChild);

                List<WELVALIA_ORGANIZATION> li_Children_Child = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORGANIZATION_ID);//获取子节点

                // Nodes with no children are flagged as leaves, so the tree shows no expand arrow
                // for them and does not try to load children.
                if (li_Children_Child.Count == 0)
                {
                    nChild.Leaf = true;
                }
                else
                {
                    nChild.Expanded = true;
                    CreateTree(li, nChild, pm.ORGANIZATION_ID, intDepth);
                }


            }
        }

        /// <summary>
        /// Rebuilds the parameter panel for the current classification and PID each time the panel
        /// is activated. Old fields are cleared first, so switching classification never leaves
        /// stale fields behind.
        /// </summary>
        protected void pnlInstrumentPara_Activate(object sender, DirectEventArgs e)
        {
            bllInstrumentClassification bllPara = new bllInstrumentClassification();
            DataTable dtParaInfo = bllPara.GetInstrumentParaAndValue(this.hdnClassification.Text, this.hdnPID.Text);

            fpnlInstrumentPara.Items.Clear();

            if (dtParaInfo != null)
            {
                foreach (DataRow drPara in dtParaInfo.Rows)
                {
                    // DATA_TYPE "0" becomes a number field and "1" a text field. Rows of any other
                    // type get no field and are skipped. Each field's Name is the PARA_ID, which
                    // the save handler uses to read its value back.
                    switch (drPara["DATA_TYPE"].ToString())
                    {
                        case "0"://数字
                            fpnlInstrumentPara.Items.Add(new NumberField()
                            {
                                FieldLabel = drPara["PARA_NAME"].ToString(),
                                Name = drPara["PARA_ID"].ToString(),
                                Text = drPara["PARA_VALUE"].ToString(),
                                Margin = 5,
                                ColumnWidth = 0.25
                            });
                            break;
                        case "1"://字符
                            fpnlInstrumentPara.Items.Add(new TextField()
                            {
                                FieldLabel = drPara["PARA_NAME"].ToString(),
                                Name = drPara["PARA_ID"].ToString(),
                                Text = drPara["PARA_VALUE"].ToString(),
                                Margin = 5,
                                ColumnWidth = 0.25
                            });
                            break;
                    }
                }
            }

            // Items added during a DirectEvent are not sent to the browser until the panel's
            // content is re-rendered here.
            this.fpnlInstrumentPara.UpdateContent();
        }

        protected void btnSaveParaInfo_Click(object sender, DirectEventArgs e)
        {
            // An empty hdnPID means the basic info has not been saved yet, so there is no device
            // to attach parameter values to.
            if (this.hdnPID.Text == "" || this.hdnPID.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存设备的基本信息！</font>");
                return;
            }
            string strJson = this.hdnParaJson.Text;
            // The posted parameter form is parsed as a JObject keyed by PARA_ID, matching the
            // field names set when the panel was built.
            Newtonsoft.Json.Linq.JObject json = JSON.Deserialize<Newtonsoft.Json.Linq.JObject>(strJson);
            bllInstrumentClassification bllPara = new bllInstrumentClassification();
            // The parameter definitions are read again on the server, and each value is looked up
            // by definition. Fields the client adds that have no definition are ignored.
            DataTable dtParaInfo = bllPara.GetInstrumentParaAndValue(this.hdnClassification.Text, this.hdnPID.Text);

            List<EAM_MEASURE_PARA_VALUE> lstPara = new List<EAM_MEASURE_PARA_VALUE>();
            int pType = 0;

            if (dtParaInfo != null)
            {
                foreach (DataRow drPara in dtParaInfo.Rows)
                {
                    EAM_MEASURE_PARA_VALUE modPara = new EAM_MEASURE_PARA_VALUE();
                    string id = drPara["PARA_ID"].ToString();
                    string pid = drPara["P_ID"].ToString();
                    // pType is reassigned for every row, so the value passed to
                    // SaveInstrumentParaValue comes from the last row: 0 when its P_ID is empty,
                    // otherwise 1.
                    pType = pid.Equals("") ? 0 : 1;
                    string type = drPara["DATA_TYPE"].ToString();
                    string strValue = "";
                    switch (type)
                    {
                        case "0":
                        case "1":

                            strValue = json[id].ToString();

                            break;

                    }

                    // An empty P_ID means no value has been stored for this parameter yet, so a
                    // new GUID is generated. Otherwise the existing key is reused.
                    modPara.P_ID = drPara["P_ID"].ToString().Equals("") ? CommonHelper.GetGuid : drPara["P_ID"].ToString();
                    modPara.DEVICE_P_ID = this.hdnPID.Text;
                    modPara.PARA_P_ID = id;
                    modPara.PARA_NAME = drPara["PARA_NAME"].ToString();
                    modPara.PARA_VALUE = strValue;
                    modPara.MODIFY_DATE = DateTime.Now;
                    modPara.MODIFY_USER = new LoginUserInfo().UserID;
                    lstPara.Add(modPara);


                }

                bllInstrument bll = new bllInstrument();

                if (bll.SaveInstrumentParaValue(lstPara, pType))
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                    // After a successful save, this script closes the dialog window that hosts
                    // this page in the parent frame.
                    X.Js.AddScript("window.parent.window.App.topWindow.close();");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            else
            {
                // A null table means no parameter definitions could be read for this
                // classification and device.
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>参数配置与您当前显示的参数不符，请刷新后重试！</font>");
            }

        }

        /// <summary>
        /// 初始化检具类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary bllDic = new bllDictionary();
            // The inspect-type options are read from the dictionary by table "EAM_INSPECT" and
            // field "INSPECT_TYPE".
            this.sreInspectType.DataSource = bllDic.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            sreInspectType.DataBind();
        }
    }
}
