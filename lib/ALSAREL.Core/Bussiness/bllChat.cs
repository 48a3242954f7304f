/*
 * Stores chat messages and reads the history between two users, either for one day or by keyword.
 * Both reads append to a shared where clause that matches either sending direction.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 即时消息业务类（WELVALIA_MESSAGE）
    /// </summary>
    public partial class bllChat
    {
        /// <summary>
        /// 两人之间往来消息的查询（双方向）
        /// </summary>
        private const string BetweenSql = "select MESSAGE_ID, SENDER_USERID, RECEIVER_USERID, MESSAGE_CONTENT, SENDER_DATE from WELVALIA_MESSAGE "
            + "where ((SENDER_USERID=@userId and RECEIVER_USERID=@otherId) or (SENDER_USERID=@otherId and RECEIVER_USERID=@userId)) ";

        /// <summary>
        /// 保存一条消息（ID 与发送时间为空时自动生成）
        /// </summary>
        public void AddMessage(WELVALIA_MESSAGE m)
        {
            // MESSAGE_ID and SENDER_DATE are filled only when null; caller-supplied values are
            // kept.
            m.MESSAGE_ID = m.MESSAGE_ID ?? Guid.NewGuid().ToString();
            m.SENDER_DATE = m.SENDER_DATE ?? DateTime.Now;
            DbHelper.Insert("WELVALIA_MESSAGE", m);
        }

        /// <summary>
        /// 某一天两人之间的消息，按时间先后
        /// </summary>
        /// <param name="date">日期 yyyy-MM-dd</param>
        public DataTable GetHistoryMessageByDate(string userId, string otherId, string date)
        {
            // DateTime.Parse throws on null or unparsable text. The bounds [day, day+1) cover
            // midnight up to, but not including, the next midnight, so late-evening messages are
            // kept.
            DateTime day = DateTime.Parse(date).Date;
            return DbHelper.Query(BetweenSql + "and SENDER_DATE>=@day and SENDER_DATE<@next order by SENDER_DATE",
                new { userId, otherId, day, next = day.AddDays(1) });
        }

        /// <summary>
        /// 两人之间内容含关键词的消息，按时间先后
        /// </summary>
        public DataTable GetHistoryMessageByContent(string userId, string otherId, string keyword)
        {
            // A null keyword becomes empty, giving '%%', which matches every message. A % or _
            // inside the keyword also acts as a wildcard.
            return DbHelper.Query(BetweenSql + "and MESSAGE_CONTENT like concat('%', @keyword, '%') order by SENDER_DATE",
                new { userId, otherId, keyword = keyword ?? "" });
        }
    }
}
