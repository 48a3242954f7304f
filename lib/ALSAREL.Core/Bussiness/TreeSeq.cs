using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 树形表（ID、PARENT_ID、SEQ）的同级顺序：拖动节点后同级 SEQ 重新编为 1、2、3…
    /// </summary>
    internal static class TreeSeq
    {
        /// <summary>
        /// 把节点 id 放到节点 oppId 之前（before）或之后（after），与 oppId 同级
        /// </summary>
        /// <returns>1 成功，-1 失败</returns>
        public static int Move(string table, string idColumn, string filter, string id, string oppId, string position)
        {
            try
            {
                object parent = DbHelper.Scalar("select PARENT_ID from " + table + " where " + idColumn + "=@ID", new { ID = oppId });
                object oldParent = DbHelper.Scalar("select PARENT_ID from " + table + " where " + idColumn + "=@ID", new { ID = id });
                if (parent == null || oldParent == null)
                {
                    return -1;
                }
                List<string> ids = Children(table, idColumn, filter, parent.ToString());
                ids.Remove(id);
                int index = ids.IndexOf(oppId);
                ids.Insert(position == "after" ? index + 1 : index, id);
                DbHelper.Execute("update " + table + " set PARENT_ID=@PARENT_ID where " + idColumn + "=@ID", new { PARENT_ID = parent, ID = id });
                Renumber(table, idColumn, ids);
                if (!oldParent.Equals(parent))
                {
                    Renumber(table, idColumn, Children(table, idColumn, filter, oldParent.ToString()));
                }
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 把节点 id 移为 newParentId 的最后一个子节点
        /// </summary>
        /// <returns>1 成功，-1 失败</returns>
        public static int Append(string table, string idColumn, string filter, string id, string newParentId)
        {
            try
            {
                object oldParent = DbHelper.Scalar("select PARENT_ID from " + table + " where " + idColumn + "=@ID", new { ID = id });
                if (oldParent == null || id == newParentId)
                {
                    return -1;
                }
                DbHelper.Execute("update " + table + " set PARENT_ID=@PARENT_ID, SEQ=@SEQ where " + idColumn + "=@ID",
                    new { PARENT_ID = newParentId, SEQ = NextSeq(table, filter, newParentId), ID = id });
                Renumber(table, idColumn, Children(table, idColumn, filter, newParentId));
                Renumber(table, idColumn, Children(table, idColumn, filter, oldParent.ToString()));
                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 同级下一个顺序号
        /// </summary>
        public static int NextSeq(string table, string filter, string parentId)
        {
            object max = DbHelper.Scalar("select max(SEQ) from " + table + " where PARENT_ID=@PARENT_ID" + filter, new { PARENT_ID = parentId });
            return max == null ? 1 : Convert.ToInt32(max) + 1;
        }

        private static List<string> Children(string table, string idColumn, string filter, string parentId)
        {
            List<string> ids = new List<string>();
            DataTable dt = DbHelper.Query("select " + idColumn + " from " + table + " where PARENT_ID=@PARENT_ID" + filter + " order by SEQ, " + idColumn,
                new { PARENT_ID = parentId });
            foreach (DataRow row in dt.Rows)
            {
                ids.Add(row[0].ToString());
            }
            return ids;
        }

        private static void Renumber(string table, string idColumn, List<string> ids)
        {
            for (int i = 0; i < ids.Count; i++)
            {
                DbHelper.Execute("update " + table + " set SEQ=@SEQ where " + idColumn + "=@ID", new { SEQ = i + 1, ID = ids[i] });
            }
        }
    }
}
