/*
 * Shows one month as a week-by-week grid and labels each day of the month with its calendar flag,
 * with running totals of work days and rest days. The grid's rows and columns are rebuilt in code
 * on every request. InitGrid is the only rendering path: first load, changeDate, auto-scheduling
 * and saving a day all end by calling it, and it always reads the month from dfMonth.Text.
 * Clicking a cell parses the day back out of the cell text and loads that day's record into
 * WinEdit. btnSave_Event then writes the record through bllCalendar and redraws.
 */
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model.enumData;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ALSAREL.Site.SiteManagement.WorkCalendar
{
    public partial class CalendarView : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request seeds the picker with today. Postbacks keep the month the
            // user chose, and every handler re-parses this text with DateTime.Parse.
            if(!IsPostBack)
            {
                dfMonth.Text = DateTime.Now.ToString("yyyy-MM-dd");

                InitGrid();
            }
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitGrid()
        {
            // Model fields, reader and columns are rebuilt on each call, so they are cleared
            // first. Otherwise each redraw would append duplicate fields and columns.
            StoreAll.Reader.Clear();
            gpList.ColumnModel.Columns.Clear();
            StoreAll.Model.Clear();

            DateTime date = DateTime.Parse(dfMonth.Text);
            DataTable dtSource = new DataTable();
            // Row layout is WEEK_NO plus one column per weekday named "0" to "6". These names
            // match the model fields and the grid DataIndex values added below.
            dtSource.Columns.Add("WEEK_NO");

            Model mo = new Model();
            mo.Fields.Add(new ModelField("WEEK_NO",ModelFieldType.String));

            List<ColumnBase> lstColumn = new List<ColumnBase>();
            lstColumn.Add(new Column
            {
                ID = "cName",
                Text = "周次",
                MaxWidth = 100,
                DataIndex = "WEEK_NO"
            });
            // Parent column that groups the seven day columns under one header.
            Column cHZ = new Column()
            {
                ID = "cWHZ",
                Text = "日历"
            };
            
            string strFirstDate = date.ToString("yyyy-MM-01");
            int intDayOfWeek =Convert.ToInt32( DateTime.Parse(strFirstDate).DayOfWeek);
            // The grid starts on the Sunday on or before the 1st, because DayOfWeek counts Sunday
            // as 0. For example, when the 1st is a Wednesday (3), the grid starts three days
            // earlier.
            DateTime dateStartTime = DateTime.Parse(strFirstDate).AddDays(-intDayOfWeek);
            DateTime dateEndTime = DateTime.Parse(date.AddMonths(1).ToString("yyyy-MM-01")).AddDays(-1);
            TimeSpan ts1 = new TimeSpan(dateEndTime.Ticks);
            TimeSpan ts2 = new TimeSpan(dateStartTime.Ticks);
            // days is the span from that Sunday to the last day of the month, which equals the
            // leading padding days plus the month length minus one.
            int days = ts1.Subtract(ts2).Days;

            for (int i = 0; i < 7; i++)
            {
                mo.Fields.Add(new ModelField(i.ToString(),ModelFieldType.String));
                if (!dtSource.Columns.Contains(i.ToString()))
                    dtSource.Columns.Add(i.ToString());
                // Columns 0 and 6 use the client renderer changeWeekend and the rest use
                // changeWorkday. Headers are the names of the weekdays enum members with values 0
                // to 6.
                if (i==0 || i==6)
                {
                    cHZ.Columns.Add(new Column
                    {
                        Text = Enum.GetName(typeof(weekdays),i),
                        DataIndex = i.ToString(),
                        Sortable = true,
                        Renderer = {Fn="changeWeekend"}
                    });
                }
                else
                {
                    cHZ.Columns.Add(new Column
                    {
                        Text = Enum.GetName(typeof(weekdays),i),
                        DataIndex = i.ToString(),
                        Sortable = true,
                        Renderer = { Fn = "changeWorkday" }
                    });
                }
            }
            lstColumn.Add(cHZ);

            int workday = 0;
            int restday = 0;


            // Runs days/7+1 times, one row per week the month touches. For example, a 31-day month
            // starting on a Wednesday gives days=33, so 33/7+1=5 rows covering 3+31=34 cells.
            for (int i = 1; i < (days/7)+2; i++)
            {
                DataRow drSource = dtSource.NewRow();
                drSource["WEEK_NO"] = i.ToString();
                int intDayIndex = 0;

                // dateStartTime is advanced only after this loop, so the bound spans exactly the
                // current Sunday to Saturday.
                for (DateTime dtWeek= dateStartTime;dtWeek<=dateStartTime.AddDays(6);dtWeek=dtWeek.AddDays(1))
                {
                    // One GetCalendarByDate call is made per cell, including the padding days
                    // outside the month.
                    bllCalendar bll = new bllCalendar();
                    DataTable dt = bll.GetCalendarByDate(dtWeek.ToString("yyyy-MM-dd"));

                    // A day with no stored record shows as pending. Otherwise the FLAG integer is
                    // shown as its calendarFlags member name.
                    string strFlag = "待安排";
                    string strRemark = "";

                    if(dt.Rows.Count>0)
                    {
                        strFlag = Enum.GetName(typeof(calendarFlags),Convert.ToInt32(dt.Rows[0]["FLAG"]));
                        strRemark = dt.Rows[0]["REMARK"].ToString();
                    }

                    // Only days inside the month get text and are counted. Padding cells stay
                    // empty, and Cell_Click depends on that.
                    if (dtWeek>=DateTime.Parse(strFirstDate) && dtWeek<=dateEndTime)
                    {
                        drSource[intDayIndex.ToString()] = dtWeek.ToString("dd") + " " + strFlag;

                        // Any flag other than normal work, including pending days, counts as a
                        // rest day.
                        if (strFlag == "正常上班")
                            workday++;
                        else
                            restday++;
                    }
                    else
                        drSource[intDayIndex.ToString()] = "";

                    intDayIndex++;
                }

                dateStartTime=dateStartTime.AddDays(7);
                dtSource.Rows.Add(drSource);
            }

            ttiRestDays.Text = "本月累计休息: " + restday.ToString("f0") + " 天";
            ttiWordDays.Text = "本月累计工作: " + workday.ToString("f0") + " 天";



            // Model and columns are attached before the DataTable is bound, so field names line up
            // with the column DataIndex values.
            StoreAll.Model.Add(mo);
            gpList.ColumnModel.Columns.AddRange(lstColumn);
            StoreAll.DataSource = dtSource;
            StoreAll.DataBind();
        }

        /// <summary>
        /// Auto-fills the month shown in dfMonth for the logged-in user. The grid is redrawn only
        /// on success.
        /// </summary>
        protected void btnAutoCal_Event(object sender, DirectEventArgs e)
        {
            DateTime date = DateTime.Parse(dfMonth.Text);
            bllCalendar bll = new bllCalendar();

            if (bll.AutoScheduling(date,new LoginUserInfo().UserID))
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>自动安排成功！</font>");
                InitGrid();
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>自动安排失败！</font>");
            }
        }

        /// <summary>
        /// Saves the day currently loaded in the edit window. On failure the window stays open with
        /// its values so the user can retry.
        /// </summary>
        protected void btnSave_Event(object sender, DirectEventArgs e)
        {
            string strDate = txtDate.Text;
            string strRemark = txtRemark.Text;
            string strFlag = cbxFlag.SelectedItem.Value;


            bllCalendar bll = new bllCalendar();

            if(bll.SaveCalendar(strDate,strFlag,strRemark,new LoginUserInfo().UserID))
            {
                InitGrid();
                WinEdit.Hide();
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>安排失败！</font>");
            }
        }

        protected void Cell_Click(object sender, DirectEventArgs e)
        {
            CellSelectionModel cs = gpList.GetSelectionModel() as CellSelectionModel;

            try
            {
                // Cell text is "dd flag", so the part before the space is the two-digit day, which
                // is joined to dfMonth's year and month. For example, "05 ..." becomes yyyy-MM-05.
                string strDate = DateTime.Parse(dfMonth.Text).ToString("yyyy-MM") + "-" + cs.SelectedCell.Value.Split(' ')[0].ToString();
          
                txtDate.Text = strDate;

                bllCalendar bll = new bllCalendar();
                DataTable dt = bll.GetCalendarByDate(txtDate.Text);

                // An empty padding cell has no second part, so this index throws. The empty catch
                // then leaves the window hidden.
                string strState = cs.SelectedCell.Value.Split(' ')[1].ToString();

                // A non-pending cell implies a stored record, so its first row supplies the flag
                // and remark. Pending cells reset the form to flag "0" with no remark.
                if (strState != "待安排")
                {
                    cbxFlag.Value = dt.Rows[0]["FLAG"].ToString();
                    txtRemark.Text = dt.Rows[0]["REMARK"].ToString();
                }
                else
                {
                    cbxFlag.Value = "0";
                    txtRemark.Text = "";
                }

                WinEdit.Show();
            }
            catch
            {

            }
            
        }

        /// <summary>
        /// Client-callable redraw. The grid is rebuilt from dfMonth.Text rather than from the
        /// argument, so the field must already hold the new month.
        /// </summary>
        [DirectMethod]
        public void changeDate(DateTime date)
        {
            InitGrid();
        }
    }
}
