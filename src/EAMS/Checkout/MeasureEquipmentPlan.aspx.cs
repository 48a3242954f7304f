/*
 * Backs a two-level page of inspection plans and their detail rows. Plan edits arrive as JSON in
 * hdnJson and are saved by Save_Click. Detail edits arrive in hdnJsonDetail and are saved by
 * SaveDetail_Click under the plan whose id sits in hdnPlanId. The plan store is read through
 * srePlan_ReadData, and the detail store through srePlanDetail_ReadData, which binds nothing until
 * a plan id is set. Each save and delete reloads the grids so the client sees the result.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipmentPlan : System.Web.UI.Page
    {
        /// <summary>
        /// Business object for every read, save and delete on this page, created anew with each
        /// page instance.
        /// </summary>
        bllInspect _bllInspect = new bllInspect();

        /// <summary>
        /// Sort key passed to GetInspectPlan and written into SORT_ID of new plans and new detail
        /// rows.
        /// </summary>
        public string type = "2";

        protected void Page_Load(object sender, EventArgs e)
        {
         
        }

        protected void RowSelect(object sender, DirectEventArgs e)
        {

        }

        protected void Save_Click(object sender, DirectEventArgs e)
        {
            #region 保存基本信息
            // The client puts the plan form into hdnJson before this event; an empty PLAN_ID in
            // that JSON marks a new plan.
            EAM_INSPECT_PLAN plan = Ext.Net.JSON.Deserialize<EAM_INSPECT_PLAN>(this.hdnJson.Text);
            // Only the text before the first comma of the posted MONTH is kept, and "-1" is
            // appended to make a first-of-month date, so year Y and month M become "Y-M-1". A
            // missing MONTH field throws before anything is saved.
            plan.MONTH = DateTime.Parse(Request.Form["MONTH"].Split(',')[0] + "-1");
            int flag;
            if (string.IsNullOrEmpty(plan.PLAN_ID))
            {
                plan.PLAN_ID = CommonHelper.GetGuid;
                plan.CREATE_DATE = DateTime.Now;
                plan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                plan.SORT_ID = type;
                flag = _bllInspect.AddInspectPlan(plan);
            }
            else
            {

                // The edit path also overwrites CREATE_DATE and CREATE_USER with the current time
                // and user, so after an edit they hold the latest save.
                plan.CREATE_DATE = DateTime.Now;
                plan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                flag = _bllInspect.UpdateInspectPlan(plan);

            }
            #endregion
            #region 返回信息
            // Only -1 from the business layer counts as failure; any other return, zero included,
            // reloads the grid and closes the window.
            if (flag != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                gpnlPlan.GetStore().Reload();
                winPlan.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
            #endregion
        }

        protected void srePlan_ReadData(object sender, StoreReadDataEventArgs e)
        {
            #region 校准计划
            Ext.Net.Store eStore = this.gpnlPlan.GetStore();
            // Each read request fetches the plans for this page's sort key and binds them to the
            // plan grid's store.
            eStore.DataSource = _bllInspect.GetInspectPlan(type);
            eStore.DataBind();
            #endregion
        }

        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // hdnPlanId holds the plan selected on the client; when it is empty, no data is bound
            // on this read.
            if (!string.IsNullOrEmpty(hdnPlanId.Value.ToString()))
            {
                List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> plans= _bllInspect.GetPlanDetail(hdnPlanId.Value.ToString());
                srePlanDetail.DataSource = plans;
                srePlanDetail.DataBind();
            }
        }

        protected void srePlanType_ReadData(object sender, StoreReadDataEventArgs e)
        {

        }

        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {
            int flag;
            // Department and device are not taken from this JSON but from the select box and the
            // device chooser below.
            EAM_INSPECT_PLAN_DETAIL plan = Ext.Net.JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL>(this.hdnJsonDetail.Text);
            plan.INSPECT_DEPT_ID = sbxInspectDept.SelectedItem.Value;
            plan.INSPECT_DEPT_NAME = sbxInspectDept.SelectedItem.Text;
            if (wucChooseDevice.Value == null)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>请选择设备！</font>");
                return;
            }
            plan.DEVICE_ID = wucChooseDevice.Value;
            plan.DEVICE_NAME = wucChooseDevice.Text;
            // An empty P_ID marks a new detail row, which is tied to the plan in hdnPlanId and
            // typed "0". An edit keeps the PLAN_ID, SORT_ID and INSPECT_TYPE carried in the JSON.
            if (string.IsNullOrEmpty(plan.P_ID))
            {
                plan.P_ID = CommonHelper.GetGuid;
                plan.CREATE_DATE = DateTime.Now;
                plan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                plan.PLAN_ID = hdnPlanId.Value.ToString();
                plan.SORT_ID = type;
                plan.INSPECT_TYPE = "0";//计量器具
                flag = _bllInspect.AddInspectPlanDetail(plan);
            }
            else
            {
                flag = _bllInspect.UpdateInspectPlanDetail(plan);
            }
            #region 返回信息
            if (flag != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                gpnlPlan.GetStore().Reload();
                // The detail store re-reads the rows of whatever plan hdnPlanId still holds.
                gpnlPlanDetail.GetStore().Reload();
                winPlanDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
            #endregion
        }

        /// <summary>
        /// 删除所选计划
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod()]
        public void DeletePlan(string json)
        {
            // The selected rows arrive as an array of field-name-to-value maps. A map without
            // PLAN_ID throws before anything is deleted.
            Dictionary<string, string>[] datas = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            else
            {
                bool flag = false;
                List<string> lstId = new List<string>();
                foreach (Dictionary<string, string> key in datas)
                {
                    string id = key["PLAN_ID"];
                    lstId.Add(id);
                }
                // All ids go to one DeletePlan call; a positive return counts as success, and zero
                // or a negative value shows the failure notice.
                flag = _bllInspect.DeletePlan(lstId) > 0 ? true : false;

                if (flag)
                {
                    gpnlPlan.GetStore().Reload();
                    gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }

        /// <summary>
        /// 删除所选计量器具
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod()]
        public void DeletePlanDetail(string json)
        {
            Dictionary<string, string>[] datas = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            else
            {
                bool flag = false;
                List<string> lstId = new List<string>();
                foreach (Dictionary<string, string> key in datas)
                {
                    // Same flow as DeletePlan, but each row is keyed by P_ID.
                    string id = key["P_ID"];
                    lstId.Add(id);
                }
                flag = _bllInspect.DeletePlanDetail(lstId) > 0 ? true : false;

                if (flag)
                {
                    gpnlPlan.GetStore().Reload();
                    gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }

        /// <summary>
        /// Called from the client to load a device into the chooser, whose Value and Text
        /// SaveDetail_Click later copies.
        /// </summary>
        [DirectMethod]
        public void SetDevice(string deviceId)
        {
            wucChooseDevice.SetDeviceById(deviceId);
        }

        /// <summary>
        /// 初始化检定发放单位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the department select box whose selected item SaveDetail_Click stores as
            // INSPECT_DEPT_ID and INSPECT_DEPT_NAME.
            List<EAM_INSPECT_DEPT> depts = _bllInspect.GetInspectDept();
            Ext.Net.Store moduleStore = sbxInspectDept.GetStore();
            moduleStore.DataSource = depts;
            moduleStore.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The inspection types come from the dictionary entries under EAM_INSPECT /
            // INSPECT_TYPE.
            ALSAREL.Core.Bussiness.WELVALIA.bllDictionary bllDictionary= new ALSAREL.Core.Bussiness.WELVALIA.bllDictionary();
            sreInspectType.DataSource = bllDictionary.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            sreInspectType.DataBind();
        }

    }
}
