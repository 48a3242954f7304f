/*
 * Maintains the list of plan sorts, meaning the detail types that other plan pages offer in their
 * combos. The grid reads all sorts through srePlanDetail_ReadData. SaveDetail_Click adds or
 * updates one sort from the JSON in hdnJson, and DeletePlanDetail removes the selected ones. After
 * each change, the grid reloads from the store.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.EAMS.Plan
{
    /// <summary>
    /// 设备检修计划-类型管理
    /// </summary>
    public class PlanType : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Hidden hdnJson;
        protected ALSAREL.Site.UserControls.wucButtonTools buttonTools;
        protected GridPanel gpnlPlanDetail;
        protected Store srePlanDetail;
        protected Window winPlanDetail;
        protected FormPanel fplPlanDetail;
        protected Hidden hdnId;
        protected Button Button1;
        protected Button Button2;

        private bllPlan _bllPlan = new bllPlan();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The grid always shows the full list from GetPlanType, with no filter and no paging.
            this.srePlanDetail.DataSource = _bllPlan.GetPlanType();
            this.srePlanDetail.DataBind();
        }

        /// <summary>
        /// 保存计划类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveDetail_Click(object sender, DirectEventArgs e)
        {
            EAM_PLAN_SORT model = JSON.Deserialize<EAM_PLAN_SORT>(hdnJson.Text);

            int retVal;
            // An empty SORT_ID marks a new sort, which gets a fresh GUID; otherwise the sort with
            // that id is updated.
            if (string.IsNullOrEmpty(model.SORT_ID))//新建
            {
                model.SORT_ID = CommonHelper.GetGuid;
                retVal = _bllPlan.AddPlanType(model);
            }
            else
            {
                retVal = _bllPlan.UpdatePlanType(model);
            }
            // Only a return value of -1 counts as failure; any other value closes the window and
            // reloads the grid.
            if (retVal != -1)
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>保存成功！</font>");
                this.gpnlPlanDetail.GetStore().Reload();
                this.winPlanDetail.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>保存失败！</font>");
            }
        }

        /// <summary>
        /// 删除类型
        /// </summary>
        /// <param name="json"></param>
        [DirectMethod]
        public void DeletePlanDetail(string json)
        {
            Dictionary<string, string>[] data = JSON.Deserialize<Dictionary<string, string>[]>(json);
            // An empty selection only shows an alert and calls no business method.
            if (data.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条数据");
            }
            else
            {
                bool flag = false;
                List<string> delLables = new List<string>();

                foreach (Dictionary<string, string> deviceFault in data)
                {
                    // Each selected row must carry a SORT_ID key, or the dictionary indexer throws
                    // before anything is deleted.
                    string faultSN = deviceFault["SORT_ID"];
                    delLables.Add(faultSN);
                }
                // Success means the business call reported more than zero deleted sorts.
                flag = _bllPlan.DeletePlanType(delLables) > 0;
                if (flag)
                {
                    this.gpnlPlanDetail.GetStore().Reload();
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='green'>删除成功！</font>");
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", "<font color='red'>删除失败！</font>");
                }
            }
        }
    }
}
