/*
 * Lists fault records in a grid and copies the rows the user selects into detail lines of the plan
 * named by the PLANID query string. Page_Load binds the store on the first full request, and later
 * grid reads come through sreFault_ReadData; both call BindFault. SavePlan builds one
 * EAM_PLAN_DETAIL per selected row and saves them in one call. On success it sets each source
 * fault's overhaul flag to 1, and PlanMonth.DeletePlanDetail sets it back to 0.
 */
using System;
using System.Collections.Generic;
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
    public partial class AddFromFault : Page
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
            // Ext.NET AJAX calls such as the store read and SavePlan skip this, so the grid is
            // bound here only on the initial full page request.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                BindFault();
            }
        }
        #endregion

        #region 页面方法
        /// <summary>
        /// 保存计划信息
        /// </summary>
        /// <param name="json">需要保存的数据</param>
        /// <returns></returns>
        [Ext.Net.DirectMethod()]
        public int SavePlan(string json)
        {
           
            // Each selected grid row arrives as a string map keyed by column name. PLAN_DATE,
            // DEVICE_ID, DEVICE_NAME, FAULTY_DSCR and P_ID must all be present, or the dictionary
            // indexer throws before anything is saved.
            var datas = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(json);
            //判断是否选中行,如果没有则弹出提示
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return -1;
            }

            List<EAM_PLAN_DETAIL> plans = new List<EAM_PLAN_DETAIL>();
            int count = 0;
            // Rows are walked from last to first, and row i is stamped Now plus i seconds. With
            // three rows the offsets are 2, 1 and 0, so no two new lines share a creation time.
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
                // The fault description becomes the plan content. Resource code 3 marks the line
                // as fault-sourced, and FAULT_ID keeps the fault's id so the link can be reversed
                // when the line is deleted.
                modelPlan.PLAN_CONTENT = modelGridDevice["FAULTY_DSCR"];
                modelPlan.PLAN_RESOURCE = "3";
                modelPlan.FAULT_ID = modelGridDevice["P_ID"];
                //防止时间相同
                modelPlan.CREATE_DATE = System.DateTime.Now.AddSeconds(i);
                modelPlan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                //添加
                plans.Add(modelPlan);
                count++;
            }
            int result = _bllPlan.AddPlanDetail(plans, Request.QueryString["PLANID"]);
            #region  更新主计划大修标记的状态

            // Flags change only when AddPlanDetail did not report -1. Each row's P_ID is the fault
            // id, and flag 1 marks that fault as taken into a plan.
            if (result > -1)
            {
                for (int i = datas.Length - 1; i >= 0; i--)
                {
                    //获取所选行数据
                    Dictionary<string, string> modelGridDevice = datas[i];
                    string pid = modelGridDevice["P_ID"];
                    //更新主计划大修标记的状态
                    _bllPlan.UpdatOverhaulFlag(pid, 1);
                } 
            }
            #endregion
            return result;

        }

        /// <summary>
        /// 刷新Grid数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void sreFault_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            //绑定设备计划
            BindFault();
        }

        /// <summary>
        /// 绑定设备计划
        /// </summary>
        public void BindFault()
        {
            //列表数据
            List<EAM_FAULT_RECORD_CUSTOM> faults = _bllPlan.GetAllFault();

            sreFault.DataSource = faults;
            sreFault.DataBind();
        }

        #endregion
    }
}
