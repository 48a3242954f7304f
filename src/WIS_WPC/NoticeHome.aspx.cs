/*
 * Lists notices for the user named in the "userinfo" cookie, filtered by the status held in
 * hdnStatus, and shows counts on the All, Unread and Read buttons. Every store read reloads the
 * grid and recomputes the counts. DeleteNotice removes the selected notices and reloads the store.
 * UpdateStatus passes a notice id and the current user to UpdateNoticeUser. Page_Load sets userId
 * on every request, so the store read and the DirectMethods that follow in that request can use
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;
using Ext.Net;

namespace ALSAREL.Site.WIS_WPC
{
    public partial class NoticeHome : System.Web.UI.Page
    {
        bllNotice _bllNotice = new bllNotice();
        protected string userId;
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.Cookies["userinfo"] != null)
            {
                HttpCookie hc = Request.Cookies["userinfo"];
                userId = System.Web.HttpUtility.UrlDecode(hc.Values["userid"].ToString());

            }
        }

        /// <summary>
        /// 查询数据Store Load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void NoticeStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string status = hdnStatus.Text;
            this.NoticeStoreHeadColumn.DataSource = _bllNotice.GetAllNoitceDTByUser(userId, status);
            this.NoticeStoreHeadColumn.DataBind();
            // The counts are refreshed on every read, so they follow deletions and status changes.
            this.GetNoticeNumber();
        }

        /// <summary>
        /// 获取通知数量
        /// </summary>
        public void GetNoticeNumber()
        {
            // READ_FLAG 0 counts as unread and 1 as read; any other value is counted only under
            // All. For example, flags 0,0,1,1,1 give 全部（5）, 未读（2） and 已读（3）.
            List<WELVALIA_NOTICE_USER> resultList = _bllNotice.GetNoticeUserByUserId(userId);
            this.btnALl.Text = "全部（" + resultList.Count.ToString() + "）";
            this.btnUnReaded.Text = "未读（" + resultList.Where(x => x.READ_FLAG == 0).ToList().Count.ToString() + "）";
            this.btnReaded.Text = "已读（" + resultList.Where(x => x.READ_FLAG == 1).ToList().Count.ToString() + "）";
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void DeleteNotice(string Values)
        {
            // Values is a JSON array of records, and each record needs a NOTICE_ID key; a record
            // without one throws KeyNotFoundException.
            Dictionary<string, string>[] DelArr = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (DelArr.Count() == 0)
            {
                // An empty selection returns before any delete or store reload.
                return;
            }
            bllAppend ba = new bllAppend();
            foreach (Dictionary<string, string> rh in DelArr)
            {
                string strNoticeId = rh["NOTICE_ID"];
                this._bllNotice.DelNoticeById(strNoticeId);
            }
            // Reloading fires the store read again, which also refreshes the button counts.
            this.NoticeStoreHeadColumn.Reload();
        }

        [DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            this._bllNotice.UpdateNoticeUser(noticeId, this.userId);
        }
    }
}
