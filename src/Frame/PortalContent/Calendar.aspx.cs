/*
 * Server-side handlers for an Ext.Net calendar page that share one dialog, winContent, and its
 * fields (startdate, enddate, tfStart, tfEnd, cbxAllDay, hdnId, hdnPID). A day click, a range
 * selection or a click on an existing event fills those fields and shows the dialog. AddEvent and
 * DeleteEvent then act on what the dialog holds: the event comes back as JSON in hdnJson and goes
 * to the calendar business class with the current user's id. On success the event store is
 * reloaded and the dialog hidden. The user with id "admin" gets no events and cannot save.
 */
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ALSAREL.Site.Frame.PortalContent
{
    /// <summary>
    /// 门户日程
    /// </summary>
    public partial class Calendar : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///  双击日期
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void dayclick(object sender, DirectEventArgs e)
        {


            winContent.Title = "添加新日程：单日日程";

            // The first extra parameter has the form yyyy-MM-ddTHH:mm:ss, so splitting on 'T'
            // leaves the date part in pars[0].
            string[] pars = e.ExtraParams[0].Value.ToString().Split(new char[] { 'T' });

            startdate.Text = pars[0];
            // Start and end get the same date because a single clicked day is both ends of the
            // entry.
            enddate.Text = pars[0];

            winContent.Show();
        }
        /// <summary>
        /// 日程选择时间段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void rangeSelect(object sender, DirectEventArgs e)
        {
            winContent.Title = "添加新日程";

            // reg1 collects every yyyy-MM-dd date and reg2 every HH:mm:ss time in the parameter;
            // the code expects at least two of each, start first, and indexing [0] and [1] throws
            // if fewer are found.
            Regex reg1 = new Regex(@"\d{4}\-\d{2}\-\d{2}", RegexOptions.IgnoreCase);
            Regex reg2 = new Regex(@"\d{2}\:\d{2}\:\d{2}", RegexOptions.IgnoreCase);

            MatchCollection matc1 = reg1.Matches(e.ExtraParams[0].Value.ToString());
            MatchCollection matc2 = reg2.Matches(e.ExtraParams[0].Value.ToString());

            // Equal start and end times count as a whole-day range, so the time pickers and the
            // all-day checkbox are left untouched; different times mark a timed range and are
            // copied into the pickers.
            if (matc2[0].Value.ToString() != matc2[1].Value.ToString())
            {
                // Each date is joined with its time and parsed only to split out hour, minute and
                // second for the pickers' TimeSpan values.
                DateTime st = DateTime.Parse(matc1[0].Value.ToString() + " " + matc2[0].Value.ToString());
                DateTime end = DateTime.Parse(matc1[1].Value.ToString() + " " + matc2[1].Value.ToString());

                tfStart.SelectedTime = new TimeSpan(st.Hour, st.Minute, st.Second);
                tfEnd.SelectedTime = new TimeSpan(end.Hour, end.Minute, end.Second);

                cbxAllDay.SetValue(false);

                tfStart.Show();
                tfEnd.Show();

            }

            // The dates are set in both cases, so a whole-day range still fills the date fields.
            string sdate = matc1[0].Value.ToString();
            string edate = matc1[1].Value.ToString();

            startdate.Text = sdate;
            enddate.Text = edate;

            winContent.Show();
        }

        /// <summary>
        /// 编辑日程事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void editEvents(object sender, DirectEventArgs e)
        {
            EventModel em = new EventModel();

            winContent.Title = "修改日程";

            // Extra parameters are positional: 0 id, 1 title, 2 start, 3 end, 4 remark, 5 colour,
            // 6 all-day flag, 7 the key kept in hdnPID; a missing index or an unparsable number or
            // date throws.
            int _id = int.Parse(e.ExtraParams[0].Value.ToString());
            string _title = e.ExtraParams[1].Value.ToString();
            // Start and end are each parsed twice: once as yyyy-MM-dd for the date fields, once as
            // HH:mm for the time fields.
            string _startdate = DateTime.Parse(e.ExtraParams[2].Value.ToString()).ToString("yyyy-MM-dd");
            string _enddate = DateTime.Parse(e.ExtraParams[3].Value.ToString()).ToString("yyyy-MM-dd");
            string _starttime = DateTime.Parse(e.ExtraParams[2].Value.ToString()).ToString("HH:mm");
            string _endtime = DateTime.Parse(e.ExtraParams[3].Value.ToString()).ToString("HH:mm");
            string _reminder = e.ExtraParams[4].Value.ToString();

            selColor.Value = e.ExtraParams[5].Value.ToString();// 颜色
            txtRemark.Text = _reminder; //详细内容

            hdnId.Text = _id.ToString(); //编号

            // DeleteEvent later deletes by this value, so deleting depends on an edit having
            // filled it first.
            hdnPID.Text = e.ExtraParams[7].Value.ToString();

            txtTitle.Text = _title; //题目

            startdate.Text = _startdate; //适用起始日期
            enddate.Text = _enddate; //适用结束日期

            tfStart.Value = _starttime;//起始时间
            tfEnd.Value = _endtime;//结束时间

            // Only "0" means a timed event; any other value counts as all-day.
            cbxAllDay.Checked = e.ExtraParams[6].Value.Equals("0") ? false : true;  //是否适用全天

            // For all-day events the time fields are hidden; for timed events their visibility is
            // left as it was.
            if (!e.ExtraParams[6].Value.Equals("0")) //适用全天
            {
                tfEnd.Visible = false;
                tfStart.Visible = false;
            }

            winContent.Show();

        }

        /// <summary>
        /// 移动日程事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MoveEvents(object sender, DirectEventArgs e)
        {
        }

        /// <summary>
        /// 删除日程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DeleteEvent(object sender, DirectEventArgs e)
        {
            string json = hdnJson.Text;
            ALSAREL.Core.Model.WELVALIA_USER_CALENDAR Model = JSON.Deserialize<ALSAREL.Core.Model.WELVALIA_USER_CALENDAR>(json);

            Core.Bussiness.WELVALIA.bllCalendar calendar = new Core.Bussiness.WELVALIA.bllCalendar();
            // The delete is keyed only on hdnPID, and only a return value of exactly 1 counts as
            // success.
            if (calendar.DeleteUserCalendar(hdnPID.Text) == 1)
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");

                // Reloading the store calls MyData_Refresh again, so the calendar shows the state
                // after the delete.
                this.CalendarPanel1.EventStore.Reload();

                this.winContent.Hide();
            }
            else
            {
                // On failure the dialog stays open, so the user can retry.
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }

        /// <summary>
        /// 增加日程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddEvent(object sender, DirectEventArgs e)
        {
            // The admin account returns here with no message, and the dialog stays open.
            if (Component.Tools.DotNetUser.GetUser().UserID == "admin")
            {
                return;
            }
            string json = hdnJson.Text;
            // Every event field except the all-day flag and the times is taken as the client sent
            // it in hdnJson.
            ALSAREL.Core.Model.WELVALIA_USER_CALENDAR Model = JSON.Deserialize<ALSAREL.Core.Model.WELVALIA_USER_CALENDAR>(json);
            // The checkbox is stored as 1 for all-day and 0 for timed.
            Model.IS_ALLDAY = cbxAllDay.Checked ? 1 : 0;
            if (!cbxAllDay.Checked)
            {
                // Times are written only for timed events; TimeSpan.ToString gives hh:mm:ss, so
                // 9:30 becomes "09:30:00".
                Model.START_TIME = tfStart.SelectedTime.ToString();
                Model.END_TIME = tfEnd.SelectedTime.ToString();
            }

            Core.Bussiness.WELVALIA.bllCalendar calendar = new Core.Bussiness.WELVALIA.bllCalendar();
            // The event is saved under the logged-in user's id, and only a return value of 1
            // counts as success.
            if (calendar.SaveUserCalendar(Model, Component.Tools.DotNetUser.GetUser().UserID) == 1)
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");

                this.CalendarPanel1.EventStore.Reload();

                this.winContent.Hide();
            }
            else
            {
                Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }

        }


        /// <summary>
        /// 给日历控件赋值，实现读取数据库里的数据到日历表里 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void MyData_Refresh(object sender, StoreReadDataEventArgs e)
        {
            // The admin account gets an empty calendar because no events are bound.
            if (Component.Tools.DotNetUser.GetUser().UserID == "admin")
            {
                return;
            }
            Core.Bussiness.WELVALIA.bllCalendar calendarBll = new Core.Bussiness.WELVALIA.bllCalendar();

            List<EventModel> eventList = new List<EventModel>();
            eventList = calendarBll.GetUserCalendar(Component.Tools.DotNetUser.GetUser().UserID);
            // The user's events are appended to the store's Events collection, and DataBind sends
            // them to the client.
            CalendarPanel1.EventStore.Events.AddRange(eventList);
            this.CalendarPanel1.EventStore.DataBind();
        }

        /// <summary>
        /// 紧急程度选择初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Store1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // A fixed list bound to the selColor store; each row is a positional array of a colour
            // code, a label and a number.
            this.Store1.DataSource = new object[]
            {
                new object[] {"#7f0000","紧急",  4},
                new object[] {"#306da6","重要",1 },
                new object[] {"#86a723", "一般",2},
                new object[] {"#b6a980","不急",3}

            };
            this.Store1.DataBind();
        }

        /// <summary>
        /// 是否全天
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbxAllDay_Event(object sender, DirectEventArgs e)
        {
            // The time pickers follow the checkbox, matching AddEvent, which reads times only when
            // it is unchecked.
            if (cbxAllDay.Checked)
            {
                tfStart.Hide();
                tfEnd.Hide();
            }
            else
            {
                tfStart.Show();
                tfEnd.Show();
            }
        }
    }
}
