/*
 * Code-behind for the task list of one BOM bill row within a production plan, both named in the
 * query string. The first load and every later store read repeat the same steps. Each finds the
 * row's parent material, stores it and the plan code in Session for WisEditTaskDetail's save, and
 * binds the task item grid for that parent and plan.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web.UI.WebControls;
using System.Data;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// WisEditTaskDispatching 的摘要说明
    /// </summary>
    public partial class WisEditTaskDispatching : PageBase
    {

        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();

        protected void Page_Load(object sender, EventArgs e)
        {
            // This check uses IsPostBack; Ext.Net store reads go through InitEditTask, which
            // repeats the same work.
            if (!Page.IsPostBack)
            {
                //初始化编辑数据
                EditTask();
            }
        }

        /// <summary>
        /// 编辑派工单
        /// </summary>
        private void EditTask()
        {
            string BomBillId = Request.QueryString["bombill_id"];
            string PpLanCode = Request.QueryString["pplancode"];

            DataTable dt1 = _bllTaskDispatching.GetTaskBomBillIdInfo(BomBillId, PpLanCode);
            // The bill row must exist for this plan, or Rows[0] throws.
            string parentid = dt1.Rows[0]["parent_id"].ToString();

            //记录pplancode和物料父集
            Session["pplancode"] = PpLanCode;
            // Written on every load, so the detail page opened from this list reads the latest
            // plan code and parent material.
            Session["jhmaterialid"] = parentid;

            //任务明细列表
            DataTable dt = _bllTaskDispatching.GetBomTaskItemDetailInfo(parentid, PpLanCode);
            Store store1 = this.gpnlEditTask.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }

        protected void InitEditTask(object sender, StoreReadDataEventArgs e)
        {
            //获取编辑数据
            string BomBillId = Request.QueryString["bombill_id"];
            string PpLanCode = Request.QueryString["pplancode"];

            DataTable dt1 = _bllTaskDispatching.GetTaskBomBillIdInfo(BomBillId, PpLanCode);
            string parentid = dt1.Rows[0]["parent_id"].ToString();

            //获取pplancode和物料父集         
            Session["pplancode"] = PpLanCode;
            Session["jhmaterialid"] = parentid;

            //任务明细列表
            DataTable dt = _bllTaskDispatching.GetBomTaskItemDetailInfo(parentid, PpLanCode);
            Store store1 = this.gpnlEditTask.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }

    }
}
