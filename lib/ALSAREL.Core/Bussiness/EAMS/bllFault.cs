/*
 * Manages three linked tables: a fault and hazard classification tree, fault codes tied to device
 * classifications, and the fault or hazard records of devices. A record counts as a hazard when
 * its SORT_ID lies in the subtree under 'HAZARD', which a recursive query works out at read time.
 * Deletes of classifications and codes go through DeleteKeys, which checks every ID for references
 * first and deletes nothing if any ID is referenced. Order within the classification tree is
 * handled by TreeSeq, which ChangeParent and ChangeSeq call with resolved IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 故障业务类：故障、隐患分类（EAM_FAULT_SORT，树）、按设备分类的故障代码（EAM_FAULT）、
    /// 设备的故障与隐患记录（EAM_FAULT_RECORD；分类在隐患根分类 HAZARD 下的是隐患）
    /// </summary>
    public class bllFault
    {
        private const string SortTable = "EAM_FAULT_SORT";

        /// <summary>
        /// 隐患分类（HAZARD 及其子孙）的编号
        /// </summary>
        private const string HazardSorts = "(with recursive h as (select SORT_ID from EAM_FAULT_SORT where SORT_ID='HAZARD' "
            + "union all select c.SORT_ID from EAM_FAULT_SORT c join h on c.PARENT_ID=h.SORT_ID) select SORT_ID from h)";

        /// <summary>
        /// 按主键删除一组行；被 linkSql（参数 @ID）引用的行使整组不删除
        /// </summary>
        /// <returns>删除的行数；被引用返回 -1</returns>
        private static int DeleteKeys(string table, string key, List<string> ids, string linkSql)
        {
            // Every ID is checked before anything is deleted, so one referenced ID leaves the
            // whole list untouched; linkSql must return a count for the single @ID it is given.
            if (ids.Any(id => Convert.ToInt64(DbHelper.Scalar(linkSql, new { ID = id })) > 0))
            {
                return -1;
            }
            // Keys are deleted one at a time and their counts summed; an empty list deletes
            // nothing and returns 0.
            return ids.Sum(id => DbHelper.Execute("delete from " + table + " where " + key + "=@ID", new { ID = id }));
        }

        private static int Insert(string table, object entity)
        {
            try
            {
                // Exceptions become -1, so callers compare the result against -1.
                return DbHelper.Insert(table, entity);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #region 故障、隐患分类

        /// <summary>
        /// 当前最大的顺序号
        /// </summary>
        public decimal getEAM_FaultSortSEQ()
        {
            // ifnull yields 0 on an empty table instead of null.
            return Convert.ToDecimal(DbHelper.Scalar("select ifnull(max(SEQ),0) from EAM_FAULT_SORT"));
        }

        /// <returns>-1 失败</returns>
        public int addEAM_FaultSort(EAM_FAULT_SORT sort)
        {
            return Insert(SortTable, sort);
        }

        public List<EAM_FAULT_SORT> getEAM_FaultSortBySortID(string sortId)
        {
            return DbHelper.ToList<EAM_FAULT_SORT>(DbHelper.Query("select * from EAM_FAULT_SORT where SORT_ID=@sortId", new { sortId }));
        }

        /// <summary>
        /// 修改分类名称与描述
        /// </summary>
        public int updateEAM_FaultSort(EAM_FAULT_SORT sort)
        {
            // Only the name and description change; PARENT_ID and SEQ are changed through
            // ChangeParent and ChangeSeq.
            return DbHelper.Execute("update EAM_FAULT_SORT set SORT_NAME=@SORT_NAME, SORT_DSCR=@SORT_DSCR where SORT_ID=@SORT_ID", sort);
        }

        public List<EAM_FAULT_SORT> getEAM_FaultSort()
        {
            return DbHelper.ToList<EAM_FAULT_SORT>(DbHelper.Query("select * from EAM_FAULT_SORT order by SEQ"));
        }

        /// <summary>
        /// 删除分类；根分类、有（不在删除之列的）子分类或有记录的分类使整组不删除
        /// </summary>
        /// <returns>删除的行数；有关联返回 -1</returns>
        public int delEAM_FaultSortBySortID(List<string> sortIds)
        {
            // The batch's own IDs, with quotes doubled, form an SQL list so that children deleted
            // in the same batch do not block their parent: deleting [A, A1], where A1 is A's only
            // child, passes, while deleting [A] alone returns -1.
            string others = "'" + string.Join("','", sortIds.Select(s => s.Replace("'", "''"))) + "'";
            // The three counts are the root check (PARENT_ID 'SYSTEM'), children outside the
            // batch, and records using the classification; any non-zero sum blocks the whole
            // batch.
            return DeleteKeys(SortTable, "SORT_ID", sortIds, "select (select count(*) from EAM_FAULT_SORT where SORT_ID=@ID and PARENT_ID='SYSTEM') "
                + "+ (select count(*) from EAM_FAULT_SORT where PARENT_ID=@ID and SORT_ID not in (" + others + ")) + (select count(*) from EAM_FAULT_RECORD where SORT_ID=@ID)");
        }

        /// <summary>
        /// 分类树（root 为 null 时新建）；节点属性 SORT_ID、PARENT_ID、SORT_NAME、SORT_DSCR、SEQ
        /// </summary>
        public NodeCollection InitTree(NodeCollection root)
        {
            if (root == null)
            {
                root = new NodeCollection();
            }
            DataTable dt = DbHelper.Query("select SORT_ID, PARENT_ID, SORT_NAME, SORT_DSCR, SEQ from EAM_FAULT_SORT order by SEQ, SORT_ID");
            // 'SYSTEM' is the top parent value, matching the root check in
            // delEAM_FaultSortBySortID.
            root.AddRange(EamSort.Nodes(dt, "SORT_ID", "SORT_NAME", "SYSTEM", null));
            return root;
        }

        /// <summary>
        /// 移为 newParentId 的最后一个子分类
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeParent(string id, string newParentId)
        {
            return TreeSeq.Append(SortTable, "SORT_ID", "", id, newParentId);
        }

        /// <summary>
        /// 同级内移动：顺序号为 oldSeq 的分类移到顺序号为 newSeq 的分类之前（before）或之后（after），同级重排为 1 起连续
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeSeq(string position, string oldParent, int oldSeq, int newSeq)
        {
            string sql = "select SORT_ID from EAM_FAULT_SORT where PARENT_ID=@oldParent and SEQ=@seq";
            // Both classifications are found by sequence number under oldParent, so newSeq must
            // belong to a sibling under the same parent.
            object id = DbHelper.Scalar(sql, new { oldParent, seq = oldSeq });
            object oppId = DbHelper.Scalar(sql, new { oldParent, seq = newSeq });
            if (id == null || oppId == null)
            {
                // A sequence number with no matching sibling gives -1 before anything moves.
                return -1;
            }
            return TreeSeq.Move(SortTable, "SORT_ID", "", id.ToString(), oppId.ToString(), position);
        }

        #endregion

        #region 故障代码

        /// <summary>
        /// 设备分类的故障代码；分类为空时为全部
        /// </summary>
        public object getEAM_FaultyBySort(string sortId)
        {
            // A null sortId is bound as '', and @sortId='' then makes the filter match every row.
            return DbHelper.Query("select * from EAM_FAULT where @sortId='' or SORT_ID=@sortId order by SEQ, FAULTY_NAME", new { sortId = sortId ?? "" });
        }

        /// <returns>删除的行数；有故障记录引用时返回 -1</returns>
        public int delEAM_FaultyByPID(List<string> pids)
        {
            return DeleteKeys("EAM_FAULT", "P_ID", pids, "select count(*) from EAM_FAULT_RECORD where FAULTY_ID=@ID");
        }

        public decimal getEAM_FaultySEQ()
        {
            return Convert.ToDecimal(DbHelper.Scalar("select ifnull(max(SEQ),0) from EAM_FAULT"));
        }

        /// <returns>-1 失败</returns>
        public int addEAM_FAULTY(EAM_FAULT fault)
        {
            return Insert("EAM_FAULT", fault);
        }

        public EAM_FAULT getEAM_FaultyByPID(string pid)
        {
            return DbHelper.First<EAM_FAULT>(DbHelper.Query("select * from EAM_FAULT where P_ID=@pid", new { pid }));
        }

        /// <summary>
        /// 修改所给的列
        /// </summary>
        public int updateEAM_Faulty(EAM_FAULT fault)
        {
            return DbHelper.Update("EAM_FAULT", fault, "P_ID");
        }

        public object getEAM_Faulty()
        {
            return getEAM_FaultyBySort("");
        }

        /// <summary>
        /// 适用于设备（设备编码）的故障代码：设备分类及其上级分类的代码
        /// </summary>
        public object getEAM_Faulty(string deviceId)
        {
            // deviceId is a device code: the recursive query starts at that device's
            // classification and follows PARENT_ID upward, so for a device in B under A, the codes
            // of both B and A are returned; limit 1 takes a single device if the code repeats.
            return DbHelper.Query("select * from EAM_FAULT where SORT_ID in (with recursive s as (select SORT_ID, PARENT_ID from EAM_DEVICE_SORT "
                + "where SORT_ID=(select SORT_ID from EAM_DEVICE_INFO where DEVICE_NO=@deviceId limit 1) "
                + "union all select p.SORT_ID, p.PARENT_ID from EAM_DEVICE_SORT p join s on p.SORT_ID=s.PARENT_ID) select SORT_ID from s) order by SEQ, FAULTY_NAME", new { deviceId });
        }

        #endregion

        #region 故障、隐患记录

        /// <returns>-1 失败</returns>
        public int addEAM_FaultyRecord(EAM_FAULT_RECORD record)
        {
            return Insert("EAM_FAULT_RECORD", record);
        }

        /// <summary>
        /// 设备（设备编码）的记录：type 1 故障，0 隐患
        /// </summary>
        public object getEAM_FaultyRecordByType(int type, string deviceId)
        {
            // Compares two truth values: type 0 selects records whose SORT_ID is in the hazard
            // subtree, and any other type selects the rest; a record with a null SORT_ID makes the
            // IN test unknown, so it appears under neither type.
            return DbHelper.Query("select * from EAM_FAULT_RECORD where DEVICE_ID=@deviceId and (SORT_ID in " + HazardSorts + ") = (@type=0) order by START_DATE desc",
                new { type, deviceId });
        }

        public int delEAM_FaultyRecordByPID(List<string> pids)
        {
            // Deletes one record at a time with no reference check and returns the total count.
            return pids.Sum(pid => DbHelper.Execute("delete from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));
        }

        public EAM_FAULT_RECORD getEAM_FaultyRecordByPID(string pid)
        {
            return DbHelper.First<EAM_FAULT_RECORD>(DbHelper.Query("select * from EAM_FAULT_RECORD where P_ID=@pid", new { pid }));
        }

        /// <summary>
        /// 修改所给的列
        /// </summary>
        /// <returns>-1 失败</returns>
        public int updateEAM_FaultyRecord(EAM_FAULT_RECORD record)
        {
            try
            {
                // Exceptions become -1 here, while updateEAM_Faulty and
                // updateEAM_FaultyRecordStatus let them propagate.
                return DbHelper.Update("EAM_FAULT_RECORD", record, "P_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public int updateEAM_FaultyRecordStatus(string pid, int status)
        {
            // Returns the affected row count, which is 0 when the P_ID is unknown.
            return DbHelper.Execute("update EAM_FAULT_RECORD set STATUS=@status where P_ID=@pid", new { pid, status });
        }

        #endregion
    }
}
