/*
 * Maintains WELVALIA_ORGANIZATION rows: insert, fetch, update, guarded delete, single-flag updates
 * and drag-and-drop moves. Sibling order lives in the SEQ column. TreeSeq assigns SEQ on insert
 * and rewrites it on moves, and every list and tree query here sorts by it.
 * GetOranizationPositonTree merges departments and positions into one flat table, from which a
 * caller can build a mixed tree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 部门管理业务类（WELVALIA_ORGANIZATION）
    /// </summary>
    public partial class bllOrganizaManage
    {
        /// <summary>
        /// Passed to the DbHelper and TreeSeq helpers; the raw SQL strings below spell the table
        /// name out directly.
        /// </summary>
        private const string Table = "WELVALIA_ORGANIZATION";

        /// <summary>
        /// 新增部门，排在同级最后
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int SaveOriganization(WELVALIA_ORGANIZATION o)
        {
            // SEQ is set before the insert so the new department sorts after its existing siblings
            // under the same PARENT_ID.
            o.SEQ = TreeSeq.NextSeq(Table, "", o.PARENT_ID);
            return DbHelper.Insert(Table, o);
        }

        /// <summary>
        /// 按ID取部门
        /// </summary>
        public WELVALIA_ORGANIZATION GetOriganizationbyID(string id)
        {
            return DbHelper.First<WELVALIA_ORGANIZATION>(DbHelper.Query("select * from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@ID", new { ID = id }));
        }

        /// <summary>
        /// 修改部门的编号、名称、备注、筛选部门标志、启用
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int EditOriganizationByID(WELVALIA_ORGANIZATION o)
        {
            // The update is keyed on ORGANIZATION_ID of the passed object.
            return DbHelper.Update(Table, o, "ORGANIZATION_ID");
        }

        /// <summary>
        /// 删除部门；有下级部门或岗位的部门不删除
        /// </summary>
        /// <returns>删除的行数</returns>
        public int DelOriganization(string id)
        {
            // One round trip adds the child-department count to the count of positions whose
            // DEPT_ID is this department. For example, 2 children plus 1 position gives 3, and the
            // delete is skipped.
            object used = DbHelper.Scalar("select (select count(*) from WELVALIA_ORGANIZATION where PARENT_ID=@ID) + (select count(*) from WELVALIA_POSITION where DEPT_ID=@ID)", new { ID = id });
            if (Convert.ToInt32(used) > 0)
            {
                // A blocked delete returns 0, which is the same value a delete of a nonexistent ID
                // returns.
                return 0;
            }
            return DbHelper.Execute("delete from WELVALIA_ORGANIZATION where ORGANIZATION_ID=@ID", new { ID = id });
        }

        /// <summary>
        /// 修改启用状态（ENABLE）
        /// </summary>
        public void ChangeStatus(WELVALIA_ORGANIZATION o)
        {
            // Writes only ENABLE and leaves every other column untouched.
            DbHelper.Execute("update WELVALIA_ORGANIZATION set ENABLE=@ENABLE where ORGANIZATION_ID=@ID", new { o.ENABLE, ID = o.ORGANIZATION_ID });
        }

        /// <summary>
        /// 修改筛选部门标志（isscdept）
        /// </summary>
        public void ChangeStatus_1(WELVALIA_ORGANIZATION o)
        {
            // The model property isscdept is written to column ISSCDEPT; bllPplan.GetScDep filters
            // on this column to list production workshops.
            DbHelper.Execute("update WELVALIA_ORGANIZATION set ISSCDEPT=@FLAG where ORGANIZATION_ID=@ID", new { FLAG = o.isscdept, ID = o.ORGANIZATION_ID });
        }

        /// <summary>
        /// 拖为另一部门的下级（排在最后）
        /// </summary>
        /// <returns>-1 失败</returns>
        public int ChangeParent(string id, string newParentId)
        {
            // Delegates to TreeSeq.Append with the key column name; both the move and the return
            // code come from there.
            return TreeSeq.Append(Table, "ORGANIZATION_ID", "", id, newParentId);
        }

        /// <summary>
        /// 拖到目标部门之前/之后，同级顺序重排为 1 起连续
        /// </summary>
        /// <param name="id">拖动的部门</param>
        /// <param name="oppId">目标部门</param>
        /// <param name="position">before / after</param>
        /// <returns>-1 失败</returns>
        public int ChangeSeq(string id, string oppId, string position, string oldParentId, int oldSeq, int newSeq)
        {
            // Only id, oppId and position are passed on to TreeSeq.Move, which does the move and
            // the renumbering.
            return TreeSeq.Move(Table, "ORGANIZATION_ID", "", id, oppId, position);
        }

        /// <summary>
        /// 全部部门（按同级顺序）
        /// </summary>
        public List<WELVALIA_ORGANIZATION> GetList()
        {
            // The name sort breaks ties between siblings with equal SEQ.
            return DbHelper.ToList<WELVALIA_ORGANIZATION>(DbHelper.Query("select * from WELVALIA_ORGANIZATION order by SEQ, ORGANIZATION_NAME"));
        }

        /// <summary>
        /// 部门与岗位合成的树（岗位 TYPE 为 "1"，挂在所属部门下）
        /// </summary>
        public DataTable GetOranizationPositonTree()
        {
            // Position columns are mapped onto the department columns: P_ID becomes the node ID,
            // DEPT_ID the parent, the code is empty and ENABLE is fixed at 1. TYPE '0' or '1'
            // tells the two kinds apart. Sorting by TYPE first puts every department before every
            // position, so a builder reading in order meets each department before the positions
            // under it.
            string sql = "select ORGANIZATION_ID, PARENT_ID, ORGANIZATION_CODE, ORGANIZATION_NAME, ORGANIZATION_REMARK, SEQ, '0' TYPE, ENABLE from WELVALIA_ORGANIZATION "
                       + "union all select P_ID, DEPT_ID, '', POSITION_NAME, POSITION_DSCR, SEQ_NO, '1', 1 from WELVALIA_POSITION "
                       + "order by TYPE, SEQ";
            return DbHelper.Query(sql);
        }
    }
}
