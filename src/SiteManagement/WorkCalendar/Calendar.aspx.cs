/*
 * Builds a month grid of work-calendar days, with one row per week and one column per weekday
 * starting from Sunday, and lets the user schedule those days. InitGrid rebuilds the store model,
 * the columns and the data from the month in dfMonth. Every handler that changes data or the month
 * calls it afterwards. Each in-month cell holds the two-digit day and a flag name separated by a
 * space. Cell_Click splits that text to open the edit window, and btnSave_Event writes the edited
 * flag back through bllCalendar. Work and rest day totals are shown in the toolbar.
 */
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Model;
using ALSAREL.Core.Model.enumData;
using ALSAREL.Component.Tools.DotNetUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;




using ALSAREL.Core.Bussiness;

using Ext.Net;

namespace ALSAREL.Site.SiteManagement.WorkCalendar
{
    public partial class Calendar : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request sets the month to today and builds the grid. Later direct
            // events keep the month the user picked.
            if (!IsPostBack)
            {
                this.dfMonth.Text = DateTime.Now.ToString("yyyy-MM-dd");

                this.InitGrid();
            }
        }

        private void InitGrid()
        {
            // The grid is rebuilt on every call, so the reader, columns and model are cleared
            // first; otherwise they would pile up duplicates.
            this.StoreAll.Reader.Clear();
            this.gpList.ColumnModel.Columns.Clear();
            this.StoreAll.Model.Clear();

            DateTime _month = DateTime.Parse(this.dfMonth.Text);
            DataTable _calendarTable = new DataTable();
            _calendarTable.Columns.Add("WEEK_NO");

            Model _calendar = new Model();

            _calendar.Fields.Add(new ModelField("WEEK_NO", ModelFieldType.String));

            List<ColumnBase> Columns = new List<ColumnBase>();
            Columns.Add(new Column()
            {
                ID = "cName",
                Text = "周次",
                MaxWidth = 100,
                DataIndex = "WEEK_NO"
            });
            Column _calendarColumn = new Column()
            {
                ID = "cWHZ",
                Text = "日历",
                
            };

            string _monthFirstDay = _month.ToString("yyyy-MM-01");
            // DayOfWeek counts Sunday as 0, so _startDay is the Sunday on or before the first of
            // the month. _dayCount is the number of days from that Sunday to the last day of the
            // month.
            int _weekday = Convert.ToInt32(DateTime.Parse(_monthFirstDay).DayOfWeek);
            DateTime _startDay = DateTime.Parse(_monthFirstDay).AddDays(0 - _weekday);
            DateTime _endDay = DateTime.Parse(_month.AddMonths(1).ToString("yyyy-MM-01")).AddDays(-1);
            int _dayCount = new TimeSpan(_endDay.Ticks - _startDay.Ticks).Days;
            for (int i = 0; i < 7; i++)
            {
                _calendar.Fields.Add(new ModelField((i).ToString(), ModelFieldType.String));
                if (!_calendarTable.Columns.Contains(i.ToString())) _calendarTable.Columns.Add(i.ToString());

                // Columns 0 and 6 are Sunday and Saturday and use the weekend renderer. Each
                // header is the weekdays enum name for the column index.
                if (i == 0 || i == 6)
                {
                    _calendarColumn.Columns.Add(new Column()
                        {
                            Text = Enum.GetName(typeof(weekdays), i),
                            Width = 150,
                            DataIndex = i.ToString(),
                            Sortable = true,
                            Renderer = { Fn = "changeWeekend" }
                        });
                }
                else
                {
                    _calendarColumn.Columns.Add(new Column()
                        {
                            Text = Enum.GetName(typeof(weekdays), i),
                            Width = 150,
                            DataIndex = i.ToString(),
                            Sortable = true,
                            Renderer = { Fn = "changeWorkday" }
                        });
                }
                
            }

            Columns.Add(_calendarColumn);

            
            int _workDay = 0;
            int _restDay = 0;
            // Builds _dayCount / 7 + 1 week rows. For a 31-day month starting on a Wednesday,
            // _weekday is 3 and _dayCount is 33, so 33 / 7 + 1 gives 5 rows. That covers the 34
            // days from the leading Sunday to the 31st.
            for (int i = 1; i < (_dayCount / 7) + 2; i++)
            {
                DataRow _row = _calendarTable.NewRow();

                _row["WEEK_NO"] = i.ToString();

                int _index = 0;
                for (DateTime t = _startDay; t <= _startDay.AddDays(6); t = t.AddDays(1))
                {
                    bllCalendar eCalendar = new bllCalendar();
                    // One lookup runs for each displayed day, including days outside the month. A
                    // day with no record keeps the 待安排 flag; otherwise the flag is the
                    // calendarFlags name for the stored FLAG number.
                    DataTable _flagTable = eCalendar.GetCalendarByDate(t.ToString("yyyy-MM-dd"));
                    string _flag="待安排";
                    string _remark = "";
                    if (_flagTable.Rows.Count > 0)
                    {
                        _flag = Enum.GetName(typeof(calendarFlags),Convert.ToInt32(_flagTable.Rows[0]["FLAG"]));
                        _remark = _flagTable.Rows[0]["REMARK"].ToString();
                    }

                    // Only days inside the month get text and count toward the totals. Any flag
                    // other than 正常上班, including unscheduled days, counts as a rest day.
                    if (t >= DateTime.Parse(_monthFirstDay) && t <= _endDay)
                    {
                        _row[_index.ToString()] = t.ToString("dd") + " " + _flag;
                        if (_flag == "正常上班")
                            _workDay++;
                        else
                            _restDay++;
                    }
                    else
                        _row[_index.ToString()] = "";

                    _index += 1;
                }

                // Moves to the next Sunday so that the following row starts a new week.
                _startDay = _startDay.AddDays(7);
                _calendarTable.Rows.Add(_row);
            }
            this.ttiRestDays.Text = "本月累计休息: " + _restDay.ToString("f0") + " 天";
            this.ttiWordDays.Text = "本月累计工作: " + _workDay.ToString("f0") + " 天";

            this.StoreAll.Model.Add(_calendar);
            this.gpList.ColumnModel.Columns.AddRange(Columns);
            this.StoreAll.DataSource = _calendarTable;
            this.StoreAll.DataBind();
        }

        /// <summary>
        /// 自动安排工作日
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAutoCal_Event(object sender, DirectEventArgs e)
        {
            DateTime _month = DateTime.Parse(this.dfMonth.Text);
            bllCalendar eCalendar = new bllCalendar();
            // Auto-scheduling covers the month in dfMonth for the logged-in user. The grid is
            // rebuilt only when scheduling succeeds.
            if (eCalendar.AutoScheduling(_month, new LoginUserInfo().UserID))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>自动安排成功！</font>");
                this.InitGrid();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>自动安排失败！</font>");
            }
        }

        protected void btnSave_Event(object sender, DirectEventArgs e)
        {
            string _iDate = txtDate.Text;
            string _remark = txtRemark.Text;
            string _flag = cbxFlag.SelectedItem.Value;

            bllCalendar eCalendar = new bllCalendar();
            // Saves the date, flag and remark from the edit window. The grid is rebuilt before the
            // window hides so the new flag is shown.
            if (eCalendar.SaveCalendar(_iDate, _flag, _remark, new LoginUserInfo().UserID))
            {
                this.InitGrid();
                WinEdit.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>安排失败！</font>");
            }
        }

        protected void Cell_Click(object sender, DirectEventArgs e)
        {
            Ext.Net.CellSelectionModel selectionModel = this.gpList.GetSelectionModel() as Ext.Net.CellSelectionModel;

            // Clicking a blank out-of-month cell or a week-number cell makes the split or the
            // parse throw. The exception is swallowed, and the edit window stays closed.
            try
            {
                // The date is rebuilt from the chosen month's year and month plus the day text
                // before the space. This depends on the cell format written by InitGrid.
                this.txtDate.Text = DateTime.Parse(this.dfMonth.Text).ToString("yyyy-MM") + "-" + selectionModel.SelectedCell.Value.Split(' ')[0].ToString();
                bllCalendar eCalendar = new bllCalendar();
                DataTable _flagTable = eCalendar.GetCalendarByDate(this.txtDate.Text);
                string _flag = selectionModel.SelectedCell.Value.Split(' ')[1].ToString();
                // For a scheduled day, the stored FLAG and REMARK fill the form. Otherwise the
                // flag resets to 0 and the remark is emptied.
                if (_flag != "待安排")
                {
                    this.cbxFlag.Value = _flagTable.Rows[0]["FLAG"].ToString();
                    this.txtRemark.Text = _flagTable.Rows[0]["REMARK"].ToString();
                }
                else
                {
                    this.cbxFlag.Value = "0";
                    this.txtRemark.Text = "";
                }
                this.WinEdit.Show();
            }
            catch
            {

            }
        }


        [DirectMethod]
        public void changeDate(DateTime date)
        {
            // The date argument is ignored; the grid is rebuilt from the text of dfMonth.
            this.InitGrid();
        }
    }
}
