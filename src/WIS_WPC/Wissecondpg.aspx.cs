/*
 * Loads the signed-in user on every request and, on a full page load, fills two Ext.Net grids:
 * pgdinfo from Getwissecondpg and gpTaskSubmit from GetTaskPPlanInfo_1, filtered by the user and
 * the date fields. The store refresh handlers rerun the same queries. The client calls save_click
 * with a JSON array of rows. Using the page's quantity, id and plan fields, it either updates the
 * existing work order (updatepg_1) or saves one new order per row (Savepg) and records the
 * remaining quantity on the original (updatepg_2).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ALSAREL.Core.Bussiness;
using System.Data.SqlClient;
using ALSAREL.Core.Model;
using System.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetCode;
using System.Web.UI.WebControls;
using Ext.Net;
using Microsoft.Win32;

namespace ALSAREL.Site.WIS_WPC
{
    /// <summary>
    /// 生产单下达-生产工单下达单据页面
    /// </summary>
    public partial class Wissecondpg : System.Web.UI.Page
    {
        private bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        private bllpgdbg _bllpgdbg = new bllpgdbg();
        //记录当前登录用户信息
        protected string userid;
        /// <summary>
        /// These are set in Page_Load on every request, including Ajax requests, so the
        /// DirectMethod and the store handlers can read them.
        /// </summary>
        protected string usernum;
        protected string username;
        protected string deptid;

        protected void Page_Load(object sender, EventArgs e)
        {
            DotNetUser user = DotNetUser.GetUser();
            userid = user.UserID;
            usernum = user.UserNum;
            username = user.UserName;
            // Only a full load binds the grids and sets the default dates, so Ajax calls do not
            // overwrite values the user has edited.
            if (!X.IsAjaxRequest)
            {

                Wisbg();


                dfEnd.Text = string.Format("{0:yyyy-MM-dd}", System.DateTime.Now);
                // The format writes a literal 01 as the day, so the range starts on the first of
                // the current month and ends today.
                dfStart.Text = string.Format("{0:yyyy-MM-01}", System.DateTime.Now);


                // The handler ignores its arguments, so nulls are enough here.
                InitgpTaskSubmit(null, null);


            }
        }

        //ext refresh
        protected void Wisbg(object sender, StoreReadDataEventArgs e)
        {
            Wisbg();
        }
        protected void Wisbg()
        {
            bllbg _bgbg = new bllbg();

            Ext.Net.Store store2 = this.pgdinfo.GetStore();
            DataTable dt = _bgbg.Getwissecondpg(userid);
            store2.DataSource = dt;
            store2.DataBind();
        }
        [DirectMethod]
        public void save_click(string Values)
        {
            string param = Values;
            // A null or empty payload, or an empty array, returns without saving anything.
            if (string.IsNullOrEmpty(param)) return;
            Dictionary<string, string>[] dict = JSON.Deserialize<Dictionary<string, string>[]>(param);
            if (dict.Count() == 0) return;
            foreach (var item in dict)
            {
                WIS_pg _pg = new WIS_pg();
                string time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (item.ContainsKey("bg_username"))
                {
                    // Only the first row is read, so the user name must match at least one row.
                    DataTable dt4 = _bllTaskDispatching.Getwisuserinfo(item["bg_username"]);

                    _pg.bg_userid = dt4.Rows[0]["user_id"].ToString();
                    _pg.bg_user_num = dt4.Rows[0]["user_num"].ToString();
                    _pg.bg_username = item["bg_username"];
                }
                if (item.ContainsKey("pg_devicename"))
                {
                    DataTable dt5 = _bllTaskDispatching.Getwisdeviceinfo(item["pg_devicename"]);
                    _pg.pg_device_id = dt5.Rows[0]["P_ID"].ToString();
                    _pg.pg_device_no = dt5.Rows[0]["DEVICE_NO"].ToString();
                    _pg.pg_device_name = item["pg_devicename"];
                }
                _pg.pg_num = Convert.ToInt32(_pgnum.Text);
                _pg.pg_id = int.Parse(_pgid.Text);
                _pg.pg_time = Convert.ToDateTime(time);

                int opgnum = int.Parse(_opgnum.Text);
                //获取该批生产工单的总数
                if (int.Parse(_pgnum.Text) == opgnum)
                {
                    _bllTaskDispatching.updatepg_1(_pg);
                    break;
                }
                else if (int.Parse(_pgnum.Text) < opgnum)
                {
                    _pg.process_code = item["process_code"];
                    _pg.process_name = item["process_name"];
                    if (item.ContainsKey("process_dscr"))
                    {
                        _pg.process_dscr = item["process_dscr"];
                    }
                    _pg.hour = double.Parse(item["hour"]);


                    if (item.ContainsKey("hourunit"))
                    {
                        // Converts the entered time to seconds. For example, 1.5 小时 gives 5400 and
                        // 90 分钟 also gives 5400. Any other unit leaves standhour at its default.
                        // Convert.ToInt32 rounds halves to even.
                        switch (item["hourunit"])
                        {
                            case "小时":
                                _pg.standhour = Convert.ToInt32(_pg.hour * 3600);
                                break;
                            case "分钟":
                                _pg.standhour = Convert.ToInt32(_pg.hour * 60);
                                break;
                            case "秒":
                                _pg.standhour = Convert.ToInt32(_pg.hour);
                                break;
                        }
                        _pg.hourunit = item["hourunit"];
                    }
                    // Only the exact value 是 counts as yes (1); any other text becomes 0.
                    _pg.ischeck = item["ischeck"] == "是" ? 1 : 0;
                    _pg.isprepare = item["isprepare"] == "是" ? 1 : 0;


                    _pg.dept_name = item["dept_name"];
                    _pg.dept_id = item["dept_id"];
                    _pg.pplan_id = Convert.ToInt32(pplanid.Text);
                    _pg.pplan_code = _pplan_code.Text;
                    _pg.jh_material_id = _jh_material_id.Text;
                    _pg.jh_material_name = _jh_material_name.Text;

                    _pg.bomver_id = _bomver_id.Text;
                    _pg.pg_material_id = _pg_material_id.Text;
                    _pg.pg_material_name = _pg_material_name.Text;
                    _pg.version = _version.Text;

                    _pg.pg_typeid = 1;
                    _pg.pgtype = 0;
                    _pg.pg_user_id = userid;
                    _pg.pg_user_num = usernum;
                    _pg.pg_username = username;

                    // int.Parse throws FormatException if a row sends a non-numeric id or
                    // quantity.
                    _pg.probill_id = int.Parse(item["probill_id"]);
                    _pg.pplan_num1 = int.Parse(item["pplan_num1"]);

                    _bllTaskDispatching.Savepg(_pg);
                    // Before updatepg_2 runs, pg_id is set back to the page's id and pg_num is set
                    // to the quantity left over. For example, 10 − 4 gives 6.
                    _pg.pg_id = int.Parse(_pgid.Text);
                    _pg.pg_num = opgnum - int.Parse(_pgnum.Text);

                    _bllTaskDispatching.updatepg_2(_pg);
                }
            }

            return;
        }

        #region 分页查询
        /// <summary>
        /// 根据ExtJS控件参数初始化待审核生产工单
        /// </summary>
        protected void InitgpTaskSubmit1()
        {
            // DateTime.Parse throws if the field is empty or unparsable. A value equal to
            // DateTime.MinValue is passed to the query as an empty string.
            DateTime s1 = DateTime.Parse(dfStart.Text);
            string date1 = s1.ToString("yyyy-MM-dd");
            if (date1 == "0001-01-01")
            {
                date1 = "";
            }

            DateTime s2 = DateTime.Parse(dfEnd.Text);
            string date2 = s2.ToString("yyyy-MM-dd");
            if (date2 == "0001-01-01")
            {
                date2 = "";
            }

            DataTable _dtPPlan1 = new DataTable();

            _dtPPlan1 = _bllTaskDispatching.GetTaskPPlanInfo_1(userid, date1,date2);


            Ext.Net.Store store = this.gpTaskSubmit.GetStore();
            store.DataSource = _dtPPlan1;
            store.DataBind();
        }
        //rescher reload for ext
        protected void InitgpTaskSubmit(object sender, StoreReadDataEventArgs e)
        {
            // Lets the Ext.Net store's read event reload the grid with the current date range.
            InitgpTaskSubmit1();
        }
        #endregion
    }
}
