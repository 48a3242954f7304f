/*
 * Handles notices and who receives them, plus news subscriptions. Each WELVALIA_NOTICE row has one
 * WELVALIA_NOTICE_USER row per recipient with a READ_FLAG. Received lists, counts and the portal
 * list all go through GetReceived, while the author's list counts recipients and readers. Deleting
 * removes a user's own notice entirely but only the user's copy of someone else's.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 通知公告业务类（WELVALIA_NOTICE、WELVALIA_NOTICE_USER）及新闻订阅（WELVALIA_NEWS_TYPE、WELVALIA_USER_SUBSCRIBE）
    /// </summary>
    public partial class bllNotice
    {
        /// <summary>
        /// 通知列表的列：发布人姓名（admin 为系统管理员）、紧急程度名称、格式化的发布时间
        /// </summary>
        private const string NoticeColumns = "n.NOTICE_ID, n.NOTICE_TITLE, n.NOTICE_TYPE, n.NOTICE_DEGREE, "
            + "case n.NOTICE_DEGREE when '3' then '紧急' when '2' then '重要' else '一般' end as DEGREE_NAME, "
            + "case n.NOTICE_TYPE when '2' then '公告' when '3' then '看板公告一' when '4' then '看板公告二' else '通知' end as TYPE_NAME, "
            + "n.CREATE_USERID, case when n.CREATE_USERID='admin' then '系统管理员' else cu.USER_NAME end as CREATE_USER, "
            + "date_format(n.CREATE_DATE,'%Y-%m-%d %H:%i') as CREATE_DATE";

        /// <summary>
        /// 用户收到的通知（最新在前）
        /// </summary>
        /// <param name="userId">接收人</param>
        /// <param name="readFlag">"0" 未读、"1" 已读，空为全部</param>
        private DataTable GetReceived(string userId, string readFlag)
        {
            // The inner join drops receipt rows whose notice is gone; the left join keeps notices
            // whose author has no user record, which then show a null name unless the author is
            // admin.
            string sql = "select " + NoticeColumns + ", nu.READ_FLAG, case when nu.READ_FLAG=1 then '已读' else '未读' end as READ_NAME "
                + "from WELVALIA_NOTICE_USER nu join WELVALIA_NOTICE n on n.NOTICE_ID=nu.NOTICE_ID "
                + "left join WELVALIA_USERINFO cu on cu.USER_ID=n.CREATE_USERID "
                + "where nu.USER_ID=@USER_ID and (@READ_FLAG='' or nu.READ_FLAG=@READ_FLAG) order by n.CREATE_DATE desc";
            // A null readFlag becomes "", which the (@READ_FLAG='' or ...) test treats as no
            // filter; "0" or "1" filters by read state.
            return DbHelper.Query(sql, new { USER_ID = userId, READ_FLAG = readFlag ?? "" });
        }

        /// <summary>
        /// 用户收到的通知数
        /// </summary>
        /// <param name="userId">接收人</param>
        /// <param name="readFlag">0 未读，1 已读</param>
        public int GetNoticeNum(string userId, int readFlag)
        {
            // The count is taken by loading all matching rows and reading Rows.Count.
            return GetReceived(userId, readFlag.ToString()).Rows.Count;
        }

        /// <summary>
        /// 标记该用户已阅读该通知
        /// </summary>
        public void UpdateNoticeUser(string noticeId, string userId)
        {
            // Only this user's receipt is marked; a user who isn't a recipient updates nothing.
            DbHelper.Execute("update WELVALIA_NOTICE_USER set READ_FLAG=1 where NOTICE_ID=@NOTICE_ID and USER_ID=@USER_ID",
                new { NOTICE_ID = noticeId, USER_ID = userId });
        }

        /// <summary>
        /// 门户“通知公告”栏目：用户收到的通知（未读在前，最新在前）
        /// </summary>
        public DataTable GetAllNoitceDTVisibleN(string userId)
        {
            DataTable dt = GetReceived(userId, "");
            // Sorting by READ_FLAG ascending puts unread (0) rows first, and ToTable returns a new
            // table in the view's order.
            dt.DefaultView.Sort = "READ_FLAG asc";
            return dt.DefaultView.ToTable();
        }

        /// <summary>
        /// 删除通知：当前用户发布的通知连同接收人一并删除；别人发来的通知只从当前用户的收件中移除
        /// </summary>
        public void DelNoticeById(string id)
        {
            string userId = DotNetUser.GetUser().UserID;
            // 车间终端不发 Forms 票据：当前用户取终端登录写入的 cookie userinfo
            HttpCookie terminal = HttpContext.Current == null ? null : HttpContext.Current.Request.Cookies["userinfo"];
            // The cookie is consulted only when the Forms user id is empty, and its userid value
            // is URL-decoded.
            if (userId == "" && terminal != null) userId = HttpUtility.UrlDecode(terminal.Values["userid"]);
            // The delete is first tried as the author: the CREATE_USERID condition makes it delete
            // nothing for anyone else, and its row count picks the branch below.
            int own = DbHelper.Execute("delete from WELVALIA_NOTICE where NOTICE_ID=@NOTICE_ID and CREATE_USERID=@USER_ID",
                new { NOTICE_ID = id, USER_ID = userId });
            if (own > 0)
            {
                // When the author deletes, every recipient's row is cleared as well.
                DeleteNoticeUser(id);
            }
            else
            {
                // Anyone who isn't the author removes only their own receipt, and the notice stays
                // for the other recipients.
                DbHelper.Execute("delete from WELVALIA_NOTICE_USER where NOTICE_ID=@NOTICE_ID and USER_ID=@USER_ID",
                    new { NOTICE_ID = id, USER_ID = userId });
            }
        }

        /// <summary>
        /// 用户发布的通知（含接收人数、已读人数）
        /// </summary>
        public DataTable GetAllNoitceCreateByUser(string userId)
        {
            // Two correlated counts per notice give the number of recipients and how many of them
            // have READ_FLAG 1.
            string sql = "select " + NoticeColumns + ", "
                + "(select count(*) from WELVALIA_NOTICE_USER r where r.NOTICE_ID=n.NOTICE_ID) as USER_NUM, "
                + "(select count(*) from WELVALIA_NOTICE_USER r where r.NOTICE_ID=n.NOTICE_ID and r.READ_FLAG=1) as READ_NUM "
                + "from WELVALIA_NOTICE n left join WELVALIA_USERINFO cu on cu.USER_ID=n.CREATE_USERID "
                + "where n.CREATE_USERID=@USER_ID order by n.CREATE_DATE desc";
            return DbHelper.Query(sql, new { USER_ID = userId });
        }

        /// <summary>
        /// 用户收到的全部通知
        /// </summary>
        public DataTable GetAllNoitceDTByUser(string userId)
        {
            return GetReceived(userId, "");
        }

        /// <summary>
        /// 用户收到的通知
        /// </summary>
        /// <param name="userId">接收人</param>
        /// <param name="readFlag">"0" 未读、"1" 已读，空为全部</param>
        public DataTable GetAllNoitceDTByUser(string userId, string readFlag)
        {
            return GetReceived(userId, readFlag);
        }

        /// <summary>
        /// 用户的接收记录（用于统计全部/未读/已读）
        /// </summary>
        public List<WELVALIA_NOTICE_USER> GetNoticeUserByUserId(string userId)
        {
            // The join to WELVALIA_NOTICE leaves out receipts of deleted notices, matching what
            // GetReceived lists.
            string sql = "select nu.* from WELVALIA_NOTICE_USER nu join WELVALIA_NOTICE n on n.NOTICE_ID=nu.NOTICE_ID where nu.USER_ID=@USER_ID";
            return DbHelper.ToList<WELVALIA_NOTICE_USER>(DbHelper.Query(sql, new { USER_ID = userId }));
        }

        /// <summary>
        /// 按ID取通知；没有时为 null
        /// </summary>
        public WELVALIA_NOTICE GetNoitceById(string id)
        {
            return DbHelper.First<WELVALIA_NOTICE>(DbHelper.Query("select * from WELVALIA_NOTICE where NOTICE_ID=@NOTICE_ID", new { NOTICE_ID = id }));
        }

        /// <summary>
        /// 某类型最新的一条通知（看板滚动公告）；没有时为 null
        /// </summary>
        public WELVALIA_NOTICE getNoticeByType(string type)
        {
            // When several notices of a type share the latest CREATE_DATE, which one comes back is
            // not defined.
            string sql = "select * from WELVALIA_NOTICE where NOTICE_TYPE=@NOTICE_TYPE order by CREATE_DATE desc limit 1";
            return DbHelper.First<WELVALIA_NOTICE>(DbHelper.Query(sql, new { NOTICE_TYPE = type }));
        }

        /// <summary>
        /// 新增通知
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int AddNotice(WELVALIA_NOTICE n)
        {
            return DbHelper.Insert("WELVALIA_NOTICE", n);
        }

        /// <summary>
        /// 修改通知（标题、类型、紧急程度、内容、修改人、修改时间）
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int UpdateNotice(WELVALIA_NOTICE n)
        {
            // Update matches on NOTICE_ID, and recipient rows are left unchanged.
            return DbHelper.Update("WELVALIA_NOTICE", n, "NOTICE_ID");
        }

        /// <summary>
        /// 删除通知的全部接收人
        /// </summary>
        public void DeleteNoticeUser(string noticeId)
        {
            DbHelper.Execute("delete from WELVALIA_NOTICE_USER where NOTICE_ID=@NOTICE_ID", new { NOTICE_ID = noticeId });
        }

        /// <summary>
        /// 通知的接收人（带姓名）
        /// </summary>
        public List<WELVALIA_NOTICE_USER_CUSTOM> GetNoticeUserByNoticeId(string noticeId)
        {
            // A recipient with no user record shows their USER_ID as the name; ordering is by
            // u.USER_NAME, so in MySQL those null names sort first.
            string sql = "select nu.USER_ID, ifnull(u.USER_NAME, nu.USER_ID) as USER_NAME from WELVALIA_NOTICE_USER nu "
                + "left join WELVALIA_USERINFO u on u.USER_ID=nu.USER_ID where nu.NOTICE_ID=@NOTICE_ID order by u.USER_NAME";
            return DbHelper.ToList<WELVALIA_NOTICE_USER_CUSTOM>(DbHelper.Query(sql, new { NOTICE_ID = noticeId }));
        }

        /// <summary>
        /// 新增接收人（同一通知同一用户只保留一行）
        /// </summary>
        public void AddNoticeUser(WELVALIA_NOTICE_USER nu)
        {
            // Delete-then-insert keeps a single row per notice and user, with READ_FLAG reset to
            // whatever nu carries.
            DbHelper.Execute("delete from WELVALIA_NOTICE_USER where NOTICE_ID=@NOTICE_ID and USER_ID=@USER_ID", new { nu.NOTICE_ID, nu.USER_ID });
            DbHelper.Insert("WELVALIA_NOTICE_USER", nu);
        }

        /// <summary>
        /// 删除用户订阅的全部新闻类型
        /// </summary>
        public void DeleteUserNewsType(string userId)
        {
            // Clearing first and then calling AddUserNewsType for each chosen type replaces the
            // user's subscriptions without duplicates.
            DbHelper.Execute("delete from WELVALIA_USER_SUBSCRIBE where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 新增订阅
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int AddUserNewsType(WELVALIA_USER_SUBSCRIBE s)
        {
            return DbHelper.Insert("WELVALIA_USER_SUBSCRIBE", s);
        }

        /// <summary>
        /// 全部新闻类型
        /// </summary>
        public List<WELVALIA_NEWS_TYPE> GetNewsType()
        {
            return DbHelper.ToList<WELVALIA_NEWS_TYPE>(DbHelper.Query("select * from WELVALIA_NEWS_TYPE order by SEQ_NO, ID"));
        }

        /// <summary>
        /// 用户已订阅的新闻类型
        /// </summary>
        public List<WELVALIA_USER_SUBSCRIBE> GetSelectNewsTypeByUser(string userId)
        {
            return DbHelper.ToList<WELVALIA_USER_SUBSCRIBE>(DbHelper.Query("select * from WELVALIA_USER_SUBSCRIBE where USER_ID=@USER_ID", new { USER_ID = userId }));
        }
    }
}
