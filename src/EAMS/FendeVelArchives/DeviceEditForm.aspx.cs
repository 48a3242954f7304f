/*
 * Edits one device: its basic information and its per-classification parameter values. The first,
 * non-Ajax load fills fpnlBasicInfo from the device whose PID is in the query string and binds the
 * classification and care-type combos; the major list is read through its store handler. Saving
 * the basic form deserializes the client's JSON from hdnJson, overlays names and audit fields, and
 * updates the device. Activating the parameter panel builds one input per parameter of the
 * classification in hdnClassification, named by its PARA_ID, and the parameter save reads values
 * back from hdnParaJson by those ids for the device in hdnPID.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.FendeVelEAMS;
using ALSAREL.Core.Bussiness.WELVALIA;
using bllDeviceClassification = ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetExcel;
namespace ALSAREL.Site.EAMS.FendeVelArchives
{
    public partial class DeviceEditForm : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Direct events such as the two saves are Ajax requests, so they skip this setup.
            if (!X.IsAjaxRequest)
            {
                string DeviceID = Request.QueryString["PID"];
                InitDeviceInfo(DeviceID);
                InitDeviceAddForm();
            }
        }
        //初始化设备基本信息
        private void InitDeviceAddForm()
        {
            bllDevice bll_Device= new bllDevice();
            //设备分类列表
            List<EAM_DEVICE_SORT> li_DeviceSort= bll_Device.GetDeviceSortList();
            foreach (EAM_DEVICE_SORT item in li_DeviceSort)
            {
                // The display name becomes the description plus the name in parentheses. For
                // example, SORT_DSCR "Pump" and SORT_NAME "P01" give "Pump(P01)", and the change
                // lives only in the bound list.
                item.SORT_NAME = item.SORT_DSCR + "(" + item.SORT_NAME + ")";
            }
            this.cbxClassification.GetStore().DataSource = li_DeviceSort;
            this.cbxClassification.GetStore().DataBind();
            //维护方式
            List<EAMS_DEVICE_CARE_TYPE> li_DeviceCareType= bll_Device.GetDeviceCareTypeList();
            foreach (EAMS_DEVICE_CARE_TYPE item in li_DeviceCareType)
            {
                item.CARE_NAME = item.CARE_NAME;
            }
            this.cbxDeviceCareType.GetStore().DataSource = li_DeviceCareType;
            this.cbxDeviceCareType.GetStore().DataBind();
        }
        //初始化设备信息表单
        private void InitDeviceInfo(string strPID)
        {
            bllDevice bll_Device = new bllDevice();
            EAM_DEVICE_INFO deviceInfo = new EAM_DEVICE_INFO();
            deviceInfo = bll_Device.GetDeviceInfoByPID(strPID);
            // SetValues fills the form's fields by matching them to the entity's property names.
            this.fpnlBasicInfo.SetValues(deviceInfo);
        }
        //加载专业数据
        protected void LoadDeviceMajor(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary bll_Dictionary = new bllDictionary();
            // Majors come from the shared dictionary, keyed by table EAM_DEVICE_INFO and column
            // MAJOR_ID.
            DataTable dt_Dictionary = bll_Dictionary.GetDictionary("EAM_DEVICE_INFO", "MAJOR_ID");
            Store store = this.sbxDeviceMajor.GetStore();
            store.DataSource = dt_Dictionary;
            store.DataBind();
        }
        //保存设备基本信息
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // hdnJson holds the basic form serialized on the client. The combos' and select box's
            // display text then replaces the name fields, and the login user and current time
            // become the modifier stamp.
            EAM_DEVICE_INFO editDevice=JSON.Deserialize<EAM_DEVICE_INFO>(this.hdnJson.Text);
            editDevice.SORT_NAME = this.cbxClassification.Text;
            editDevice.DEVICE_CARE_TYPE = this.cbxDeviceCareType.Text;
            editDevice.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
            editDevice.MAJOR_NAME = this.sbxDeviceMajor.Text;
            editDevice.MODIFY_DATE = DateTime.Now;
            bllDevice bll_Device = new bllDevice();
            // Only -1 is treated as failure; any other return counts as saved.
            if (bll_Device.UpdateDeviceInfo(editDevice)==-1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
        }
        /// <summary>
        /// Adds one node under tnRoot for each organization whose PARENT_ID equals strRootValue,
        /// then recurses into each node that has children. For example, with A under root "0" and B
        /// under A, a call with "0" gives an expanded A holding leaf B. Each level rescans the
        /// whole list, and PARENT_ID links that loop back would recurse without end.
        /// </summary>
        private void CreateTree(List<EIPS_ORGANIZATION> li, Node tnRoot, string strRootValue, int intDepth)
        {
            List<EIPS_ORGANIZATION> org = li.FindAll(pm1 => pm1.PARENT_ID == strRootValue); //根节点
            intDepth = intDepth + 1;

            foreach (EIPS_ORGANIZATION pm in org)
            {
                Node tnd = new Node();
                string value = pm.ORGANIZATION_ID.ToString();
                string text = pm.ORGANIZATION_NAME.ToString();
                tnd.Text = text;
                tnd.NodeID = value;
                // Each organization field is also carried on the node as a custom attribute
                // holding a plain value.
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_ID", pm.ORGANIZATION_ID.ToString(), Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("PARENT_ID", pm.PARENT_ID.ToString(), Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_CODE", pm.ORGANIZATION_CODE, Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_NAME", pm.ORGANIZATION_NAME, Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("ORGANIZATION_REMARK", pm.ORGANIZATION_REMARK, Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("SEQ", pm.SEQ.ToString(), Ext.Net.ParameterMode.Value));
                tnd.CustomAttributes.Add(new Ext.Net.ConfigItem("ENABLE", pm.ENABLE.ToString(), Ext.Net.ParameterMode.Value));
                tnRoot.Children.Add(tnd);
                List<EIPS_ORGANIZATION> orgChildren = li.FindAll(pm2 => pm2.PARENT_ID == pm.ORGANIZATION_ID);
                if (orgChildren.Count == 0)
                {
                    tnd.Leaf = true;
                }
                else
                {
                    tnd.Expanded = true; //递归前，展开节点
                    CreateTree(li, tnd, pm.ORGANIZATION_ID, intDepth); //绑定子节点
                }
            }
        }
        //根据设备类型加载设备参数面板中的数据
        protected void pnlDevicePara_Activate(object sender, DirectEventArgs e)
        {
            bllDeviceClassification bll_DeviceClassification = new bllDeviceClassification();
            DataTable dt_DevicePara = bll_DeviceClassification.GetDeviceParaAndValue(this.hdnClassification.Text, this.hdnPID.Text);
            // Clearing first keeps fields from an earlier activation from piling up.
            this.fpnlDevicePara.Items.Clear();
            if (dt_DevicePara!=null)
            {
                foreach (DataRow dr in dt_DevicePara.Rows)
                {
                    // DATA_TYPE "0" becomes a NumberField and "1" a TextField, while rows of any
                    // other type get no field. Each field is named by PARA_ID, shows its stored
                    // value and takes a quarter of the column width.
                    switch (dr["DATA_TYPE"].ToString())
                    {
                        case "0":
                            this.fpnlDevicePara.Items.Add(
                                new NumberField
                                {
                                    FieldLabel = dr["PARA_NAME"].ToString(),
                                    Name = dr["PARA_ID"].ToString(),
                                    Text = dr["PARA_VALUE"].ToString(),
                                    Margin=5,
                                    ColumnWidth=0.25
                                }
                                );
                            break;
                        case "1":
                            this.fpnlDevicePara.Items.Add(
                                new TextField
                                {
                                    FieldLabel = dr["PARA_NAME"].ToString(),
                                    Name = dr["PARA_ID"].ToString(),
                                    Text = dr["PARA_VALUE"].ToString(),
                                    Margin = 5,
                                    ColumnWidth = 0.25
                                }
                                );
                            break;
                    }
                }
            }
            // The items changed during a direct event, so UpdateContent re-renders the panel on
            // the client.
            this.fpnlDevicePara.UpdateContent();
        }
        //保存设备参数信息
        protected void btnSaveParaInfo_Click(object sender, DirectEventArgs e)
        {
            // With no device key there is nothing to attach values to, so the user is told to save
            // the basic information first.
            if (this.hdnPID.Text == "" || this.hdnPID.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存设备的基本信息！</font>");
            }
            else
            {
                string strParaValue = this.hdnParaJson.Text;
                Newtonsoft.Json.Linq.JObject jParaValue = JSON.Deserialize<Newtonsoft.Json.Linq.JObject>(strParaValue);
                bllDeviceClassification bll_DeviceClassification = new bllDeviceClassification();
                // The parameter rows are fetched again and drive the loop; the posted JSON
                // supplies only the values.
                DataTable dt_DevicePara = bll_DeviceClassification.GetDeviceParaAndValue(this.hdnClassification.Text, this.hdnPID.Text);
                List<EAM_DEVICE_PARA_VALUE> li_DevicePara = new List<EAM_DEVICE_PARA_VALUE>();
                //判断是新增操作还是编辑操作
                int intIsNewRcd = 0;
                if (dt_DevicePara!=null)
                {
                    foreach (DataRow dr in dt_DevicePara.Rows)
                    {
                        EAM_DEVICE_PARA_VALUE device_ParaValue = new EAM_DEVICE_PARA_VALUE();
                        string ParaId = dr["PARA_ID"].ToString();
                        string p_Id = dr["P_ID"].ToString();
                        // The flag is reset on every row, so the one passed to SaveDeviceParaValue
                        // comes from the last row. It is 1 when that row already has a stored P_ID
                        // and 0 when its P_ID is empty; for example, rows with P_IDs "a1" then ""
                        // give 0.
                        intIsNewRcd = p_Id.Equals("") ? 0 : 1;
                        string datatype = dr["DATA_TYPE"].ToString();
                        string ParaValue = "";
                        switch (datatype)
                        {
                            case "0":
                            case "1":
                                // The posted JSON needs a key for every type 0 or 1 PARA_ID,
                                // because a missing key yields null and ToString throws. Rows of
                                // other types save an empty string.
                                ParaValue = jParaValue[ParaId].ToString();
                                break;
                        }
                        // An existing value row keeps its key, and a new one gets a fresh GUID.
                        device_ParaValue.P_ID = dr["P_ID"].ToString().Equals("") ? CommonHelper.GetGuid : dr["P_ID"].ToString();
                        device_ParaValue.DEVICE_P_ID = this.hdnPID.Text;
                        device_ParaValue.PARA_P_ID = ParaId;
                        device_ParaValue.PARA_NAME = dr["PARA_NAME"].ToString();
                        device_ParaValue.PARA_VALUE = ParaValue;
                        device_ParaValue.MODIFY_DATE = DateTime.Now;
                        device_ParaValue.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
                        li_DevicePara.Add(device_ParaValue);
                    }
                    bllDevice bll_Device= new bllDevice();
                    if (bll_Device.SaveDeviceParaValue(li_DevicePara,intIsNewRcd))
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
                    // A null table means no parameter rows came back for this classification and
                    // device, so nothing is saved.
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>参数配置与您当前显示的参数不符，请刷新后重试！</font>");
                }
            }
        }
    }
}
