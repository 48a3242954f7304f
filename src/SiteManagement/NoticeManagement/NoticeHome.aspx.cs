/*
 * Shows the notices received by the current user, filtered by a status kept in the hidden field
 * hdnStatus. Each store read also refreshes the all/unread/read counts on three buttons. Two
 * client direct methods act on rows: one deletes selected notices and one marks a notice as read
 * for this user.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class NoticeHome : PageBase
    {
        Core.Bussiness.bllNotice _bllNotice = new Core.Bussiness.bllNotice();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
        }

        protected void NoticeStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string userId = new LoginUserInfo().UserID;
            // hdnStatus is set on the client and is passed through as the type filter without
            // checking.
            string type = hdnStatus.Text;
            NoticeStoreHeadColumn.DataSource = _bllNotice.GetAllNoitceDTByUser(userId,type);
            NoticeStoreHeadColumn.DataBind();
            // The counts are recalculated on every read, so the button labels also update after a
            // status change or after DeleteNotice's Reload.
            this.GetNoticeNumber();
        }

        /// <summary>
        /// 获取全部未读已读统计个数
        /// </summary>
        public void GetNoticeNumber()
        {
            string userId = new LoginUserInfo().UserID;
            List<Core.Model.WELVALIA_NOTICE_USER> li = _bllNotice.GetNoticeUserByUserId(userId);
            btnALl.Text ="全部（"+ li.Count.ToString()+"）";
            // READ_FLAG 0 counts as unread and 1 as read. For example, five rows with three 0s and
            // two 1s give 全部（5）, 未读（3）, 已读（2）. A row with any other flag value counts only in the
            // total.
            btnUnReaded.Text = "未读（" + li.Where(x => x.READ_FLAG == 0).ToList().Count.ToString() + "）";
            btnReaded.Text = "已读（" + li.Where(x => x.READ_FLAG == 1).ToList().Count.ToString() + "）";
        }

        [DirectMethod]
        public void DeleteNotice(string Values)
        {
            var aryParam = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty array returns without deleting or reloading. Each row needs a NOTICE_ID
            // key, or the lookup throws.
            if (aryParam.Count() == 0) return;
            ALSAREL.Core.Bussiness.bllAppend bllAppend = new Core.Bussiness.bllAppend();
            foreach (var item in aryParam)
            {
                string noticeId = item["NOTICE_ID"];
                _bllNotice.DelNoticeById(noticeId);
            }
            NoticeStoreHeadColumn.Reload();
        }

        /// <summary>
        /// 该用户已阅读该通知公告
        /// </summary>
        [DirectMethod]
        public void UpdateStatus(string noticeId)
        {
            string userId = new LoginUserInfo().UserID;
            // Marks the recipient row for this notice and the current user. The button counts
            // change only at the next store read.
            _bllNotice.UpdateNoticeUser(noticeId, userId);
        }
    }
}
