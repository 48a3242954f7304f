/*
 * Fills two Ext.Net grids for editing task dispatchings. The edit grid is keyed by the bombill_id
 * and pplancode query-string values: a lookup returns a row whose parent_id selects the detail
 * rows to bind. Page_Load runs this load only on the first request, and InitEditTask repeats it
 * whenever the edit grid's store asks to read. Both write pplancode and parent_id into Session.
 * The detail grid is filled separately from the processid and processname hidden fields.
 */
using System;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Site;

namespace ALSAREL.Site.WIS
{
    public partial class WisEditTaskDispatchings : PageBase
    {
        #region 对象声明
        bllTaskDispatching _bllTaskDispatching = new bllTaskDispatching();
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip this, so any later refresh must come from the store read handlers.
            if (!Page.IsPostBack)
            { 
                EditTask();
            }
        } 
        #endregion

        #region 载入数据
        private void EditTask()
        { 
            //物料id
            string bombill_id = Request.QueryString["bombill_id"];
            //ph
            string pphan_code = Request.QueryString["pplancode"];
            //加载基本信息和工单信息
            DataTable info = _bllTaskDispatching.GetTaskBomBillIdInfo(bombill_id, pphan_code);
            // Reads only the first row, so the lookup must return at least one row or indexing
            // throws.
            string jhmaterialid = info.Rows[0]["parent_id"].ToString();
            // These Session values persist across requests and are overwritten on each load.
            Session["pplancode"] = pphan_code;
            Session["jhmaterialid"] = jhmaterialid;
            DataTable list = _bllTaskDispatching.GetBomTaskItemDetailInfo(jhmaterialid, pphan_code);
            this.gpnlEditTask.GetStore().DataSource = list;
            this.gpnlEditTask.GetStore().DataBind();
        }

        #region 编辑作业
        /// <summary>
        /// Repeats EditTask's steps so a store reload rebinds the same rows.
        /// </summary>
        protected void InitEditTask(object sender, StoreReadDataEventArgs e)
        {
            string bombill_id = Request.QueryString["bombill_id"];
            string pphan_code = Request.QueryString["pplancode"];
            DataTable info = _bllTaskDispatching.GetTaskBomBillIdInfo(bombill_id, pphan_code);
            string jhmaterialid = info.Rows[0]["parent_id"].ToString();

            Session["pplancode"] = pphan_code;
            Session["jhmaterialid"] = jhmaterialid;
            DataTable list = _bllTaskDispatching.GetBomTaskItemDetailInfo(jhmaterialid, pphan_code);
            this.gpnlEditTask.GetStore().DataSource = list;
            this.gpnlEditTask.GetStore().DataBind();
        }
        #endregion
        #region 作业明细
        protected void InitInfoDetail(object sender, StoreReadDataEventArgs e)
        {
            // The hidden fields hold whatever the client set before the store's read.
            DataTable StoreTaskDetailTable = _bllTaskDispatching.GetTaskItemDetailInfoOld(this.processid.Text,this.processname.Text);
            this.gpnlInfoDetail.GetStore().DataSource = StoreTaskDetailTable;
            this.gpnlInfoDetail.GetStore().DataBind();
        }
        #endregion

        #endregion
    }
}
