/*
 * Code-behind for a dispatch page that turns the production plan named by the planid query value
 * into work orders and a material requisition. The two store handlers fill the plan detail grid
 * and the process grid. The process grid is filled only once the bomver_id hidden field has a
 * value. save_click receives the header fields and grid rows as JSON and saves one WIS_pg per row
 * under a shared batch code. It then updates the plan status, writes a requisition header with one
 * line per BOM component, and posts a notice to users. Lookups read the first row of each returned
 * table, so names and ids sent from the client must match records.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WIS
{
    public partial class TaskAssignmentTest : PageBase
    {
        #region 变量
        /// <summary>
        /// Business objects are created with the page, so each request gets its own instances.
        /// </summary>
        private bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        bllbombill _bllbombill = new bllbombill();
        /// <summary>
        /// These are filled from the current login only on the first, non-Ajax load; DirectMethod
        /// and store calls leave them null.
        /// </summary>
        public string userid;
        public string usernum;
        public string username;
        public string bomver_id_2;
        public string bomverid_1;
        public string num_1;
        public string hlevel_1;
        public string ver_1;
        DataTable dtmaterialid;
        bllApplyMaterial _bllApplyMaterial = new bllApplyMaterial();
        #endregion

        #region 加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ext.NET Ajax callbacks skip this block, so the user fields are set only when the
            // page first renders.
            if (!X.IsAjaxRequest)
            {
                //获取计划单ID
                string planid = Request.QueryString["planid"];
                //获取当前登录人

                userid = new LoginUserInfo().UserID;
                usernum = new LoginUserInfo().UserNum;
                username = new LoginUserInfo().UserName;

            } 
        }
        #endregion
        #region 生产计划列表初始化
        protected void InitTaskDetail(object sender, StoreReadDataEventArgs e)
        {
            //获取计划单ID
            string planid = Request.QueryString["planid"];
            // Rows are bound as returned; InitProcess later reads pplan_num from the first row of
            // this same query.
            DataTable taskdetail = _bllTaskDispatching.GetTaskDetail(planid);
           
            Store store = this.gpnlTaskDetail.GetStore();
            store.DataSource = taskdetail;                        
            store.DataBind();
        }

        #endregion

        #region 制造任务工单初始化
        /// <summary>
        /// IB制造任务显示
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {                
           // The process store has no logic of its own and defers to InitProcess, which reads the
           // bomver_id hidden field sent with the request.
           InitProcess();           
        }
        #endregion

        #region 工单保存
        [DirectMethod]
        public void save_click(string BasicInfo, string Values)
        {

            // Both arguments are JSON: Values is an array of row objects keyed by column name, and
            // BasicInfo is one object with pplan_code, jh_material_id, jh_material_name, bomver_id
            // and version. Either argument empty, or an empty array, returns without saving or
            // showing a message.
            string f = Values;
            if (string.IsNullOrEmpty(f))
            {
                return;
            }
            if (string.IsNullOrEmpty(BasicInfo))
            {
                return;
            }
            Dictionary<string, string>[] o = JSON.Deserialize<Dictionary<string, string>[]>(f);
            if (o.Count() == 0)
            {
                return;
            }
            Dictionary<string, string> baseinfo = JSON.Deserialize<Dictionary<string, string>>(BasicInfo);
            //自动产生领料申请批次
            IndexNums num = new IndexNums();
            // One batch code is shared by every work order saved here and by the requisition
            // header, and it is also quoted in the notice text.
            string batch_code = num.CreateIndexNum("GDPC");

            LoginUserInfo loginUser = new LoginUserInfo();
            // num1 ends up holding nowpg_num of the last row, and that single count sizes every
            // requisition line below.
            int num1 = 0;
            foreach (Dictionary<string, string> i in o)
            {

                WIS_pg m = new WIS_pg();
                // The timestamp is formatted and then parsed back, which drops fractions of a
                // second; each row takes its own time.
                string pg_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                m.process_code = i["process_code"];
                m.process_name = i["process_name"];
                m.last_process_code = i["last_process_code"];
                m.batch_code = batch_code;
               
                if (i.ContainsKey("process_dscr")) m.process_dscr = i["process_dscr"];
                
                // nowpg_num is this dispatch's quantity; a blank or non-numeric value makes
                // int.Parse throw and ends the call partway through the loop.
                m.pg_num = int.Parse(i["nowpg_num"]);
                m.hour = double.Parse(i["hour"]);
                // standhour is stored in seconds, so 1.5 with 小时 gives 5400 and 2 with 分钟 gives
                // 120. Any other unit leaves standhour at its default, while hour and hourunit are
                // still saved.
                switch (i["hourunit"])
                {
                    case "小时":
                        m.standhour = double.Parse(i["hour"]) * 3600;
                        break;
                    case "分钟":
                        m.standhour = double.Parse(i["hour"]) * 60;
                        break;
                    case "秒":
                        m.standhour = double.Parse(i["hour"]);
                        break;
                }
                m.hourunit = i["hourunit"];
                // Both flags are optional; only the exact text 是 gives 1, any other value gives 0,
                // and a missing key leaves the model default.
                if (i.ContainsKey("ischeck")) m.ischeck = i["ischeck"] == "是" ? 1 : 0;
                if (i.ContainsKey("isprepare")) m.isprepare = i["isprepare"] == "是" ? 1 : 0;
                #region 部门信息
                string _dept_name = i["dept_name"];
                m.dept_name = _dept_name;
                // The department is resolved by name and the first match's ORGANIZATION_ID is
                // taken; a name with no match makes Rows[0] throw.
                DataTable deptid = new bllOrganization().GetByName(_dept_name);
               
                m.dept_id = deptid.Rows[0]["ORGANIZATION_ID"].ToString();
                #endregion

                #region 用户信息
                // The executing user is optional; an empty name or one that finds no row leaves
                // the bg_ fields unset instead of failing.
                if (i.ContainsKey("task_user"))
                {
                    if (!string.IsNullOrEmpty(i["task_user"]))
                    {
                        DataTable userinfo = _bllTaskDispatching.Getwisuserinfo(i["task_user"]);
                        if (userinfo != null && userinfo.Rows.Count > 0)
                        {
                            m.bg_userid = userinfo.Rows[0]["user_id"].ToString();
                            m.bg_user_num = userinfo.Rows[0]["user_num"].ToString();
                            m.bg_username = i["task_user"];
                        }
                    }
                }
                #endregion

                #region 设备信息
                // Unlike the user, a device name that finds no row throws at Rows[0].
                if (i.ContainsKey("task_eams"))
                {
                    if (i["task_eams"] != null)
                    {
                        DataTable eaminfo = _bllTaskDispatching.Getwisdeviceinfo(i["task_eams"]);
                        m.pg_device_id = eaminfo.Rows[0]["P_ID"].ToString();
                        m.pg_device_no = eaminfo.Rows[0]["DEVICE_NO"].ToString();
                        m.pg_device_name = i["task_eams"];
                    }
                }
                #endregion
                // planid must be an integer string or int.Parse throws; it is read again from the
                // query string for every row.
                string pplanid = Request.QueryString["planid"];
                m.pplan_id = int.Parse(pplanid);

                m.pplan_code = baseinfo["pplan_code"];
                m.jh_material_id = baseinfo["jh_material_id"];
                m.jh_material_name = baseinfo["jh_material_name"];
                m.bomver_id = baseinfo["bomver_id"];
                // On this page the dispatched material is the plan's own material, so the pg_ and
                // jh_ material fields hold the same values.
                m.pg_material_id = baseinfo["jh_material_id"];
                m.pg_material_name = baseinfo["jh_material_name"];
                m.version = baseinfo["version"];
                m.pg_time = Convert.ToDateTime(pg_time);
                m.pg_typeid = 1;
                m.pgtype = 0;
                m.pg_user_id = loginUser.UserID;
                m.pg_user_num = loginUser.UserNum;
                m.pg_username = loginUser.UserName;
                if (i.ContainsKey("probill_id"))
                {                   
                    m.probill_id = int.Parse(i["probill_id"]);
                }

                m.pplan_num1 = int.Parse(i["pplan_num"]);
                num1 = int.Parse(i["nowpg_num"]);
              
                // A failed save shows an alert and returns, so the remaining rows, the plan status
                // and the requisition are not written.
                if (_bllTaskDispatching.Savepg(m) <= 0)
                {
                    X.Msg.Alert("提示", "保存派工单失败，请联系管理员！").Show();
                    return;
                }
            }
            foreach (Dictionary<string, string> i in o)
            {
                // The plan status changes when a row's already dispatched quantity plus this
                // dispatch equals the plan quantity, for example pplan_num 100, pg_num 60 and
                // nowpg_num 40. Only the first such row triggers the update before the loop
                // breaks, and every row checked must carry pg_num.
                if (int.Parse(i["pplan_num"]) == (int.Parse(i["pg_num"]) + int.Parse(i["nowpg_num"])))
                {
                    string pplanid = Request.QueryString["planid"];
                    if (_bllTaskDispatching.updateplantype(pplanid, baseinfo["jh_material_id"]) <= 0)
                    {
                        X.Msg.Alert("提示", "保存计划单状态失败，请联系管理员！").Show();
                        return;
                    }
                    break;
                }
            }
            //WMS保存领料单
            string materialid = baseinfo["jh_material_id"];
            // This is the requisition header; its GUID becomes each line's Parent_Guid, so it is
            // set before the lines are built.
            WMS_ApplyMaterial model = new WMS_ApplyMaterial
            {
                GUID = Guid.NewGuid().ToString(),
                status = 0,
                pplan_code = baseinfo["pplan_code"],
                batch_code = batch_code,
                pg_material_id = baseinfo["jh_material_id"],
                pg_material_name = baseinfo["jh_material_name"],
                pg_num = num1,
                create_time = DateTime.Now,
                bom_version = baseinfo["version"]
            };
            if (_bllApplyMaterial.addBomApply(model) <= 0)
            {
                X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
            }
            else
            {
                // These are the BOM components of the plan material at the given version. Each
                // line's quantity is single_num times num1, so single_num 2.5 with num1 40 gives
                // 100 for both current_num and total_num.
                DataTable dt = _bllbombill.GetBom(materialid, model.bom_version);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    WMS_ApplyMaterialList model1 = new WMS_ApplyMaterialList();
                    model1.Guid = Guid.NewGuid().ToString();
                    model1.current_num = (double.Parse(dt.Rows[i]["single_num"].ToString())) * num1;
                    model1.Parent_Guid = model.GUID;
                    model1.material_id = dt.Rows[i]["material_id"].ToString();
                    model1.material_name = dt.Rows[i]["MATERIAL_NAME"].ToString();
                    model1.total_num = (double.Parse(dt.Rows[i]["single_num"].ToString())) * num1;
                    // A failed line alerts and returns, so no notice is sent for this batch.
                    if (_bllApplyMaterial.addBomDetail(model1) <= 0)
                    {
                        X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
                        return;
                    }
                }

                //通知生产领料人员
                bllNotice bllNotice = new bllNotice();
                // The notice is created only after every line has saved; its title and content
                // differ only by the final full stop.
                WELVALIA_NOTICE n = new WELVALIA_NOTICE();
                n.NOTICE_ID = CommonHelper.GetGuid;
                n.NOTICE_TITLE = "工单批次号：" + model.batch_code + "，有新的领料申请，请到生产领料菜单查看";
                n.NOTICE_TYPE = "1";
                n.NOTICE_DEGREE = "3";
                n.NOTICE_CONTENT = "工单批次号：" + model.batch_code + "，有新的领料申请，请到生产领料菜单查看。";
                n.CREATE_DATE = DateTime.Now;
                n.CREATE_USERID = "admin";
                // Recipients are the rows returned by GetAllUserManageofUserNN; rows with an empty
                // USER_ID are skipped, and the AddNoticeUser result is not checked.
                if (bllNotice.AddNotice(n) > 0)
                {
                    bllUserManage bllUserManage = new bllUserManage();
                    DataTable dtUser = bllUserManage.GetAllUserManageofUserNN();
                    foreach (DataRow dr in dtUser.Rows)
                    {
                        if (!string.IsNullOrEmpty(dr["USER_ID"].ToString()))
                        {
                            WELVALIA_NOTICE_USER u = new WELVALIA_NOTICE_USER();
                            u.P_ID = CommonHelper.GetGuid;
                            u.NOTICE_ID = n.NOTICE_ID;
                            u.USER_ID = dr["USER_ID"].ToString();
                            u.READ_FLAG = 0;
                            bllNotice.AddNoticeUser(u);
                        }
                    }
                }
            }
        }
        #endregion 
        #region 初始化工艺流程
        /// <summary>
        /// 初始化工艺流程
        /// </summary>
        protected void InitProcess()
        {
            // bomver_id is the hidden field posted with the request; an empty value binds nothing
            // and leaves the grid as it was.
            bomver_id_2 = bomver_id.Text;
            string planid = Request.QueryString["planid"];
            if (bomver_id_2 != "")
            {
                // The quantity passed is pplan_num from the first task-detail row for this plan,
                // so a plan with no detail rows throws here.
                dtmaterialid = _bllTaskDispatching.GetTaskBomBill(bomver_id_2, planid, int.Parse(_bllTaskDispatching.GetTaskDetail(planid).Rows[0]["pplan_num"].ToString()));
                Store store = this.gpnl.GetStore();
                store.DataSource = dtmaterialid; //生产计划
                store.DataBind();
            }

        }
        #endregion 
    }
}
