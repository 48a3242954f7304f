/*
 * Lists the notices the logged-in user created and lets the client delete selected ones. The
 * store's read handler binds that user's notices. The client calls DeleteNotice as a direct method
 * with a JSON array of row objects; it deletes each notice by its NOTICE_ID and then reloads the
 * store, so the grid refreshes through the same read handler.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.SiteManagement.NoticeManagement
{
    public partial class Notice : PageBase
    {
        Core.Bussiness.bllNotice _bllNotice = new Core.Bussiness.bllNotice();
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void NoticeStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string userId = new LoginUserInfo().UserID;
            NoticeStoreHeadColumn.DataSource = _bllNotice.GetAllNoitceCreateByUser(userId);
            NoticeStoreHeadColumn.DataBind();
        }

        [DirectMethod]
        public void DeleteNotice(string Values)
        {
            var aryParam = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            // An empty array returns before anything is deleted or reloaded. Each row must carry a
            // NOTICE_ID key, or the dictionary lookup throws.
            if (aryParam.Count() == 0) return;
            ALSAREL.Core.Bussiness.bllAppend bllAppend = new Core.Bussiness.bllAppend();
            foreach (var item in aryParam)
            {
                string noticeId = item["NOTICE_ID"];
                _bllNotice.DelNoticeById(noticeId);
            }
            NoticeStoreHeadColumn.Reload();
        }
    }
}
