/*
 * Handles the events of a personal calendar panel. Clicks and range selections open the edit
 * window with the dates filled in, and editing an event loads all its values into the form. Save
 * and delete act on the record in the hidden JSON field through bllCalendar, then reload the
 * panel's event store. The all-day checkbox decides whether the time fields are shown and whether
 * times are stored. MyData_Refresh supplies the logged-in user's events, and Store1_ReadData
 * supplies the fixed colour choices for the colour combo.
 */
using System;
using System.Collections.Generic;

using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Component.Tools.DotNetUI;


namespace ALSAREL.Site.SiteManagement.WorkCalendar
{
    public partial class MyCalendar : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
        }

        public void dayclick(object sender, DirectEventArgs e)
        {
            this.winContent.Title = "添加新日程：单日日程";

            string[] dates;
            // The clicked date arrives as a date-time with a T separator. The part before T is
            // used as both start and end, making a single-day entry.
            dates = e.ExtraParams[0].Value.ToString().Split('T');

            this.startdate.Text = dates[0];
            this.enddate.Text = dates[0];

            this.winContent.Show();
        }

        public void rangeSelect(object sender, DirectEventArgs e)
        {
            this.winContent.Title = "添加新日程";

            // The selection text must contain at least two dates and two times, or the index
            // lookups below throw.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"\d{4}\-\d{2}\-\d{2}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Regex re1 = new System.Text.RegularExpressions.Regex(@"\d{2}\:\d{2}\:\d{2}", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            System.Text.RegularExpressions.MatchCollection matches = re.Matches(e.ExtraParams[0].Value.ToString());
            System.Text.RegularExpressions.MatchCollection matches1 = re1.Matches(e.ExtraParams[0].Value.ToString());

            // Differing times mean a timed selection: its times fill the time fields and all-day
            // is cleared. Equal times, such as both 00:00:00, leave the time fields unchanged.
            if (matches1[0].Value.ToString() != matches1[1].Value.ToString())
            {
                DateTime dstart = DateTime.Parse(matches[0].Value.ToString() + " " + matches1[0].Value.ToString());
                DateTime dend = DateTime.Parse(matches[1].Value.ToString() + " " + matches1[1].Value.ToString());

                this.tfStart.SelectedTime = new TimeSpan(dstart.Hour, dstart.Minute, dstart.Second);
                this.tfEnd.SelectedTime = new TimeSpan(dend.Hour, dend.Minute, dend.Second);

                this.cbxAllDay.SetValue(false);
                this.tfStart.Show();
                this.tfEnd.Show();
            }

            string param0 = matches[0].Value.ToString();
            string param1 = matches[1].Value.ToString();
           
            this.startdate.Text = param0;
            this.enddate.Text = param1;

            

            this.winContent.Show();
        }


        public void editEvents(object sender, DirectEventArgs e)
        {
            EventModel evt = new EventModel();

            this.winContent.Title = "修改日程";

            // Extra parameters are read by position: 0 id, 1 title, 2 start, 3 end, 4 remark, 5
            // colour, 6 all-day flag, 7 P_ID. A non-numeric id makes the parse throw.
            int id = Int32.Parse(e.ExtraParams[0].Value.ToString());
            string title = e.ExtraParams[1].Value.ToString();
            string startdate = DateTime.Parse(e.ExtraParams[2].Value.ToString()).ToString("yyyy-MM-dd");
            string enddate = DateTime.Parse(e.ExtraParams[3].Value.ToString()).ToString("yyyy-MM-dd");
            string starttime = DateTime.Parse(e.ExtraParams[2].Value.ToString()).ToString("HH:mm");
            string endtime = DateTime.Parse(e.ExtraParams[3].Value.ToString()).ToString("HH:mm");
            string remark = e.ExtraParams[4].Value.ToString();

            this.selColor.Value = e.ExtraParams[5].Value.ToString();
            this.txtRemark.Text = remark;
            this.hdnId.Text = id.ToString();
            this.hdnPID.Text = e.ExtraParams[7].Value.ToString();
            this.txtTitle.Text = title;
            this.startdate.Text = startdate;
            this.enddate.Text = enddate;
            this.tfStart.Value = starttime;
            this.tfEnd.Value = endtime;
            // Any all-day value other than "0" counts as all-day, and in that case both time
            // fields are hidden below.
            this.cbxAllDay.Checked = e.ExtraParams[6].Value.Equals("0") ? false : true;

            if (!e.ExtraParams[6].Value.Equals("0"))
            {
                this.tfEnd.Visible = false;
                this.tfStart.Visible = false;
            }

            this.winContent.Show();
        }

        public void MoveEvents(object sender, DirectEventArgs e)
        {
           
        }


        public void DeleteEvent(object sender, DirectEventArgs e)
        {          
            string strJson = this.hdnJson.Text;

            // The record comes from the JSON in hdnJson, not from the form fields. Only its P_ID
            // is passed to the delete.
            WELVALIA_USER_CALENDAR _model = Ext.Net.JSON.Deserialize<WELVALIA_USER_CALENDAR>(strJson);
            bllCalendar _bll = new bllCalendar();

            int intresult = _bll.DeleteUserCalendar(_model.P_ID);

            this.CalendarPanel1.EventStore.Reload();
            this.winContent.Hide();
        }

   

        public void AddEvent(object sender, DirectEventArgs e)
        {
            string strJson = this.hdnJson.Text;

            WELVALIA_USER_CALENDAR _model = Ext.Net.JSON.Deserialize<WELVALIA_USER_CALENDAR>(strJson);

            // IS_ALLDAY stores the checkbox as 1 or 0. Times are overwritten only for timed
            // events, written as TimeSpan text such as 09:30:00.
            _model.IS_ALLDAY = this.cbxAllDay.Checked ? 1 : 0;

            if (!this.cbxAllDay.Checked)
            {
                _model.START_TIME = this.tfStart.SelectedTime.ToString();
                _model.END_TIME = this.tfEnd.SelectedTime.ToString();
            }

            bllCalendar _calendar = new bllCalendar();

            // Only a return value of exactly 1 counts as saved. Any other value keeps the window
            // open and shows the failure message.
            if (_calendar.SaveUserCalendar(_model, new PageBase.LoginUserInfo().UserID) == 1)
            {
                this.CalendarPanel1.EventStore.Reload();
                this.winContent.Hide();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        protected void MyData_Refresh(object sender, StoreReadDataEventArgs e)
        {
            bllCalendar _calendar = new bllCalendar();

            List<EventModel> e1 = new List<EventModel>();

            e1 = _calendar.GetUserCalendar(new PageBase.LoginUserInfo().UserID);

            // The logged-in user's events are added to the event store's list before it is bound.
            this.CalendarPanel1.EventStore.Events.AddRange(e1);
            this.CalendarPanel1.EventStore.DataBind();
        }

        protected void Store1_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Each row holds a colour code, a label and a numeric id, in that order.
            object[] data = new object[]  {
            new object[] { "#306DA6", "重要", 1 },
            new object[] { "#86A723", "紧急", 2 },
            new object[] { "#B6A980", "一般", 3 },
            new object[] { "#7F0000", "不急", 4 }
        };

            this.Store1.DataSource = data;
            this.Store1.DataBind();
        }

        protected void cbxAllDay_Event(object sender, DirectEventArgs e)
        {
            // When checked, both time fields are hidden; when unchecked, they are shown. AddEvent
            // reads the same checkbox to decide whether times are saved.
            if (this.cbxAllDay.Checked == true)
            {
                this.tfStart.Hide();
                this.tfEnd.Hide();
            }
            else
            {
                this.tfStart.Show();
                this.tfEnd.Show();
            }
        }
    }
}
