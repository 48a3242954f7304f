/*
 * Drives three task-dispatching grids: plans matching typeid 2 and pgtypeid 0, submissions within
 * a date range, and plans with pgtypeid 1 filtered by release date. Each grid has a load method,
 * which runs on the first request, and a store-read handler that reruns it on refresh.
 * Client-called direct methods delete a dispatch record unless work has been reported against it,
 * put that report count into a hidden field, or change a plan's status before reloading the
 * affected stores.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using System.Web.Services;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using System.Security.Policy;

namespace ALSAREL.Site.WIS
{
    public partial class WisTaskDispatchingTest : PageBase
    {
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                dfEnd.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                //将默认时间设定为“本月1日” 
                dfStart.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
                // The third grid's range defaults to the last 20 days up to today.
                dfStart1.Text = DateTime.Now.AddDays(-20).ToString("yyyy-MM-dd");
                dfEnd1.Text = DateTime.Now.ToString("yyyy-MM-dd");

                InitgpTask1();
                InitgpTaskSubmit1();
                InitypgPlan();
            } 
        } 
        #region 刷新
        protected void InitgpTask1()
        {
            // The filter is passed as condition text to GetTaskPPlanInfo, and this grid always
            // uses the fixed typeid 2 and pgtypeid 0 values.
            string time = "and a.typeid = 2 and a.pgtypeid = 0";
            DataTable logList = _bllTaskDispatching.GetTaskPPlanInfo(time);
            Store store = this.gpTask.GetStore();
            store.DataSource = logList;
            store.DataBind();
        }
        protected void InitgpTask(object sender, StoreReadDataEventArgs e)
        {
            InitgpTask1();
        }
        protected void InitgpTaskSubmit1()
        {
            string Start_time = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            // The end bound is the end date at 23:59:59, so records from the whole final day are
            // included. Both fields must hold parseable dates.
            string End_time = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");
           DataTable logList = _bllTaskDispatching.GetTaskPPlanInfo_2ByTime(Start_time, End_time);
            Store store = this.gpTaskSubmit.GetStore();
            store.DataSource = logList;
            store.DataBind();
        }
        protected void InitgpTaskSubmit(object sender, StoreReadDataEventArgs e)
        {
            InitgpTaskSubmit1();
        }

        protected void InitypgPlan()
        {
            string time = "and a.pgtypeid = 1";
            // A field reading 0001-01-01, the text of DateTime.MinValue, adds no bound. Style 23
            // formats releasedate as yyyy-mm-dd, so the string comparison follows date order, and
            // both ends are inclusive.
            if(this.dfStart1.Text != "0001-01-01")
            {
                DateTime t1 = DateTime.Parse(this.dfStart1.Text);
                string Start_time = t1.ToString("yyyy-MM-dd");
                time = time + " and convert(varchar(100),a.releasedate, 23)>='" + Start_time + "' ";
            }
            if (this.dfEnd1.Text != "0001-01-01")
            {
                DateTime t2 = DateTime.Parse(this.dfEnd1.Text);
                string End_time = t2.ToString("yyyy-MM-dd");
                time = time + " and convert(varchar(100),a.releasedate, 23)<='" + End_time + "' ";
            }
            DataTable logList = _bllTaskDispatching.GetTaskPPlanInfo(time);
            Store store = this.InitpgTask1.GetStore();
            store.DataSource = logList;
            store.DataBind();
        }
        protected void InitypgPlan(object sender, StoreReadDataEventArgs e)
        {
            InitypgPlan();
        }
        [DirectMethod]
        public void deleteTaskSubmit(string pg_code, string pgid)
        {
            int pgid1 = int.Parse(pgid);
            // Any row from ifExitPplanId for this pgid blocks the delete with an alert. Only with
            // zero rows is the record removed by pg_code and the ypg store reloaded.
            DataTable dt = _bllTaskDispatching.ifExitPplanId(pgid1);
            if (dt.Rows.Count == 0)
            {
                if (_bllTaskDispatching.delete(pg_code) > 0)
                {
                    this.ypg.Reload();
                    X.Msg.Alert("提示", "恭喜，删除成功！").Show();
                }
                else
                {
                    X.Msg.Alert("提示", "删除失败！").Show();
                }
            }
            else
            {
                X.Msg.Alert("提示", "已报工，不可删除").Show();
            }
        }
        #endregion

        #region 判断该工序是否有报工
        [DirectMethod]
        public void isInWorking(string pgid)
        {
            int pgid1 = int.Parse(pgid);
            DataTable dt = _bllTaskDispatching.ifExitPplanId(pgid1);
            var i = dt.Rows.Count;
            // The row count goes into the hidden bgnum_1 field for the client to read, for example
            // 0 when nothing has been reported.
            this.bgnum_1.Text = i.ToString();
        }
        #endregion
        #region 设置计划
        [DirectMethod]
        public void plantype(string pplan_id, string jh_material_id)
        {
            _bllTaskDispatching.updateplantype (pplan_id, jh_material_id);
            // Both plan stores are reloaded, so the grids show the changed status before the alert
            // appears.
            this.dpg.Reload();
            this.ypgplan.Reload();
            X.Msg.Alert("提示", "恭喜，设置成功！").Show();
        }
        #endregion
        #region 下发计划
        [DirectMethod]
        public void plantype_1(string pplan_id, string jh_material_id)
        {
            _bllTaskDispatching.updateplantype_1(pplan_id, jh_material_id);
            // Same reload as plantype, this time after updateplantype_1.
            this.dpg.Reload();
            this.ypgplan.Reload();
            X.Msg.Alert("提示", "恭喜，设置成功！").Show();
        }
        #endregion
    }

}
