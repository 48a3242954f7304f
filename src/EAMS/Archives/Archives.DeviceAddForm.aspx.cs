/*
 * Backs a two-step device entry form. The first step saves a device's basic record from the JSON
 * in hdnJson. The second step saves that device's parameter values for the chosen classification
 * from the JSON in hdnParaJson. The department and classification trees are filled only on the
 * first non-Ajax load. A successful first save writes the new device key into hdnPID, and the
 * parameter save refuses to run while that field is empty, so the two steps must run in that
 * order.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceAddForm : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnParaJson;
        protected Ext.Net.FormPanel fpnlBasicInfo;
        protected Ext.Net.Hidden hdnPID;
        protected Ext.Net.Hidden hdnDepartment;
        protected Ext.Net.Hidden hdnClassification;
        protected Ext.Net.DropDownField ddfDepartment;
        protected Ext.Net.TreePanel tpnlDepartment;
        protected Ext.Net.DropDownField ddlClassification;
        protected Ext.Net.TreePanel tpnlSort;
        protected Ext.Net.ComboBox cbxStatusName;
        protected Ext.Net.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The trees are built only on the initial, non-Ajax request; later direct events leave
            // the trees as the client already holds them.
            if (!X.IsAjaxRequest)
            {
                //初始化设备分类树
                LoadOrganizaTree(tpnlDepartment.Root);
                LoadSortTree(tpnlSort.Root);
            }
        }

        private void LoadSortTree(NodeCollection nodeCollection)
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            bll.InitDeviceClassificationTree(nodeCollection);
        }

        /// <summary>
        /// 初始化组织结构树
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void LoadOrganizaTree(NodeCollection nodeCollection)
        {
            bllDeviceClassification bll = new bllDeviceClassification();
            //初始化组织结构树
            bll.LoadOrganizaTree(nodeCollection);
        }

        /// <summary>
        /// 保存设备基本信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            // The device number is checked against stored devices before anything is written. A
            // second click after a successful save therefore hits the duplicate check and is
            // rejected.
            EAM_DEVICE_INFO _model = Ext.Net.JSON.Deserialize<EAM_DEVICE_INFO>(hdnJson.Text);
            bllDevice _bll = new bllDevice();
            DataTable dt = _bll.GetDeviceByNo(_model.DEVICE_NO);
            if (dt.Rows.Count > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>设备编号不能重复！</font>");
                return;
            }
            // Values set on the server overwrite whatever the JSON carried: a fresh GUID key, the
            // status from the combo box's selected value, the current time for both dates, and the
            // logged-in user for both user fields.
            _model.P_ID = CommonHelper.GetGuid;
            _model.STATUS_NAME = cbxStatusName.SelectedItem.Value;
            _model.CREATE_DATE = DateTime.Now;
            _model.MODIFY_DATE = DateTime.Now;
            _model.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            _model.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
            // Only a return of -1 counts as failure. Any other value is success, and the new key
            // is then written to hdnPID for the parameter step.
            if (_bll.AddDeviceInfo(_model) != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='green'>保存成功！</font>");
                hdnPID.Text = _model.P_ID;
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        protected void btnSaveParaInfo_Click(object sender, DirectEventArgs e)
        {
            if (hdnPID.Text == "" || hdnPID.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存设备的基本信息！</font>");
                return;
            }
            string json = hdnParaJson.Text;
            // The JSON is one object whose property names are parameter ids, read below as
            // jo[PARA_ID].
            Newtonsoft.Json.Linq.JObject jo = Ext.Net.JSON.Deserialize<Newtonsoft.Json.Linq.JObject>(json);

            bllDeviceClassification bllClassification = new bllDeviceClassification();
            DataTable dtpara = bllClassification.GetDevicePara(hdnClassification.Text);
            DataView dv = dtpara.DefaultView;
            // The distinct copy over PARA_ID, PARA_NAME and DATA_TYPE collapses repeated rows for
            // one parameter. For example, two identical rows for a parameter produce a single
            // entry in listValue.
            DataTable getParaTable = dv.ToTable(true, new string[] { "PARA_ID", "PARA_NAME", "DATA_TYPE" });
            List<EAM_DEVICE_PARA_VALUE> listValue = new List<EAM_DEVICE_PARA_VALUE>();
            if (dtpara != null)
            {
                foreach (DataRow dr in getParaTable.Rows)
                {
                    EAM_DEVICE_PARA_VALUE modelValue = new EAM_DEVICE_PARA_VALUE();
                    string PARA_ID = dr["PARA_ID"].ToString();
                    string PARA_TYPE = dr["DATA_TYPE"].ToString();
                    string _value = "";
                    // Only DATA_TYPE "0" or "1" takes a value from the JSON; every other type is
                    // saved as an empty string. For those two types the JSON must hold the PARA_ID
                    // property, because a missing one leaves jo[PARA_ID] null and the ToString
                    // call throws.
                    switch (PARA_TYPE)
                    {
                        case "0":
                        case "1":
                            _value = jo[PARA_ID].ToString();
                            break;
                    }
                    // Each value row gets its own GUID and is tied to the device from the first
                    // step through hdnPID.
                    modelValue.P_ID = CommonHelper.GetGuid;
                    modelValue.DEVICE_P_ID = hdnPID.Text;
                    modelValue.PARA_P_ID = PARA_ID;
                    modelValue.PARA_NAME = dr["PARA_NAME"].ToString();
                    modelValue.PARA_VALUE = _value;
                    modelValue.MODIFY_DATE = DateTime.Now;
                    modelValue.MODIFY_USER = new PageBase.LoginUserInfo().UserID;
                    listValue.Add(modelValue);
                }
                bllDevice bllSaveValue = new bllDevice();
                if (bllSaveValue.SaveDeviceParaValue(listValue, 0))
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
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>参数配置与您当前显示的参数不符，请刷新后重试！</font>");
            }
        }
    }
}
