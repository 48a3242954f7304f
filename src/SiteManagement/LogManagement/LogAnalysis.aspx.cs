/*
 * Builds a log statistics dashboard: on the first, non-Ajax request it fills four count labels
 * from bllLog, then binds three ranking charts and two time-distribution charts. Each ranking has
 * an all-time overload and a date-range overload that formats both dates as yyyy-MM-dd before
 * querying. The three radio-group DirectChange handlers are Ajax callbacks, so they skip the full
 * bind and rebuild only their own chart's store for the chosen period. All three handlers compute
 * the periods the same way, and each period ends at tomorrow's date rather than today's.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.SiteManagement.LogManagement
{
    public class LogAnalysis : PageBase
    {
        /// <summary>
        /// Count argument sent with every user-ranking query, both the all-time one and the dated
        /// one.
        /// </summary>
        public const int userNum = 10;
        /// <summary>
        /// Count argument sent with every page-ranking query, and also passed as the last argument
        /// of both data-ranking queries.
        /// </summary>
        public const int pageNum = 10;
        /// <summary>
        /// Passed to getDataNum for the data count label and as the first argument of both
        /// data-ranking queries.
        /// </summary>
        public const int dataNum = 10;

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Label lblUserTimes;
        protected Ext.Net.Label lblSysTimes;
        protected Ext.Net.Label lblPageTimes;
        protected Ext.Net.Label lblDataTimes;
        protected Ext.Net.CartesianChart chartUserRank;
        protected Ext.Net.Store storeUserRank;
        protected Ext.Net.RadioGroup radioUserRank;
        protected Ext.Net.Radio radioUserWeek;
        protected Ext.Net.CartesianChart chartPageRank;
        protected Ext.Net.Store storePageRank;
        protected Ext.Net.RadioGroup radioPageRank;
        protected Ext.Net.CartesianChart chartDataRank;
        protected Ext.Net.Store storeDataRank;
        protected Ext.Net.RadioGroup radioDataRank;
        protected Ext.Net.CartesianChart CartesianChart1;
        protected Ext.Net.Store storeDataTimeDistribution;
        protected Ext.Net.CartesianChart CartesianChart4;
        protected Ext.Net.Store storeUserTimeDistribution;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The radio groups' Ajax callbacks post back to this same page, so skipping the full
            // bind here keeps them from re-running every query before the handler rebinds its one
            // store.
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        /// <summary>
        /// 绑定所有
        /// </summary>
        protected void BindData()
        {

            // Each count call's result goes straight into a label's Text, so these methods must
            // return display-ready strings; the literal arguments are passed through as they
            // stand.
            lblUserTimes.Text = bllLog.getLoginUserNum(201);

            lblSysTimes.Text = bllLog.getLoginSysNum(201);

            lblPageTimes.Text = bllLog.getVisitPageNum(203);

            lblDataTimes.Text = bllLog.getDataNum(dataNum);

            //排行
            BindRank();

            //时间分布 
            BindTimeDistribution();
        }

        /// <summary>
        /// 绑定排行榜
        /// </summary> 
        protected void BindRank()
        {
            BindUserRank();
            BindPageRank();
            BindDataRank();
        }
        /// <summary>
        /// 绑定人员排行
        /// </summary>
        protected void BindUserRank()
        {
            // Used for the initial bind and again when the all-time label is chosen; the table is
            // bound exactly as returned, with no reshaping.
            System.Data.DataTable dt = bllLog.getAllUserNum(userNum);

            this.storeUserRank.DataSource = dt;
            this.storeUserRank.DataBind();
        }
        /// <summary>
        /// 时间段人员排行
        /// </summary>
        protected void BindUserRank(DateTime startDate, DateTime endDate)
        {
            // Only the date part reaches the query: a start of Monday 09:41 becomes that Monday's
            // yyyy-MM-dd text, so the time taken from DateTime.Now never narrows the range.
            System.Data.DataTable dt = bllLog.getAllUserNumByDate(startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), userNum);

            this.storeUserRank.DataSource = dt;
            this.storeUserRank.DataBind();
        }
        /// <summary>
        /// 人员排行选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void radioUserRank_DirectChange(object sender, Ext.Net.DirectEventArgs e)
        {
            // Reads the label of the first checked radio and matches it against four fixed labels;
            // a label that matches none of them leaves the chart as it is.
            string varVal = this.radioUserRank.CheckedItems[0].BoxLabel;

            if (varVal == "总排行") { BindUserRank(); }
            else if (varVal == "本周")
            {
                DateTime varNowDate = DateTime.Now;

                // DayOfWeek formatted with "d" gives its number, Sunday 0 through Saturday 6;
                // Sunday is remapped to 7 so that the week runs from Monday to Sunday.
                int dayOfWeek = Convert.ToInt32(varNowDate.DayOfWeek.ToString("d"));
                if (dayOfWeek == 0) dayOfWeek = 7;
                // Steps back to this week's Monday: on a Wednesday (3) it subtracts 2 days, and on
                // a Sunday (7) it subtracts 6.
                DateTime weekStartDate = varNowDate.AddDays(1 - dayOfWeek);
               
                // The end bound passed is the day after today, not today itself.
                DateTime weekEndDate = varNowDate.AddDays(1);
                BindUserRank(weekStartDate, weekEndDate);
            }
            else if (varVal == "本月")
            {
                DateTime varNowDate = DateTime.Now;
                // Subtracting Day minus one lands on the 1st of the month: on the 15th it
                // subtracts 14 days.
                DateTime monthStartDate = varNowDate.AddDays(1 - varNowDate.Day);
                DateTime monthEndDate = varNowDate.AddDays(1);
                BindUserRank(monthStartDate, monthEndDate);
            }
            else if (varVal == "本年")
            {
                DateTime varNowDate = DateTime.Now;
                // The year range starts on January 1 of the current year and, like the other
                // periods, ends at tomorrow.
                DateTime yearStartDate = new DateTime(varNowDate.Year, 1, 1);
                DateTime yearEndDate = varNowDate.AddDays(1);
                BindUserRank(yearStartDate, yearEndDate);
            }
        }

        /// <summary>
        /// 绑定功能排行
        /// </summary>
        protected void BindPageRank()
        {
            // All-time page ranking; the page radio group also restores it when its all-time label
            // is picked again.
            System.Data.DataTable dt = bllLog.getAllPageNum(pageNum);

            this.storePageRank.DataSource = dt;
            this.storePageRank.DataBind();
        }
        /// <summary>
        /// 时间段功能排行
        /// </summary>
        protected void BindPageRank(DateTime startDate, DateTime endDate)
        {
            System.Data.DataTable dt = bllLog.getAllPageNumByDate(startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), pageNum);

            this.storePageRank.DataSource = dt;
            this.storePageRank.DataBind();
        }
        /// <summary>
        /// 页面排名选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void radioPageRank_DirectChange(object sender, Ext.Net.DirectEventArgs e)
        {
            // Uses the same period rules as radioUserRank_DirectChange but feeds the page-ranking
            // store instead.
            string varVal = this.radioPageRank.CheckedItems[0].BoxLabel;

            if (varVal == "总排行") { BindPageRank(); }
            else if (varVal == "本周")
            {
                DateTime varNowDate = DateTime.Now;

                int dayOfWeek = Convert.ToInt32(varNowDate.DayOfWeek.ToString("d"));
                if (dayOfWeek == 0) dayOfWeek = 7;
                DateTime weekStartDate = varNowDate.AddDays(1 - dayOfWeek);

                DateTime weekEndDate = varNowDate.AddDays(1);
                BindPageRank(weekStartDate, weekEndDate);
            }
            else if (varVal == "本月")
            {
                DateTime varNowDate = DateTime.Now;
                DateTime monthStartDate = varNowDate.AddDays(1 - varNowDate.Day);
                DateTime monthEndDate = varNowDate.AddDays(1);
                BindPageRank(monthStartDate, monthEndDate);
            }
            else if (varVal == "本年")
            {
                DateTime varNowDate = DateTime.Now;
                DateTime yearStartDate = new DateTime(varNowDate.Year, 1, 1);
                DateTime yearEndDate = varNowDate.AddDays(1);
                BindPageRank(yearStartDate, yearEndDate);
            }
        }
        /// <summary>
        /// 绑定首时间排行
        /// </summary>
        protected void BindDataRank()
        {
            // Unlike the other two rankings, the data ranking takes both dataNum and pageNum.
            System.Data.DataTable dt = bllLog.getAllDataDealNum(dataNum,pageNum);

            this.storeDataRank.DataSource = dt;
            this.storeDataRank.DataBind();
        }
        /// <summary>
        /// 时间段首时间排行
        /// </summary>
        protected void BindDataRank(DateTime startDate, DateTime endDate)
        {
            // The dated variant keeps dataNum first and pageNum last, with the two formatted dates
            // between them.
            System.Data.DataTable dt = bllLog.getAllDataDealNumByDate(dataNum,startDate.ToString("yyyy-MM-dd"), endDate.ToString("yyyy-MM-dd"), pageNum);

            this.storeDataRank.DataSource = dt;
            this.storeDataRank.DataBind();
        }
        /// <summary>
        /// 时间排行选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void radioDataRank_DirectChange(object sender, Ext.Net.DirectEventArgs e)
        {
            // Uses the same period rules as the user and page handlers and rebuilds only
            // storeDataRank.
            string varVal = this.radioDataRank.CheckedItems[0].BoxLabel;

            if (varVal == "总排行") { BindDataRank(); }
            else if (varVal == "本周")
            {
                DateTime varNowDate = DateTime.Now;

                int dayOfWeek = Convert.ToInt32(varNowDate.DayOfWeek.ToString("d"));
                if (dayOfWeek == 0) dayOfWeek = 7;
                DateTime weekStartDate = varNowDate.AddDays(1 - dayOfWeek);

                DateTime weekEndDate = varNowDate.AddDays(1);
                BindDataRank(weekStartDate, weekEndDate);
            }
            else if (varVal == "本月")
            {
                DateTime varNowDate = DateTime.Now;
                DateTime monthStartDate = varNowDate.AddDays(1 - varNowDate.Day);
                DateTime monthEndDate = varNowDate.AddDays(1);
                BindDataRank(monthStartDate, monthEndDate);
            }
            else if (varVal == "本年")
            {
                DateTime varNowDate = DateTime.Now;
                DateTime yearStartDate = new DateTime(varNowDate.Year, 1, 1);
                DateTime yearEndDate = varNowDate.AddDays(1);
                BindDataRank(yearStartDate, yearEndDate);
            }
        }

        /// <summary>
        /// 绑定时间分布图
        /// </summary>
        protected void BindTimeDistribution()
        {
            // The literal counts 10 and 20 are passed directly rather than through the class
            // constants, so changing those constants does not affect these two charts.
            this.storeDataTimeDistribution.DataSource = bllLog.getAllDataTimeNum(10);
            this.storeDataTimeDistribution.DataBind();

            this.storeUserTimeDistribution.DataSource = bllLog.getAllUserTimeNum(20);
            this.storeUserTimeDistribution.DataBind();
        }

    }
}
