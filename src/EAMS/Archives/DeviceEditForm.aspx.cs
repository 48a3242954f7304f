/*
 * Edits one device record, identified by the PID query-string value. On a full page load it fills
 * the department and classification trees and loads the device's fields into the basic-info form.
 * Saving basic info reads the form as JSON from a hidden field and refuses to save when
 * GetDeviceByNo_1 returns any row for the PID and device number. Otherwise it stamps status, user
 * and time and calls UpdateDeviceInfo. Saving parameters needs hdnPID to be filled, builds one
 * parameter-value object per row returned for the classification and device, and hands the list to
 * SaveDeviceParaValue.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using Ext.Net;
using Newtonsoft.Json.Linq;
using ALSAREL.Core.Model;
using System.Data;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceEditForm : PageBase
    {
        /// <summary>
        /// Set from the query string on every request, direct events included, so btnSave_Click can
        /// use it for the duplicate-number check.
        /// </summary>
        private string strPID;
        protected void Page_Load(object sender, EventArgs e)
        {
            strPID = Request.QueryString["PID"];
            // Direct events skip this block, so a save does not reload the trees or overwrite the
            // form with database values.
            if (!X.IsAjaxRequest)
            {               
                LoadOrganizaTree(this.tpnlDepartment.Root);
                LoadSortTree(this.tpnlSort.Root);
                InitDeviceInfo(strPID);
            }
        }

        private void InitDeviceInfo(string strPID)
        {
            ALSAREL.Core.Bussiness.EAMS.bllDevice dllDevice = new Core.Bussiness.EAMS.bllDevice();
            EAM_DEVICE_INFO model = new EAM_DEVICE_INFO() ;
            model = dllDevice.GetDeviceInfoByPID(strPID);
            // The form fields are filled from the model's properties before the status default
            // below is applied.
            this.fpnlBasicInfo.SetValues(model);
            //如果使用状态为空时，默认为在役
            if (string.IsNullOrEmpty(model.STATUS_NAME))
                model.STATUS_NAME = "0";
            // The "0" default is set after SetValues has run, so it reaches the combo box only
            // through this explicit assignment.
            this.cbxStatusName.SelectedItem.Value = model.STATUS_NAME;
            

        }

        #region  加载信息

        /// <summary>
        /// 加载设备分类树
        /// </summary>
        /// <returns></returns>
        private void LoadSortTree(NodeCollection nodeCollection)
        {
             // The classification tree is built into the node collection it is given, here the
             // root of tpnlSort.
             ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification dllTemp = new Core.Bussiness.EAMS.bllDeviceClassification();
             dllTemp.InitDeviceClassificationTree(nodeCollection);
        }
        /// <summary>
        /// 加载设备所属组织机构树
        /// </summary>
        /// <returns></returns>
        private void LoadOrganizaTree(NodeCollection nodeCollection)
        {
            // The organization tree also comes from bllDeviceClassification and goes into the root
            // of tpnlDepartment.
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification dllTemp = new Core.Bussiness.EAMS.bllDeviceClassification();
            dllTemp.LoadOrganizaTree(nodeCollection);
        }
        #endregion
        #region 操作方法

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            #region 保存设备信息
            EAM_DEVICE_INFO model = new EAM_DEVICE_INFO();
            //获取表单值
            string strFormJson = hdnJson.Text;
            //对基本信息操作
            model = JSON.Deserialize<EAM_DEVICE_INFO>(strFormJson);
            ALSAREL.Core.Bussiness.EAMS.bllDevice dllTemp = new Core.Bussiness.EAMS.bllDevice();
            // Any returned row counts as a clash, and the update is not attempted.
            DataTable dt = dllTemp.GetDeviceByNo_1(strPID, model.DEVICE_NO);
            if (dt.Rows.Count > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>设备编号不能重复！</font>");
            }
            else
            {
                // The status comes from the combo box, replacing whatever value the deserialized
                // JSON carried.
                model.STATUS_NAME = this.cbxStatusName.SelectedItem.Value;                
                model.MODIFY_USER = (new LoginUserInfo()).UserID;
                model.MODIFY_DATE = System.DateTime.Now;
                // Only a return of -1 counts as failure; any other value, 0 included, shows the
                // success message.
                if (dllTemp.UpdateDeviceInfo(model) != -1)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
                }
            }
            #endregion

        }        

        protected void btnSaveParaInfo_Click(object sender, DirectEventArgs e)
        {
            #region 保存设备参数
            // An empty or null hdnPID means the basic info has not been saved yet, so no parameter
            // is written.
            if (this.hdnPID.Text == "" || this.hdnPID.Text == null)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>请先保存设备的基本信息！</font>");
                return;
            }

            String strJsonTemp = this.hdnParaJson.Text;
            List<EAM_DEVICE_PARA_VALUE> listParameter = new List<EAM_DEVICE_PARA_VALUE>();
            // Parameter values arrive as one JSON object keyed by parameter ID.
            JObject jsonParaValue = JSON.Deserialize<JObject>(strJsonTemp);
            ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification dllTemp = new Core.Bussiness.EAMS.bllDeviceClassification();
            // Rows are fetched for the classification in hdnClassification and the device in
            // hdnPID; a null table leads to the "refresh and retry" message.
            DataTable dt = dllTemp.GetDeviceParaAndValue(this.hdnClassification.Text, this.hdnPID.Text);
            int iPDNum = 0;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    EAM_DEVICE_PARA_VALUE model = new EAM_DEVICE_PARA_VALUE();
                    // This local shadows the page field strPID and holds the parameter ID, which
                    // is also the key into jsonParaValue.
                    string strPID = dr["PARA_ID"].ToString();
                    // Overwritten on every row, so the flag passed to SaveDeviceParaValue reflects
                    // only the last row: 1 if it already had a P_ID, else 0. It stays 0 for an
                    // empty table.
                    iPDNum = dr["P_ID"].ToString().Equals("") ? 0 : 1;
                    
                    string dataType = dr["DATA_TYPE"].ToString();
                    string tempValue = "";
                    // Only data types "0" and "1" read a value from the JSON; any other type is
                    // saved with an empty string.
                    switch (dataType)
                    {
                        case "0":
                            tempValue = jsonParaValue[strPID].ToString();
                            break;
                        case "1":
                            tempValue = jsonParaValue[strPID].ToString();
                            break;
                        default:
                            break;
                    }

                    // An existing P_ID is reused; a row without one gets a new GUID, so every
                    // object carries a key.
                    model.P_ID = dr["P_ID"].ToString().Equals("") ? CommonHelper.GetGuid : dr["P_ID"].ToString();
                    model.DEVICE_P_ID = this.hdnPID.Text;
                    model.PARA_P_ID = strPID;
                    model.PARA_NAME = dr["PARA_NAME"].ToString();
                    model.PARA_VALUE = tempValue;
                    model.MODIFY_DATE = DateTime.Now;
                    model.MODIFY_USER = (new LoginUserInfo()).UserID;
                    listParameter.Add(model);
                }

                //保存操作
                ALSAREL.Core.Bussiness.EAMS.bllDevice dll = new Core.Bussiness.EAMS.bllDevice();
                // The whole list is saved in a single call along with the iPDNum flag.
                if (dll.SaveDeviceParaValue(listParameter, iPDNum))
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
            #endregion
        }


        #endregion

       
    }
}
