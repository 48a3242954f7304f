/*
 * Code-behind for assigning part of a production task to a worker and, optionally, a device. The
 * grids in the two selection windows are filled by BindZPuser and BindZPeams. btnSave_Click checks
 * the requested quantity against the query-string figures and reads the plan material and plan
 * code that WisEditTaskDispatching stored in Session. It then inserts a new dispatch record with
 * the next id and code.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// WisEditTaskDetail 的摘要说明
    /// </summary>
    public partial class WisEditTaskDetail : PageBase
    {
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        /// <summary>
        /// Static, so one lock object is shared by all requests in the application. It serialises
        /// reading the latest dispatch id and code and inserting the new record, so two concurrent
        /// saves in this process cannot take the same numbers.
        /// </summary>
        private static readonly object _pgLock = new object();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 指派人员列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BindZPuser(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllTaskDispatching.GetZPuserInfo();            
            Store store1 = this.gpnlZPuser.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }
      
        /// <summary>
        /// 指派设备列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BindZPeams(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = _bllTaskDispatching.GetZPeamsInfo();
            Store store1 = this.gpnlZPeams.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }
        /// <summary>
        /// 保存指派
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            //已有任单数量
            string pplannum = Request.QueryString["pplannum"].ToString();
            //剩余量
            string singlenumold = Request.QueryString["singlenumold"].ToString();
            string PROCESSID = Request.QueryString["PROCESSID"].ToString();



            // Quantity and worker name are required; the device is not checked. The save is
            // rejected when pplannum minus singlenumold is less than the new quantity. For
            // example, pplannum 100 and singlenumold 40 leave 60, so 60 is accepted and 61 is not.
            // All three values go through int.Parse and throw on non-numeric input.
            if (this.tfdSingleNumNew.Text.Equals("") || this.tfdZPuser.Text.Equals(""))
            { ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>指派数量与人员不可为空！</font>"); }
            //派单不可大于剩余
            else if (int.Parse(pplannum) - int.Parse(singlenumold) < int.Parse(this.tfdSingleNumNew.Text))
            { ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='green'>派工数量大于剩余数量！</font>"); }
            else
            {

                bllBomVersin _bllBomVersins = new bllBomVersin();
                //获取生产计划编码 物料
                string jhmaterialid = System.Convert.ToString(Session["jhmaterialid"]);
                // Both Session values are written by WisEditTaskDispatching when it loads its task
                // list. Convert.ToString turns a missing value into an empty string.
                string pplancode = System.Convert.ToString(Session["pplancode"]);
                //当前登录人员
                string UserID = new LoginUserInfo().UserID;
                // The current user must have a row in the user lookup, because Rows[0] is read.
                DataTable dts = _bllBomVersins.GetUserName(UserID);
                string UserName = dts.Rows[0]["USER_NAME"].ToString();
                //获取生产计划id
                DataTable pg = _bllTaskDispatching.GetpgitemDetailInfo(jhmaterialid, pplancode,PROCESSID);

                //获取派工id及派工单编码
                lock (_pgLock)
                {
                // Returns the current highest dispatch id; the new record uses that value plus
                // one.
                DataTable pgid = _bllTaskDispatching.Getwispgid();
                DataTable pgcode = _bllTaskDispatching.Getwispgcode();
                int TIDS = int.Parse(pgid.Rows[0]["pg_id"].ToString());
                string TASK_CODES = pgcode.Rows[0]["pg_code"].ToString();
                // The first two characters are taken as a prefix, and the rest is parsed as an
                // integer, incremented and prefixed with PG again. For example, PG105 gives 105,
                // then 106, and so PG106.
                TASK_CODES = TASK_CODES.Substring(2, TASK_CODES.Length - 2);
                TASK_CODES = System.Convert.ToString("PG" + (int.Parse(TASK_CODES) + 1).ToString());


                WIS_pg _model = new WIS_pg();
                _model.pg_id = TIDS + 1;
                _model.pg_code = TASK_CODES;
                // The plan lookup must have returned a row for this material, plan code and
                // process, or Rows[0] throws.
                _model.pplan_id = int.Parse(pg.Rows[0]["pplan_id"].ToString());
                _model.pg_typeid = 1;
                _model.check_id = 1;
                _model.check_code = null;
                _model.oldpg_code = null;

                //待指派的量
                _model.pg_num = int.Parse(this.tfdSingleNumNew.Text);
                _model.pg_user_id = UserID;
                _model.pg_username = UserName;
                _model.bg_userid = this.tfdZPuserId.Text;
                _model.bg_username = this.tfdZPuser.Text;
                _model.pg_device_id = this.tfdZPeamsId.Text;
                _model.pg_device_name = this.tfdZPeams.Text;
                _model.pg_time = DateTime.Now;
                _model.pg_typeid = 0;


                // A result of -1 from the insert means failure; anything else counts as success.
                if (_bllTaskDispatching.Addwispg(_model) != -1)
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>派工成功！</font>");
                   
                }
                else
                {
                    ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>派工失败！</font>");
                }
                }

            }
        }

    }
}
