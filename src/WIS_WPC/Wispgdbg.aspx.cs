/*
 * Drives a work-report screen. It loads an order by the code in the CAREID query value, shows its
 * details and process records in three grids, and lets the signed-in user report a finished
 * quantity. Page_Load copies the userinfo cookie into hidden fields and the reporter box. initPage
 * then fills the grids and, through initpg2, the txtCode1 box that ifAllowBg and finish_click read
 * later. finish_click checks the login age and the quantity, saves the report and, on a final
 * process step, closes the batch and the plan, returning an integer status code.
 */
using System;
using System.Data;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using System.Web;
using System.Web.Security;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class Wispgdbg : System.Web.UI.Page
    {
        /// <summary>
        /// _WIS_bg is filled field by field in finish_click and passed to Savebg.
        /// </summary>
        private readonly WIS_bg _WIS_bg = new WIS_bg();
        private readonly WIS_pg _WIS_pg = new WIS_pg();

        //IndexNums类对象
        private IndexNums _IndexNums = new IndexNums();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

                // Cookie values are URL-decoded before use. The reporter box starts with the
                // signed-in user's name, but finish_click uses whatever name the box holds when
                // the report is submitted.
                if (Request.Cookies["userinfo"] != null)
                {
                    HttpCookie cook = Request.Cookies["userinfo"];
                    _userid.Text = HttpUtility.UrlDecode(cook.Values["userid"].ToString());
                    _username.Text = HttpUtility.UrlDecode(cook.Values["username"].ToString());
                    bguser.Text = _username.Text;

                }
                string pg_code = Request.QueryString["CAREID"];
                // A literal "undefined" is treated like a missing code, so the grids load only for
                // a real value.
                if (pg_code != null && pg_code != "undefined")
                {
                    initPage(pg_code);
                }


            }


        }

        /// <summary>
        /// Marked as a direct method, so the client can also call it to load another order without
        /// a full page load.
        /// </summary>
        [DirectMethod]
        public void initPage(string pg_code)
        {
            //生产报工初始化数据
            bllpgdbg _bllpgdbg = new bllpgdbg();

            System.Data.DataTable dt = new System.Data.DataTable();
            dt = _bllpgdbg.getPgByCode(pg_code);
            string pg_id = "";
            // When no order matches, pg_id stays empty and all three grids are still loaded with
            // that empty id.
            if (dt.Rows.Count > 0)
            {
                 pg_id = dt.Rows[0]["pg_id"].ToString();
            }
            initpg1(pg_id);
            initpg2(pg_id);
            initprocess(pg_id);
            pnl.SetTitle("当前状态：待加工");
        }
        /// <summary>
        /// 判断该用户是否允许报工
        /// </summary>
        [DirectMethod]
        public int ifAllowBg()
        {
            bllpgdbg _bllpgdbg = new bllpgdbg();
            // Returns 1 when the lookup on the current order code and user finds any row, else 0;
            // it relies on txtCode1 having been filled by initpg2.
            System.Data.DataTable dtmterial = _bllpgdbg.ifAllowBg(txtCode1.Text, _userid.Text);
            if (dtmterial.Rows.Count > 0)
            {
                return 1;
            }else
            {
                return 0;
            }
        }

        public void initpg1(string pg_id)
        {
            bllpgdbg _bllpgdbg = new bllpgdbg();

            System.Data.DataTable dtmterial = _bllpgdbg.Getwispg_1(pg_id);

            Ext.Net.Store store = this.pplan1.GetStore();
            store.DataSource = dtmterial;
            store.DataBind();
        }

        public void initpg2(string pg_id)
        {
            bllpgdbg _bllpgdbg = new bllpgdbg();

            System.Data.DataTable dtmterial = _bllpgdbg.Getwispg(pg_id);
            
            Ext.Net.Store store = this.GridPanel2.GetStore();
            store.DataSource = dtmterial;
            store.DataBind();
            // This is the only place txtCode1 is set; finish_click and ifAllowBg read the order
            // code back from this box.
            if (dtmterial.Rows.Count > 0)
            {
                txtCode1.Text = dtmterial.Rows[0]["pg_code"].ToString();
            }
        }

        public void initprocess(string pg_id)
        {
            bllpgdbg _bllpgdbg = new bllpgdbg();

            System.Data.DataTable dtmterial = _bllpgdbg.Getwispgdbg_1(pg_id);
           
            Ext.Net.Store store = this.GridPanel1.GetStore();
            store.DataSource = dtmterial;
            store.DataBind();
        }

        [DirectMethod]
        public void btnLogout_Click()
        {
            try
            {
                string userid = _userid.Text;
                // The cookie is overwritten with no value and an expiry one day in the past so the
                // browser drops it. Forms sign-out and Session.Clear then end the server side. Any
                // exception is swallowed and the method returns normally.
                HttpCookie cook = System.Web.HttpContext.Current.Response.Cookies["userinfo"];
                cook.Value = null;
                cook.Expires = System.DateTime.Now.AddDays(-1);//设置cookikes过期时间
                System.Web.HttpContext.Current.Response.Cookies.Add(cook);
                System.Web.Security.FormsAuthentication.SignOut();//登出系统

                //清除当前身份认证信息
                Session.Clear();//清除session
            }
            catch { }
        }

       
        /// <summary>
        /// 点击向MES中更新生产状态为生产完成
        /// </summary>
       /// <returns></returns>
        [DirectMethod]
        public int finish_click()
        {

            bllUserManage _blluserManage = new bllUserManage();
            WELVALIA_USERINFO _userinfo = _blluserManage.GetUser(_userid.Text);


            // A report is refused with -10 when more than ten minutes have passed since the stored
            // LOGIN_DATE. GetUser must find the user, or reading LOGIN_DATE throws.
            DateTime yyy = DateTime.Now;
            DateTime xxx = DateTime.Parse(_userinfo.LOGIN_DATE.ToString());
            TimeSpan span = yyy.Subtract(xxx);//计算差值
            if (span.TotalMinutes>10)
            {
                return -10;
            }

            
            //验证完工数量
            #region 验证完工数量
            bllpgdbg _bllpgdbg = new bllpgdbg();




            // Returns -7 when the code in txtCode1 matches no order. Row 0 of this table supplies
            // the plan, process, material and batch fields set below.
            System.Data.DataTable dt = _bllpgdbg.GetpgidByPgCode(txtCode1.Text.ToString().Trim());
            if (dt.Rows.Count == 0)
            {
                return -7;
            }


            _WIS_bg.bg_code = _IndexNums.CreateIndexNum("BG");   //报工单号
            _WIS_bg.pg_id = Convert.ToInt32(dt.Rows[0]["pg_id"].ToString());   //生产单ID
            System.Data.DataTable dt_userid = _bllpgdbg.Getuserinfo(bguser.Text);
            _WIS_bg.bg_username =bguser.Text;   //报工人名称
            // Getuserinfo must return a row for the name in bguser, otherwise Rows[0] throws.
            _WIS_bg.bg_userid = dt_userid.Rows[0]["user_id"].ToString();   //报工人ID
            _WIS_bg.process_name = dt.Rows[0]["process_name"].ToString();   //工序名
            _WIS_bg.process_code = dt.Rows[0]["process_code"].ToString();   //工序代码
           
            // One timestamp string is used for begin, end and updatepg, so all three carry the
            // same time to the second.
            string dttm = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            
            _WIS_bg.pplan_id = Convert.ToInt32(dt.Rows[0]["pplan_id"].ToString());   //生产计划ID
            _WIS_bg.bg_begin= Convert.ToDateTime(dttm);   //报工开始时间
            _WIS_bg.pplan_code = dt.Rows[0]["pplan_code"].ToString();   //生产计划单号
            _WIS_bg.bg_end = Convert.ToDateTime(dttm);   //报工结束时间

            _WIS_bg.pg_code = txtCode1.Text.ToString().Trim();   //生产单号
            _WIS_bg.pg_material_id = dt.Rows[0]["pg_material_id"].ToString();   //物料ID
            _WIS_bg.pg_material_name = dt.Rows[0]["pg_material_name"].ToString();   //物料名称
            // All quantities start at zero. Only bg_num, plus good_num when the step needs no
            // check, are set from the input below.
            _WIS_bg.good_num = 0;   //合格数量
            _WIS_bg.material_dust = 0;   //材料损耗
            _WIS_bg.process_dust = 0;   //工序损耗
            _WIS_bg.fix_num = 0;   //修复数量
            _WIS_bg.ischecked = 0;   //是否已经报工,默认 0 未报工
            _WIS_bg.batch_code = dt.Rows[0]["batch_code"].ToString();
            _WIS_bg.pg_typeid = Convert.ToInt32(dt.Rows[0]["pg_typeid"].ToString());
           

            // Fetched before the input checks. Its row 0 supplies could_bg_num, the upper limit,
            // and the ischeck flag.
            System.Data.DataTable dttmaster = _bllpgdbg.Getwispgdbg(_WIS_bg.pg_id.ToString(), _WIS_bg.pplan_id.ToString(), _WIS_bg.pg_material_id);
            // The input checks run in this order: empty returns -1, not a number -8, negative -2,
            // zero -3, more than could_bg_num -6. With could_bg_num 5, an input of 6 returns -6
            // and an input of 5 passes.
            if (string.IsNullOrEmpty(bgnum_1.Text))
            {
                return -1;
            }
            else
            {
                if (!ValidateUtil.IsNumber(bgnum_1.Text))
                {
                    return -8;
                }
                
                int bagnum = int.Parse(bgnum_1.Text);
                
                int dtBom = int.Parse(dttmaster.Rows[0]["could_bg_num"].ToString());
                if (bagnum < 0)
                {
                    return -2;
                }
                else if (bagnum == 0)
                {
                    return -3;
                }
                else if (bagnum > dtBom)
                {
                    return -6;
                }
                string ische = "0";
                // The order's status is updated before Savebg, so this update stands even if a
                // later step fails.
                _bllpgdbg.updatepg(_WIS_bg.pg_id.ToString(), ische, dttm);
                pnl.SetTitle("当前状态：待加工");
                //定义是否工序报工
                int ischeck = int.Parse(dttmaster.Rows[0]["ischeck"].ToString());
                // ischeck 1 saves only bg_num and leaves ischecked and good_num at 0. Any other
                // value marks the report checked and counts the whole quantity as good.
                if (ischeck == 1)
                {
                    _WIS_bg.bg_num = bagnum;

                }
                else
                {
                    _WIS_bg.ischecked = 1;
                    _WIS_bg.bg_num = bagnum;
                    
                    _WIS_bg.good_num = bagnum;
                }
                //进行报工操作
                 _bllpgdbg.Savebg(_WIS_bg);
                bgnum_1.Text = "";
                // Clears the quantity box and reloads the process grid so the new report appears.
                initprocess(_WIS_bg.pg_id.ToString());
                //最后报工工序报工完毕后
                if (ischeck == 0)
                {
                    // Completion runs only for unchecked reports on the batch's last process. The
                    // batch is closed when ifCompleteBatch holds, and the plan is closed when all
                    // three plan checks hold. -4 and -5 report a failed close, but the report
                    // itself is already saved.
                    if (_bllpgdbg.isLastProcess(_WIS_bg.batch_code, _WIS_bg.process_code))
                    {
                        if(_bllpgdbg.ifCompleteBatch(_WIS_bg.batch_code))
                        {
                            if (!(_bllpgdbg.setBatchComplete(_WIS_bg.batch_code) > 0))
                            {
                                return -4;
                            }
                            if (_bllpgdbg.ifCompletePplan(_WIS_bg.pplan_id.ToString()) && _bllpgdbg.ifFixComplete(_WIS_bg.pplan_id.ToString()) && _bllpgdbg.ifFixAllPg(_WIS_bg.pplan_id.ToString()))
                                {
                                    
                                    if (!(_bllpgdbg.setPplanComplete(_WIS_bg.pplan_id.ToString()) > 0))
                                    {
                                        return -5;
                                    }
                                }
                        }
                    }
                }

                // A return of 1 also covers the cases where the batch or the plan is not yet
                // complete.
                return 1;
            }
            #endregion
        }
    }
}
