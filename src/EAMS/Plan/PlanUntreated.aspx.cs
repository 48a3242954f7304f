/*
 * Lists plan detail lines, meaning work orders, for a date range, narrowed by the selected
 * device-type node and the selected department node. The first full request sets the range to the
 * current calendar month and builds both filter trees. The store reads the range from the
 * START_DATE and END_DATE form values posted with each read. The month buttons move the range to
 * the current, previous or next whole month and reload the store.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using System;
using System.Collections.Generic;

namespace ALSAREL.Site.EAMS.Plan
{
    /// <summary>
    /// 未处理工单
    /// </summary>
    public class PlanUntreated : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Hidden hdnPlanId;
        protected Hidden hdnJson;
        protected Hidden hdnJsonDetail;
        protected Hidden hdnYear;
        protected TreePanel tpnlDeviceType;
        protected TreePanel tpnlDept;
        protected GridPanel gpnlPlanDetail;
        protected DateField dfStart;
        protected DateField dfEnd;
        protected Button btnSearch;
        protected Button btnThisMonth;
        protected Button btnLastMonth;
        protected Button btnNextMonth;
        protected Store srePlanDetail;
        protected RowExpander RowExpander1;
        protected Summary Summary1;

        private bllPlan _bllPlan = new bllPlan();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitDate();
                InitDept();
                InitDeviceType();
            }
        }

        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // An empty device type or department string is passed when no node is selected in that
            // tree; otherwise the value is the first selected node's SORT_ID or ORGANIZATION_ID
            // attribute.
            string deviceType = "";
            if (this.tpnlDeviceType.SelectedNodes != null)
            {
                if (this.tpnlDeviceType.SelectedNodes.Count > 0)
                    deviceType = this.tpnlDeviceType.SelectedNodes[0].Attributes["SORT_ID"].ToString();
            }

            string department = "";
            if (this.tpnlDept.SelectedNodes != null)
            {
                if (this.tpnlDept.SelectedNodes.Count > 0)
                    department = this.tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
            }

            // START_DATE and END_DATE must be posted with every read, since DateTime.Parse throws
            // on a missing or unparsable value.
            DateTime startDate = DateTime.Parse(Request.Form["START_DATE"]);
            DateTime endDate = DateTime.Parse(Request.Form["END_DATE"]);
            List<EAM_PLAN_DETAIL_CUSTOM> list = _bllPlan.GetPlanDetail(deviceType, department, startDate, endDate);

            this.srePlanDetail.DataSource = list;
            this.srePlanDetail.DataBind();
        }


        public void InitDate()
        {

            // The start is day 1 of the current month. The end is day 1 of the next month minus
            // one day, so in month 12, AddMonths(1) moves to January of the next year and the end
            // becomes December 31.
            this.dfStart.Value = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1");
            this.dfEnd.Value = DateTime.Parse(DateTime.Now.AddMonths(1).Year.ToString() + "-" + DateTime.Now.AddMonths(1).Month.ToString() + "-1").AddDays(-1);

        }

        protected void btnThisMonth_Click(object sender, DirectEventArgs e)
        {

            this.dfStart.Value = DateTime.Parse(DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1");
            this.dfEnd.Value = DateTime.Parse(DateTime.Now.AddMonths(1).Year.ToString() + "-" + DateTime.Now.AddMonths(1).Month.ToString() + "-1").AddDays(-1);

            this.srePlanDetail.Reload();

        }

        protected void btnLastMonth_Click(object sender, DirectEventArgs e)
        {
            // The shift is based on the posted START_DATE, not on today. A start in March gives a
            // range from February 1 to the day before March 1.
            DateTime clickDate = DateTime.Parse(Request.Form["START_DATE"]);

            this.dfStart.Value = DateTime.Parse(clickDate.AddMonths(-1).Year.ToString() + "-" + clickDate.AddMonths(-1).Month.ToString() + "-1");
            this.dfEnd.Value = DateTime.Parse(clickDate.Year.ToString() + "-" + clickDate.Month.ToString() + "-1").AddDays(-1);

            this.srePlanDetail.Reload();

        }

        protected void btnNextMonth_Click(object sender, DirectEventArgs e)
        {
            DateTime clickDate = DateTime.Parse(Request.Form["START_DATE"]);

            // A start in November gives December 1, and an end of January 1 of the next year minus
            // one day, which is December 31.
            this.dfStart.Value = DateTime.Parse(clickDate.AddMonths(1).Year.ToString() + "-" + clickDate.AddMonths(1).Month.ToString() + "-1");
            this.dfEnd.Value = DateTime.Parse(clickDate.AddMonths(2).Year.ToString() + "-" + clickDate.AddMonths(2).Month.ToString() + "-1").AddDays(-1);

            this.srePlanDetail.Reload();

        }

       

        //初始化部门树
        public void InitDept()
        {
            bllOrganizaManage bllOrg = new bllOrganizaManage();
            // Fills the department filter tree from the organization hierarchy.
            bllOrg.InitTree(tpnlDept.Root);
        }

        //初始化设备类型树
        public void InitDeviceType()
        {
            // Fills the device-type filter tree, whose nodes supply the SORT_ID attribute read in
            // srePlanDetail_ReadData.
            bllDeviceClassification BLL = new bllDeviceClassification();
            BLL.InitDeviceClassificationTree(tpnlDeviceType.Root);
        }
    }
}
