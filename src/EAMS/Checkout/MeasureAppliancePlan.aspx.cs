/*
 * Maintains inspection plans of sort "3" in a master grid, along with their detail rows in a
 * second grid filtered by hdnPlanId. Each save handler inserts when the posted ID is empty,
 * assigning a GUID, creation time, creator and sort. Otherwise it updates the existing row. The
 * two delete direct methods take the selected rows as JSON, collect their IDs, delete them in one
 * call and reload both grids. New detail rows take their parent plan from hdnPlanId, so the client
 * must set it before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Core.Model.EAMS;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureAppliancePlan : System.Web.UI.Page
    {
        #region 初始化
        /// <summary>
        /// 计量器具检定业务操作类
        /// </summary>
        bllInspect _bllInspect = new bllInspect();
        /// <summary>
        /// 检定计划类型
        /// </summary>
        public string type = "3";

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {

        }
        #endregion
        #endregion
        #region 检定计划

        /// <summary>
        /// 行选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        #region 检定计划保存
        /// <summary>
        /// 检定计划保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Save_Click(object sender, DirectEventArgs e)
        {
            // hdnJson holds the plan form's values as JSON. The month is parsed separately from
            // the posted form field.
            EAM_INSPECT_PLAN inspectPlan = JSON.Deserialize<EAM_INSPECT_PLAN>(hdnJson.Text);
            // ASP.NET joins repeated form fields with commas, so only the first MONTH value is
            // kept, and "-1" is appended to make a full date. A yyyy-MM value thus parses to the
            // first day of that month.
            inspectPlan.MONTH = DateTime.Parse(Request.Form["MONTH"].Split(',')[0] + "-1");
            //状态 正常 1；超期未检定 2；待检定 3；检定更新 4
            if (string.IsNullOrEmpty(inspectPlan.PLAN_ID))
            {
                // An empty PLAN_ID marks a new plan. It receives a GUID here, and the detail grid
                // later uses that ID through hdnPlanId.
                inspectPlan.PLAN_ID = CommonHelper.GetGuid;
                inspectPlan.CREATE_DATE = DateTime.Now;
                var loginUserInfo = new PageBase.LoginUserInfo();
                inspectPlan.CREATE_USER = loginUserInfo.UserName;
                inspectPlan.SORT_ID = type;
                int rtn = _bllInspect.AddInspectPlan(inspectPlan);
                // Only -1 counts as failure; any other return, including 0, is reported as
                // success.
                if (rtn != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                    // The grid reloads through its own store, which runs srePlan_ReadData again,
                    // before the window closes.
                    this.gpnlPlan.GetStore().Reload();
                    winPlan.Hide();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
            else
            {
                // On update the creation time and user are overwritten with now and the current
                // user, so they record the last save rather than the first.
                inspectPlan.CREATE_DATE = DateTime.Now;
                var loginUserInfo = new PageBase.LoginUserInfo();
                inspectPlan.CREATE_USER = loginUserInfo.UserName;
                int rtn = _bllInspect.UpdateInspectPlan(inspectPlan);
                if (rtn != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlPlan.GetStore().Reload();
                    winPlan.Hide();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
        }
        #endregion

        #region 检定计划获取
        /// <summary>
        /// 检定计划获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlan_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The same sort type "3" used on insert limits the grid to this page's plans.
            Store store = gpnlPlan.GetStore();
            store.DataSource = _bllInspect.GetInspectPlan(type);
            store.DataBind();
        }
        #endregion
        #region 检定计划详细获取
        /// <summary>
        /// 检定计划详细获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // When no plan is selected the query is skipped and the detail store is not rebound.
            if (!string.IsNullOrEmpty(this.hdnPlanId.Value.ToString()))
            {
                List<EAM_INSPECT_PLAN_DETAIL_CUSTOM> resultList = _bllInspect.GetPlanDetail(this.hdnPlanId.Value.ToString());
                this.srePlanDetail.DataSource = resultList;
                srePlanDetail.DataBind();
            }
        }
        /// <summary>
        /// 检定计划类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanType_ReadData(object sender, StoreReadDataEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 检定计划详细保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {
            EAM_INSPECT_PLAN_DETAIL inspectPlanDetail = JSON.Deserialize<EAM_INSPECT_PLAN_DETAIL>(hdnJsonDetail.Text);
            // The department ID and name come from the select box and replace any values posted in
            // hdnJsonDetail.
            inspectPlanDetail.INSPECT_DEPT_ID = sbxInspectDept.SelectedItem.Value;
            inspectPlanDetail.INSPECT_DEPT_NAME = sbxInspectDept.SelectedItem.Text;
            if (string.IsNullOrEmpty(inspectPlanDetail.P_ID))
            {                
                // A new detail gets its GUID, creator and sort here. Its parent is whatever plan
                // ID is currently held in hdnPlanId.
                inspectPlanDetail.P_ID = CommonHelper.GetGuid;
                inspectPlanDetail.CREATE_DATE = DateTime.Now;
                var loginUserInfo = new PageBase.LoginUserInfo();
                inspectPlanDetail.CREATE_USER = loginUserInfo.UserName;
                inspectPlanDetail.PLAN_ID = this.hdnPlanId.Value.ToString();//PlanID
                inspectPlanDetail.SORT_ID = type;
                int rtn1 = _bllInspect.AddInspectPlanDetail(inspectPlanDetail);
                if (rtn1 != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                    // The plan grid reloads along with the detail grid, so both reflect the added
                    // row.
                    this.gpnlPlan.GetStore().Reload();
                    this.gpnlPlanDetail.GetStore().Reload();
                    winPlanDetail.Hide();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
            else
            {
                // Updates write the posted detail as-is apart from the department. Creator, parent
                // plan and sort must already be in the JSON.
                int rtn = _bllInspect.UpdateInspectPlanDetail(inspectPlanDetail);
                if (rtn != -1)
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                    this.gpnlPlan.GetStore().Reload();
                    this.gpnlPlanDetail.GetStore().Reload();
                    winPlanDetail.Hide();
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
                }
            }
        }

        #region 删除
        #region 删除检定计划

        /// <summary>
        /// 检定计划删除
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlan(string json)
        {
            // The JSON is an array of row dictionaries. An empty array shows an alert and stops
            // before any delete.
            Dictionary<string, string>[] entitys = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (entitys.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            else
            {
                bool rtn = false;
                List<string> list = new List<string>();
                foreach (Dictionary<string, string> entity in entitys)
                {
                    // Each row must carry a PLAN_ID key, because the dictionary indexer throws
                    // KeyNotFoundException when it is missing.
                    string planId = entity["PLAN_ID"];
                    list.Add(planId); 
                }
                // All IDs go in one call, and success means at least one row was affected. This is
                // stricter than the save handlers' != -1 test.
                rtn = _bllInspect.DeletePlan(list) > 0;
                if (rtn)
                {
                    this.gpnlPlan.GetStore().Reload();
                    // The detail grid reloads too, since it may still show rows of a deleted plan.
                    this.gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }
        #endregion

        #region 删除检定计划详细
        /// <summary>
        /// 删除检定计划详细
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlanDetail(string json)
        {
            Dictionary<string, string>[] entitys = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (entitys.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
                return;
            }
            else
            {
                bool rtn = false;
                List<string> list = new List<string>();
                foreach (Dictionary<string, string> entity in entitys)
                {
                    // Detail rows are identified by their P_ID key, and a row without it throws
                    // KeyNotFoundException.
                    string id = entity["P_ID"];
                    list.Add(id);

                }
                // As with plans, a result of 0 affected rows is reported as a failure.
                rtn = _bllInspect.DeletePlanDetail(list) > 0;
                if (rtn)
                {
                    this.gpnlPlan.GetStore().Reload();
                    this.gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }
        #endregion
        #endregion
        #endregion
        #region 检定部门加载
        /// <summary>
        /// 检定部门
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void InitInspectDept(object sender, StoreReadDataEventArgs e)
        {
            // Fills the detail window's department selector from the business layer's department
            // list.
            List<EAM_INSPECT_DEPT> deptList = _bllInspect.GetInspectDept();
            Ext.Net.Store store = sbxInspectDept.GetStore();
            store.DataSource = deptList;
            store.DataBind();
        }

        protected void sreInspectType_ReadData(object sender, StoreReadDataEventArgs e)
        {
            bllDictionary dict = new bllDictionary();
            // Type options come from the INSPECT_TYPE entries of the EAM_INSPECT dictionary.
            sreInspectType.DataSource = dict.GetDictionary("EAM_INSPECT", "INSPECT_TYPE");
            this.sreInspectType.DataBind();
        }
        #endregion
    }
}
