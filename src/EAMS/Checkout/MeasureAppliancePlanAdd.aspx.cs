/*
 * Lets the user pick measuring appliances under an instrument-classification tree and add them as
 * details of the plan named by the PLANID query string. The tree is built once on the first full
 * load. The grid lists appliances for the selected node's SORT_ID, that plan and sort type "3".
 * SavePlan turns the selected rows into new details with fresh GUIDs and status 0, inserts them in
 * one batch and returns the result to the client.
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
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureAppliancePlanAdd : System.Web.UI.Page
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
        /// <summary>
        /// 检定计划检定类型
        /// </summary>
        public string inspectType = "1";
        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Ajax store reads reuse the tree already on the client, so it is built only on the
            // first full request.
            if (!X.IsAjaxRequest)
            {
                this.InitInstrumentClassification();
            }
        }
        #endregion
        #endregion
        #region 检定计划计量器具

        #region 检定计划计量器具获取
        /// <summary>
        /// 检定计划计量器具获取
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // With no selected node, classId stays empty and is passed to the query as "".
            string classId = "";
            if (tpnlInstrumentClassification.SelectedNodes != null)
            {
                if (tpnlInstrumentClassification.SelectedNodes.Count > 0)
                {
                    // Only the first selected node counts, through its SORT_ID attribute.
                    classId = tpnlInstrumentClassification.SelectedNodes[0].Attributes["SORT_ID"].ToString();
                }
            }

            // PLANID comes from the query string and is null when absent; SavePlan reads the same
            // value.
            string planId = Request.QueryString["PLANID"];
            var resultList = _bllInspect.GetMeasureAppliance(classId, planId, type);
            this.srePlanDetail.DataSource = resultList;
            srePlanDetail.DataBind();
        }
        #endregion

        #region 保存检定计划

        /// <summary>
        /// Returns -1 when nothing is selected, otherwise the batch insert's result.
        /// </summary>
        [DirectMethod]
        public int SavePlan(string json)
        {
            Dictionary<string, string>[] entitys = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (entitys.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return -1;
            }
            else
            {
                List<EAM_INSPECT_PLAN_DETAIL> list = new List<EAM_INSPECT_PLAN_DETAIL>();
                int i = 0;
                // Rows are walked from last to first, and each gets its index in seconds added to
                // CREATE_DATE. With three rows, row 2 gets now+2s and row 0 gets now, so sorting
                // by creation time keeps the selection order.
                for (int j = entitys.Length - 1; j >= 0; j--)
                {
                    var entity = entitys[j];
                    EAM_INSPECT_PLAN_DETAIL inspectPlanDetail = new EAM_INSPECT_PLAN_DETAIL();
                    inspectPlanDetail.P_ID = CommonHelper.GetGuid;
                    // LAST_DATE is optional, and NEXT_DATE falls back to now. DateTime.Parse
                    // follows the server culture and throws FormatException on text it cannot
                    // read.
                    if (entity.Keys.Contains("LAST_DATE"))
                    {
                        inspectPlanDetail.LAST_DATE = DateTime.Parse(entity["LAST_DATE"]);
                    }
                    if (entity.Keys.Contains("NEXT_DATE"))
                    {
                        inspectPlanDetail.NEXT_DATE = DateTime.Parse(entity["NEXT_DATE"]);
                    }
                    else
                    {
                        inspectPlanDetail.NEXT_DATE = DateTime.Now;
                    }
                    inspectPlanDetail.PLAN_ID = Request.QueryString["PLANID"];
                    // These keys are required, and a missing one throws KeyNotFoundException
                    // before anything is saved.
                    inspectPlanDetail.DEVICE_ID = entity["MEASURE_ID"];
                    inspectPlanDetail.DEVICE_NAME = entity["MEASURE_NAME"];
                    inspectPlanDetail.INSPECT_DEPT_ID = entity["INSPECT_DEPT_ID"];
                    inspectPlanDetail.INSPECT_DEPT_NAME = entity["INSPECT_DEPT_NAME"];
                    inspectPlanDetail.INSPECT_DETAILS = entity["INSPECT_CONTENT"];
                    inspectPlanDetail.INSPECT_TYPE = entity["INSPECT_TYPE"];
                    inspectPlanDetail.INSPECT_PERSON = entity["INSPECT_PERSON"];
                    inspectPlanDetail.CREATE_DATE = DateTime.Now.AddSeconds(j);
                    inspectPlanDetail.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                    inspectPlanDetail.SORT_ID = type;
                    inspectPlanDetail.STATUS = 0;//防止状态为null，导致核实计划时出错
                    list.Add(inspectPlanDetail);
                    i++;
                }
                // All details go to the list overload of AddInspectPlanDetail as one batch.
                int rtn = _bllInspect.AddInspectPlanDetail(list);
                return rtn;
            }
        }
        #endregion
        #endregion
        #region 初始化计量器具信息
        /// <summary>
        /// 初始化计量器具信息
        /// </summary>
        private void InitInstrumentClassification()
        {
            bllInstrumentClassification bll = new bllInstrumentClassification();
            // The business layer fills the tree's root node with the classification hierarchy.
            bll.InitInstrumentClassificationTree(tpnlInstrumentClassification.Root);
        }
        #endregion
    }
}
