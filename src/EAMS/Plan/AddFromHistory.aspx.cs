/*
 * Lets the user pick an earlier plan of the same type and copy its detail lines into the current
 * plan, moving their dates toward the current plan's date. BindComboBox fills the plan combo on
 * full load and on store reads, leaving out the current plan. srePlanDetail_ReadData loads the
 * lines of the plan selected in cbxPlan and rewrites their PLAN_DATE from the PLANDATE query
 * string. SavePlan then turns the rows the client sends back into new EAM_PLAN_DETAIL records with
 * resource code 1, under the plan given by PLANID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Plan
{
    public partial class AddFromHistory : Page
    {

        /// <summary>
        /// 设备计划处理业务层
        /// </summary>
        bllPlan _bllPlan = new bllPlan();

        #region 页面事件
        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                //绑定设备计划
                BindComboBox();
            }
        }

        /// <summary>
        /// 获取历史计划
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlan_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            //绑定设备计划
            BindComboBox();
        }

        /// <summary>
        /// 绑定计划详情
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // Nothing is bound until a plan is selected in the combo.
            string planId = cbxPlan.SelectedItem.Value;
            if (!string.IsNullOrEmpty(planId))
            {
                //设备计划类型 1-月度  2-季度   3-年度
                string planType = Request.QueryString["PLANTYPE"];

                //带出时间 只带日
                DateTime planDate = DateTime.Parse(Request.QueryString["PLANDATE"].Split('T')[0]);
                //设备计划详情列表数据
                List<EAM_PLAN_DETAIL_CUSTOM> plans = _bllPlan.GetPlanDetail(planId);

                //改变计划时间
                if (planType == "1")
                {
                    //带出月份的日
                    foreach (EAM_PLAN_DETAIL_CUSTOM item in plans)
                    {
                        // For plan type 1, the copied line keeps its month and day but takes its
                        // year from PLANDATE. PLANDATE 2024-05-10T00:00:00 is cut at T to
                        // 2024-05-10, so a line dated 2023-03-15 becomes 2024-03-15.
                        DateTime date = item.PLAN_DATE.Value;
                        item.PLAN_DATE = DateTime.Parse(planDate.Year.ToString() + "-" + date.Month.ToString() + "-" + date.Day.ToString());
                    }
                }

                //改变计划时间
                if (planType == "3")
                {
                    //带出年份的月
                    foreach (EAM_PLAN_DETAIL_CUSTOM item in plans)
                    {
                        // For type 3, both year and month come from PLANDATE and only the day is
                        // kept, so the same 2023-03-15 line becomes 2024-05-15. Any other type,
                        // such as 2, keeps the stored dates.
                        DateTime date = item.PLAN_DATE.Value;
                        item.PLAN_DATE = DateTime.Parse(planDate.Year.ToString() + "-" + planDate.Month.ToString() + "-" + date.Day.ToString());
                    }
                }

                // The adjusted dates exist only in the bound rows. SavePlan reads PLAN_DATE back
                // from what the client posts, not from the database.
                srePlanDetail.DataSource = plans;
                srePlanDetail.DataBind();
            }
        }
        #endregion

        #region 页面方法

        /// <summary>
        /// 绑定所有设备计划
        /// </summary>
        public void BindComboBox()
        {
            // The target plan's own id is filtered out so it cannot be offered as its own source.
            // GetPlan is called with no year or organization filter, so every plan of the type is
            // listed.
            string planId = Request.QueryString["PLANID"];
            //设备计划类型 1-月度  2-季度   3-年度
            string planType = Request.QueryString["PLANTYPE"];
            //历史计划列表数据
            List<EAM_PLAN_CUSTOM> plans = _bllPlan.GetPlan(planType, null, null);
            //禁止查到当前计划
            plans = plans.Where(x => x.PLAN_ID != planId).ToList();
            srePlan.DataSource = plans;
            srePlan.DataBind();
        }

        /// <summary>
        /// 保存计划信息
        /// </summary>
        /// <param name="json">需要保存的数据</param>
        /// <returns></returns>
        [Ext.Net.DirectMethod()]
        public int SavePlan(string json)
        {
            // Every row must carry all the keys read below; a missing key throws
            // KeyNotFoundException. COST or REQUIRED_TIME text that is not a number makes
            // Decimal.Parse throw, and in either case nothing is saved.
            var datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(json);
            //判断是否选中行,如果没有则弹出提示
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return -1;
            }

            List<EAM_PLAN_DETAIL> plans = new List<EAM_PLAN_DETAIL>();
            int count = 0;
            // Rows are processed from last to first, and row i is stamped Now plus i seconds, so
            // each new line gets a distinct creation time.
            for (int i = datas.Length - 1; i >= 0; i--)
            {
                //获取所选行数据
                Dictionary<string, string> modelGridDevice = datas[i];
                EAM_PLAN_DETAIL modelPlan = new EAM_PLAN_DETAIL();
                
                //赋值
                modelPlan.P_ID = CommonHelper.GetGuid;
                modelPlan.PLAN_DATE = DateTime.Parse(modelGridDevice["PLAN_DATE"]);
                modelPlan.DEVICE_ID = modelGridDevice["DEVICE_ID"];
                modelPlan.DEVICE_NAME = modelGridDevice["DEVICE_NAME"];
                modelPlan.DEPT_ID = modelGridDevice["DEPT_ID"];
                modelPlan.COST = Decimal.Parse(modelGridDevice["COST"]);
                modelPlan.CHECK_PERSON = modelGridDevice["CHECK_PERSON"];
                modelPlan.INSPECT_PERSON = modelGridDevice["INSPECT_PERSON"];
                modelPlan.PLAN_CONTENT = modelGridDevice["PLAN_CONTENT"];
                // Resource code 1 marks a line copied from history, as opposed to 3 for
                // fault-sourced lines and 0 for lines entered by hand in PlanMonth.
                modelPlan.PLAN_RESOURCE = "1";
                modelPlan.REQUIRED_TIME = Decimal.Parse(modelGridDevice["REQUIRED_TIME"]);
                modelPlan.SORT_ID = modelGridDevice["SORT_ID"];
                //防止时间相同
                modelPlan.CREATE_DATE = System.DateTime.Now.AddSeconds(i);
                modelPlan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                //添加
                plans.Add(modelPlan);

                count++;
            }
            // All new lines go to the PLANID plan in one call. Unlike the fault page, no follow-up
            // flag update is made, and the result is returned as is.
            int result = _bllPlan.AddPlanDetail(plans, Request.QueryString["PLANID"]);

            return result;
        }
        #endregion
    }
}
