/*
 * Adds device measurement rows in bulk as detail rows of the plan named in the PLANID query
 * string. The first full load fills the department tree. Store reads fill the grid from
 * GetDeviceMeasure, filtered by the selected department. SavePlan builds one detail record per
 * chosen row and hands the whole list to AddInspectPlanDetail, returning its result to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class MeasureEquipmentPlanAdd : System.Web.UI.Page
    {
        bllInspect _bllInspect = new bllInspect();

        /// <summary>
        /// Sort key passed to GetDeviceMeasure and stamped into SORT_ID of each saved row.
        /// </summary>
        public string type = "2";

        public string inspectType = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the first, non-Ajax request; store reads and SavePlan
            // arrive as Ajax.
            if (!Ext.Net.X.IsAjaxRequest)
            {
                #region 添加页面显示
                InitDeptTree();
                #endregion
            }
        }

        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string strDept = "";

            // With no selected node, strDept stays empty and is passed on as the filter; otherwise
            // the first selected node's ORGANIZATION_ID is used.
            if (tpnlDept.SelectedNodes != null)
            {
                if (tpnlDept.SelectedNodes.Count > 0)
                {
                    strDept = tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }
            string planId = Request.QueryString["PLANID"];
            List<EAM_DEVICE_MEASURE_CUSTOM> measures = _bllInspect.GetDeviceMeasure(planId, type, strDept);
            srePlanDetail.DataSource = measures;
            srePlanDetail.DataBind();
        }

        /// <summary>
        ///  初始化部门信息树
        /// </summary>
        public void InitDeptTree()
        {
            ALSAREL.Core.Bussiness.bllOrganizaManage objBLL = new ALSAREL.Core.Bussiness.bllOrganizaManage();
            objBLL.InitTree(tpnlDept.Root);
        }

        [DirectMethod()]
        public int SavePlan(string json)
        {
            Dictionary<string, string>[] datas = JSON.Deserialize<Dictionary<string, string>[]>(json);
            if (datas.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return -1;
            }
            List<EAM_INSPECT_PLAN_DETAIL> plans = new List<EAM_INSPECT_PLAN_DETAIL>();
            int orderNo = 0;
            // Rows are walked from last to first, each stamped now plus its index in seconds. With
            // three rows, index 2 gets now+2s and is added first, and index 0 gets now+0s and is
            // added last.
            for (int i = datas.Length - 1; i >= 0; i--)
            {
                var key = datas[i];
                EAM_INSPECT_PLAN_DETAIL plan = new EAM_INSPECT_PLAN_DETAIL();
                plan.P_ID = CommonHelper.GetGuid;
                // Every row needs parseable LAST_DATE and NEXT_DATE; a bad value throws before the
                // single insert after the loop.
                plan.LAST_DATE = DateTime.Parse(key["LAST_DATE"]);
                plan.NEXT_DATE = DateTime.Parse(key["NEXT_DATE"]);
                plan.PLAN_ID = Request.QueryString["PLANID"];
                plan.DEVICE_ID = key["DEVICE_NO"];
                plan.DEVICE_NAME = key["DEVICE_NAME"];
                plan.INSPECT_DEPT_ID = key["INSPECT_DEPT_ID"];
                plan.INSPECT_DEPT_NAME = key["INSPECT_DEPT_NAME"];
                plan.INSPECT_DETAILS = key["INSPECT_CONTENT"];
                plan.INSPECT_TYPE = key["INSPECT_TYPE"];
                plan.INSPECT_PERSON = key["INSPECT_PERSON"];
                plan.CREATE_DATE = DateTime.Now.AddSeconds(i);
                plan.CREATE_USER = new PageBase.LoginUserInfo().UserName;
                plan.SORT_ID = type;
                plan.STATUS = 0;
                plans.Add(plan);
                orderNo++;
            }

            // The whole list is saved in one call, and its return value goes back to the client.
            int flag = _bllInspect.AddInspectPlanDetail(plans);
            return flag;
        }
    }
}
