/*
 * Lists production plans in five grids, each refilled from bllPplan for the logged-in user when
 * its store reads data. OrderPlanToTrans uses getUnreleasedPplan with no filter. The other four
 * use getReleasedPplan, getCompletedPplan, getCancledPplan and getStopedPplan, each filtered by a
 * release-date range. Direct methods called from client script delete a plan, set its state or
 * restart it, and pass two other state calls straight through. The date fields are only defaulted
 * on the first, non-Ajax load, so later Ajax reloads keep whatever range the user picked.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using ALSAREL.Site.UserControls;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Ext.Net;

    public class ProductPlan : PageBase
    {
        protected HtmlForm form1;
        protected Hidden hidSubPageID;
        protected Panel Panel1;
        protected wucButtonTools buttonTools;
        protected GridPanel OrderPlanToTrans;
        protected Store OrderPlan1;
        protected GridView GridView1;
        protected PagingToolbar PagingToolBar1;
        protected GridPanel GridPanel1;
        protected DateField dfStart1;
        protected DateField dfEnd1;
        protected Store store1;
        protected GridView GridView5;
        protected PagingToolbar PagingToolBar5;
        protected GridPanel TransedOrderPlan;
        protected DateField dfStart2;
        protected DateField dfEnd2;
        protected Store store2;
        protected GridView GridView2;
        protected PagingToolbar PagingToolBar2;
        protected GridPanel GridPanel3;
        protected DateField dfStart3;
        protected DateField dfEnd3;
        protected Store store3;
        protected GridView GridView3;
        protected PagingToolbar PagingToolBar3;
        protected GridPanel GridPanel4;
        protected DateField dfStart4;
        protected DateField dfEnd4;
        protected Store store4;
        protected GridView GridView4;
        protected PagingToolbar PagingToolBar4;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Each of the four date ranges starts 20 days before today and ends today,
                // formatted as yyyy-MM-dd.
                this.dfStart1.Text = DateTime.Now.AddDays(-20.0).ToString("yyyy-MM-dd");
                this.dfStart2.Text = DateTime.Now.AddDays(-20.0).ToString("yyyy-MM-dd");
                this.dfStart3.Text = DateTime.Now.AddDays(-20.0).ToString("yyyy-MM-dd");
                this.dfStart4.Text = DateTime.Now.AddDays(-20.0).ToString("yyyy-MM-dd");
                this.dfEnd1.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfEnd2.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfEnd3.Text = DateTime.Now.ToString("yyyy-MM-dd");
                this.dfEnd4.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Applies no date filter; only the user id is passed to the query.
        /// </summary>
        protected void BindOrderPlan(object sender, StoreReadDataEventArgs e)
        {
            string userid = new PageBase.LoginUserInfo().UserID;
            bllPplan plan = new bllPplan();
            this.OrderPlanToTrans.GetStore().DataSource = plan.getUnreleasedPplan(userid);
            this.OrderPlanToTrans.GetStore().DataBind();
        }

        /// <summary>
        /// The four filtered handlers differ only in their date pair and query: dfStart1/dfEnd1
        /// feed GridPanel1, dfStart2/dfEnd2 feed TransedOrderPlan, dfStart3/dfEnd3 feed GridPanel3
        /// and dfStart4/dfEnd4 feed GridPanel4.
        /// </summary>
        protected void BindOrderPlan1(object sender, StoreReadDataEventArgs e)
        {
            string strwhere = "";
            // A text of "0001-01-01" is treated as no bound, so that side of the range is left out
            // of the fragment.
            if (this.dfStart1.Text != "0001-01-01")
            {
                DateTime time = DateTime.Parse(this.dfStart1.Text);
                string stime = time.ToString("yyyy-MM-dd");
                // SQL Server convert style 23 renders releasedate as yyyy-mm-dd. Comparing that
                // text against the same format orders by calendar day, so both bounds include
                // their whole day.
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)>='" + stime + "'";
            }
            if (this.dfEnd1.Text != "0001-01-01")
            {
                DateTime time2 = DateTime.Parse(this.dfEnd1.Text);
                string edate = time2.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)<='" + edate + "'";
            }
            string userid = new PageBase.LoginUserInfo().UserID;
            bllPplan plan = new bllPplan();
            // strwhere is empty when neither bound is set. Otherwise it holds one or two clauses,
            // each starting with " and", and getReleasedPplan receives it along with the user id.
            this.GridPanel1.GetStore().DataSource = plan.getReleasedPplan(userid, strwhere);
            this.GridPanel1.GetStore().DataBind();
        }

        protected void BindOrderPlan2(object sender, StoreReadDataEventArgs e)
        {
            string strwhere = "";
            if (this.dfStart2.Text != "0001-01-01")
            {
                DateTime time = DateTime.Parse(this.dfStart2.Text);
                string stime = time.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)>='" + stime + "'";
            }
            if (this.dfEnd2.Text != "0001-01-01")
            {
                DateTime time2 = DateTime.Parse(this.dfEnd2.Text);
                string edate = time2.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)<='" + edate + "'";
            }
            string userid = new PageBase.LoginUserInfo().UserID;
            bllPplan plan = new bllPplan();
            this.TransedOrderPlan.GetStore().DataSource = plan.getCompletedPplan(userid, strwhere);
            this.TransedOrderPlan.GetStore().DataBind();
        }

        protected void BindOrderPlan3(object sender, StoreReadDataEventArgs e)
        {
            string strwhere = "";
            if (this.dfStart3.Text != "0001-01-01")
            {
                DateTime time = DateTime.Parse(this.dfStart3.Text);
                string stime = time.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)>='" + stime + "'";
            }
            if (this.dfEnd3.Text != "0001-01-01")
            {
                DateTime time2 = DateTime.Parse(this.dfEnd3.Text);
                string edate = time2.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)<='" + edate + "'";
            }
            string userid = new PageBase.LoginUserInfo().UserID;
            bllPplan plan = new bllPplan();
            this.GridPanel3.GetStore().DataSource = plan.getCancledPplan(userid, strwhere);
            this.GridPanel3.GetStore().DataBind();
        }

        protected void BindOrderPlan4(object sender, StoreReadDataEventArgs e)
        {
            string strwhere = "";
            if (this.dfStart4.Text != "0001-01-01")
            {
                // DateTime.Parse throws if the field text is not a date; only the exact sentinel
                // text skips parsing.
                DateTime time = DateTime.Parse(this.dfStart4.Text);
                string stime = time.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)>='" + stime + "'";
            }
            if (this.dfEnd4.Text != "0001-01-01")
            {
                DateTime time2 = DateTime.Parse(this.dfEnd4.Text);
                string edate = time2.ToString("yyyy-MM-dd");
                strwhere = strwhere + " and convert(varchar(100),releasedate, 23)<='" + edate + "'";
            }
            string userid = new PageBase.LoginUserInfo().UserID;
            bllPplan plan = new bllPplan();
            this.GridPanel4.GetStore().DataSource = plan.getStopedPplan(userid, strwhere);
            this.GridPanel4.GetStore().DataBind();
        }
        /// <summary>
        /// Marked as a DirectMethod so client script can call it by name.
        /// </summary>
        [DirectMethod]
        public void DeletePplan(string pplan_code)
        {
            bllPplan plan = new bllPplan();
            // The log entry and the tree refresh script are only produced when deletePplan reports
            // at least one affected row.
            if (plan.deletePplan(pplan_code) > 0)
            {
                string modelid = "WIS";
                string modelname = "生产计划管理";
                int modeltype = 0x67;
                string optContent = "删除数据:" + pplan_code;
                PageBase.WriteLog(modelid, modelname, modeltype, optContent);

                //执行删除树节点后刷新树的脚本
                X.Js.AddScript("refreshTree(App.treePanel);");
            }
        }

        [DirectMethod]
        public void setPgState(string pplancode, int type)
        {
            // Passes straight through to bllPplan with no check, log or message. setPgState_1
            // below does the same with its own bll method.
            bllPplan plan = new bllPplan();
            plan.setPgState(pplancode, type);
        }

        [DirectMethod]
        public void setPgState_1(string pplancode, int type)
        {
            bllPplan plan = new bllPplan();
            plan.setPgState_1(pplancode, type);
        }

        [DirectMethod]
        public void SetPplanState(string pplancode, int typeid)
        {
            bllPplan plan = new bllPplan();
            string username = new PageBase.LoginUserInfo().UserName;
            string userid = new PageBase.LoginUserInfo().UserID;

            // For typeid 3, 4 or 6, the request is refused while checkPgStatus returns true, and
            // the alert returns before any state changes. Otherwise setPgStatus with 3 runs before
            // the plan state is written.
            if (typeid == 3 || typeid == 4 || typeid == 6)
            {
                if (plan.checkPgStatus(pplancode))
                {
                    X.Msg.Alert("提示", "还有正在加工的工单未报工，不能设置停用、作废或强制完成！").Show();
                    return;
                }
                plan.setPgStatus(pplancode, 3);
            }

            // Every other typeid skips the check and comes straight here. The success alert is
            // shown whenever this point is reached, whatever setPplanState did.
            plan.setPplanState(pplancode, typeid, username, userid);
            X.Msg.Alert("提示", "设置成功！").Show();
        }
        
        [DirectMethod]
        public void reStart(string pplancode)
        {
            bllPplan plan = new bllPplan();
            string username = new PageBase.LoginUserInfo().UserName;
            string userid = new PageBase.LoginUserInfo().UserID;

            // Writes status 0 through setPgStatus and then plan state 2. Unlike SetPplanState,
            // there is no checkPgStatus call first.
            plan.setPgStatus(pplancode, 0);
            plan.setPplanState(pplancode, 2, username, userid);
            X.Msg.Alert("提示", "设置成功！").Show();
        }
    }
}
