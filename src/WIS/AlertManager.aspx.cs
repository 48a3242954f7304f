/*
 * Fills two grids of alert handling records: Store1 with the pending items for the logged-in user,
 * looked up by user name and number, and Store2 with the handled items from bllAlertop. Both
 * binders are store read handlers, so they run whenever a grid asks for data, not in Page_Load.
 * Before the handled list is bound, a readable duration column is built from its stored minute
 * count.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Site.UserControls;

namespace ALSAREL.Site.WIS
{
    public partial class AlertManager : PageBase
    {
        bllAlertop _bllAlertop = new bllAlertop();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 待处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bindUnmanaged(object sender, StoreReadDataEventArgs e)
        {
            string username = new LoginUserInfo().UserName;
            string usernum = new LoginUserInfo().UserNum;
            // A null table leaves Store1 unbound, so the grid keeps whatever it already showed.
            DataTable dt = _bllAlertop.getUnmanagedList(username, usernum);//待处理
            if (dt != null)
            {
                this.Store1.DataSource = dt;
                this.Store1.DataBind();
            }
        }
        /// <summary>
        /// 已处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bindManaged(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllAlertop.getManagedList();//已处理
            if (dt != null)
            {
                //转换时间
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["dispos_num"] != System.DBNull.Value)
                    {
                        // dispos_num holds whole minutes, as AlertStatusSet stores it, and is
                        // split into days, hours and leftover minutes. For 1500, days is 1, hours
                        // is (1500-1440)/60 = 1 and minutes is 0, which gives "1天1小时0分钟".
                        int temp_int = int.Parse(dt.Rows[i]["dispos_num"].ToString());
                        int days_temp = temp_int / 1440;
                        int hours_int = (temp_int - days_temp * 60 * 24) / 60;
                        int minutes_integer = temp_int - days_temp * 24 * 60 - hours_int * 60;
                        // The largest non-zero unit picks the format, so leading zero units are
                        // dropped: 75 gives hours and minutes, and 40 gives minutes only. A row
                        // whose dispos_num is null keeps its dispos_num_str unchanged.
                        if (days_temp > 0)
                        {
                            dt.Rows[i]["dispos_num_str"] = days_temp.ToString() + "天" + hours_int.ToString() + "小时" + minutes_integer.ToString() + "分钟";
                        }
                        else if (hours_int > 0)
                        {
                            dt.Rows[i]["dispos_num_str"] =  hours_int.ToString() + "小时" + minutes_integer.ToString() + "分钟";
                        }
                        else
                        {
                            dt.Rows[i]["dispos_num_str"] = minutes_integer.ToString() + "分钟";
                        }
                    }
                }
                this.Store2.DataSource = dt;
                this.Store2.DataBind();
            }
        }
    }
}
