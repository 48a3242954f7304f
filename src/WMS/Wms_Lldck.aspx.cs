/*
 * Serves two grids of outbound slips. gpnl lists slips filtered by the txtCode1 text and two
 * optional dates through FindAllByPG. gpnl1 passes a required start range, an optional end range
 * and the logged-in user's id to FindCKByDate. Both grids are bound on the first full load, and
 * each can be refreshed by its store read handler or by a client direct call. The start range
 * defaults to the first of the month through today.
 */
using ALSAREL.Core.Model;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness.WMS;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_Lldck : System.Web.UI.Page
    {
        Core.Bussiness.WMS.bllwms_rkstorage _bllwms_rkstorage = new Core.Bussiness.WMS.bllwms_rkstorage();
        bllStorage _bllstorage = new bllStorage();
        public string pg_id;
        public string pg_time;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                dfStart1.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
                dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                  // The start dates are set before GetloadData runs because it parses them
                  // unchecked.
                  GetPgData();
                  GetloadData();
            }
        }

        protected void Initllck_1(object sender, StoreReadDataEventArgs e) {
            GetPgData();
        }

        [DirectMethod]
        public void GetPgData() {
            string bjd_id = txtCode1.Text;
            string time;
            // An empty date, or one that parses to the minimum DateTime, is sent as an empty
            // string rather than a date.
            if (!string.IsNullOrEmpty(dfEnd3.Text))
            {
                time = DateTime.Parse(dfEnd3.Text).ToString("yyyy-MM-dd");
                if (time == "0001-01-01")
                {
                    time = "";
                }
            }
            else
                time = "";
            string start;
            if (!string.IsNullOrEmpty(dfEnd4.Text))
            {
                start = DateTime.Parse(dfEnd4.Text).ToString("yyyy-MM-dd");
                if (start == "0001-01-01")
                {
                    start = "";
                }
            }
            else
                start = "";
         
          Core.Bussiness.WMS.bllwms_ckstorage _bllwms_ckstorage = new Core.Bussiness.WMS.bllwms_ckstorage();
            DataTable dt = _bllwms_ckstorage.FindAllByPG(bjd_id, time, start);
               Store Store = gpnl.GetStore();
               Store.DataSource = dt;
               Store.DataBind();
       
        }

        protected void Initllck(object sender, StoreReadDataEventArgs e) {
            GetloadData();
        }

        [DirectMethod]
        public void GetloadData()
        {
            // Both start range fields are parsed without checks, so they must hold valid dates.
            string StartTimeBegin = DateTime.Parse(dfStart1.Text).ToString("yyyy-MM-dd");
             // The range end gets 23:59:59 so the whole final day is included.
             string StartTimeEnd = DateTime.Parse(dfStart2.Text).ToString("yyyy-MM-dd 23:59:59");
             string EndTimeBegin;
             if (!string.IsNullOrEmpty(dfEnd1.Text))
             {
                 DateTime time = DateTime.Parse(dfEnd1.Text);
                 EndTimeBegin = time.ToString("yyyy-MM-dd");
                 if (EndTimeBegin == "0001-01-01")
                     EndTimeBegin = "";
             }
             else
                 EndTimeBegin = "";
             string EndTimeEnd;
             if (!string.IsNullOrEmpty(dfEnd2.Text))
             {
                 DateTime time = DateTime.Parse(dfEnd2.Text);
                 EndTimeEnd = time.ToString("yyyy-MM-dd 23:59:59");
                 // The minimum-date check compares against the time-suffixed text, because the
                 // format here adds 23:59:59.
                 if (EndTimeEnd == "0001-01-01 23:59:59")
                     EndTimeEnd = "";
             }
             else
                 EndTimeEnd = "";

             // The logged-in user's id is passed to the date query along with the four bounds.
             var userid = new PageBase.LoginUserInfo().UserID;
             Core.Bussiness.WMS.bllwms_ckstorage b= new Core.Bussiness.WMS.bllwms_ckstorage();
             DataTable dt = b.FindCKByDate(StartTimeBegin, StartTimeEnd, EndTimeBegin, EndTimeEnd, userid);
               Store Store = gpnl1.GetStore();
               Store.DataSource = dt;
               Store.DataBind();
        }
     }
}
