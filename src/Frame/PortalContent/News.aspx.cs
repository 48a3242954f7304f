/*
 * Notice list page: the store read handler fills NoticeStoreHeadColumn with the notices the
 * logged-in user can see. The DeleteNotice direct method deletes the selected notices one by one
 * by id and then reloads that store.
 */
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using System;

namespace ALSAREL.Site.Frame.PortalContent
{
    public partial class News : PageBase
    {

        Core.Bussiness.bllNotice _bllNotice = new Core.Bussiness.bllNotice();
        Core.Bussiness.WELVALIA.bllNews _bllNews = new Core.Bussiness.WELVALIA.bllNews();
        protected void Page_Load(object sender, EventArgs e)
        {



        }
        protected void NoticeStoreHeadColumn_ReadData(object sender, StoreReadDataEventArgs e)
        {
            string UserID = new LoginUserInfo().UserID;
            NoticeStoreHeadColumn.DataSource = _bllNotice.GetAllNoitceDTVisibleN(UserID);
            NoticeStoreHeadColumn.DataBind();
        }

        /// <summary>
        /// 删除通知
        /// </summary>
        /// <param name="Values"></param>
        [DirectMethod]
        public void DeleteNotice(string Values)
        {
            // Values is a JSON array of row dictionaries; each must have a NOTICE_ID key or the
            // lookup throws, and an empty array returns without reloading.
            var dics = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            //多选
            if (dics.Count() == 0)
            {
                return;
            }
            foreach (var dic in dics)
            {
                string ID = dic["NOTICE_ID"];
                // One delete call per row; if one throws, earlier deletions stand and the store is
                // not reloaded.
                _bllNotice.DelNoticeById(ID);
            }

            //刷新通知集合
            this.NoticeStoreHeadColumn.Reload();
        }
    }
}
