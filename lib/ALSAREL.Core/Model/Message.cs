/*
 * Reply shapes for handlers: a success flag with a message, a paged total-and-rows pair, a
 * drop-down item and a tree node. The lowercase property names are the keys the client reads.
 */
using System.Collections.Generic;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 一般处理程序的应答：是否成功及提示
    /// </summary>
    public class Message
    {
        public bool success { get; set; }

        public string msg { get; set; }

        /// <summary>
        /// Both fields are set at construction; for example, new Message(false, text) reports a
        /// failure with its text.
        /// </summary>
        public Message(bool success, string msg)
        {
            this.success = success;
            this.msg = msg;
        }
    }

    /// <summary>
    /// 分页应答 {total, rows}
    /// </summary>
    public class Login<T1, T2>
    {
        public T1 total { get; set; }

        public T2 rows { get; set; }

        /// <summary>
        /// T1 is the count type and T2 the row collection, for example total as the full match
        /// count and rows as one page.
        /// </summary>
        public Login(T1 total, T2 rows)
        {
            this.total = total;
            this.rows = rows;
        }
    }

    /// <summary>
    /// 下拉项
    /// </summary>
    public class CListItem
    {
        public string text { get; set; }

        public string value { get; set; }

        public CListItem(string text, string value)
        {
            this.text = text;
            this.value = value;
        }
    }

    /// <summary>
    /// 树节点 {id, text, iconCls, state, children}
    /// </summary>
    public class EasyTreeData
    {
        public int id { get; set; }

        public string text { get; set; }

        public string iconCls { get; set; }

        public string state { get; set; }

        /// <summary>
        /// The constructor never sets children, so it stays null until assigned, and leaf nodes
        /// carry null.
        /// </summary>
        public List<EasyTreeData> children { get; set; }

        public EasyTreeData(int id, string text, string iconCls, string state)
        {
            this.id = id;
            this.text = text;
            this.iconCls = iconCls;
            this.state = state;
        }
    }
}
