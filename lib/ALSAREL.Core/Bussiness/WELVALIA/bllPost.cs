/*
 * Manages positions (WELVALIA_POSITION) and their assignment to users (WELVALIA_USER_POSITION).
 * Position reads share PositionSql, which adds the department name from WELVALIA_ORGANIZATION.
 * Deleting a position removes its user links first. A user's assignments are cleared with
 * delUserPosition and added with AddUserPosition, whose insert ignore skips rows the database
 * rejects as duplicates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 岗位业务类（WELVALIA_POSITION、WELVALIA_USER_POSITION）
    /// </summary>
    public partial class bllPost
    {
        /// <summary>
        /// The left join keeps positions whose DEPT_ID has no matching organization;
        /// ORGANIZATION_ID and DEPT_NAME then come back null. Callers append " order by" or "
        /// where" to this text, so it must end without either clause.
        /// </summary>
        private const string PositionSql = "select p.P_ID, p.POSITION_NAME, p.POSITION_DSCR, p.DEPT_ID, o.ORGANIZATION_ID, o.ORGANIZATION_NAME DEPT_NAME, "
                                         + "p.SEQ_NO, p.CREATE_USER, p.CREATE_DATE from WELVALIA_POSITION p left join WELVALIA_ORGANIZATION o on o.ORGANIZATION_ID=p.DEPT_ID";

        /// <summary>
        /// 全部岗位（含所属部门名称 DEPT_NAME）
        /// </summary>
        public DataTable GetAllPosition()
        {
            return DbHelper.Query(PositionSql + " order by p.SEQ_NO");
        }

        /// <summary>
        /// 删除岗位及用户与它的关联
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int DelPosition(string pId)
        {
            // Links are deleted before the position so no link is left pointing at it. Only the
            // position delete count is returned, so 0 means no such position even if links were
            // removed.
            DbHelper.Execute("delete from WELVALIA_USER_POSITION where POSITION_ID=@P_ID", new { P_ID = pId });
            return DbHelper.Execute("delete from WELVALIA_POSITION where P_ID=@P_ID", new { P_ID = pId });
        }

        /// <summary>
        /// 新增岗位
        /// </summary>
        /// <returns>-100 失败</returns>
        public int InsertPOSITION(WELVALIA_POSITION p)
        {
            try
            {
                // Any insert exception is mapped to -100 below.
                return DbHelper.Insert("WELVALIA_POSITION", p);
            }
            catch (Exception)
            {
                return -100;
            }
        }

        /// <summary>
        /// 全部岗位行（行数用于新岗位的顺序号）
        /// </summary>
        public DataTable GetPOSITION()
        {
            return DbHelper.Query("select * from WELVALIA_POSITION");
        }

        /// <summary>
        /// 修改岗位描述、名称、所属部门
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int UpdatePosition(string pId, string positionDscr, string positionName, string deptId)
        {
            // Returns the rows affected; 0 when pId matches no position.
            return DbHelper.Execute("update WELVALIA_POSITION set POSITION_DSCR=@DSCR, POSITION_NAME=@NAME, DEPT_ID=@DEPT where P_ID=@P_ID",
                new { DSCR = positionDscr, NAME = positionName, DEPT = deptId, P_ID = pId });
        }

        /// <summary>
        /// 一个岗位（ORGANIZATION_ID 为所属部门）
        /// </summary>
        public DataTable GetOnePositionByID(string pId)
        {
            // The where clause is appended to the shared select, so the result has at most the
            // columns of GetAllPosition.
            return DbHelper.Query(PositionSql + " where p.P_ID=@P_ID", new { P_ID = pId });
        }

        /// <summary>
        /// 用户的岗位（POSITION_ID）
        /// </summary>
        public DataTable GetUserPosition(string userId)
        {
            return DbHelper.Query("select * from WELVALIA_USER_POSITION where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 删除用户的全部岗位
        /// </summary>
        public bool delUserPosition(string userId)
        {
            DbHelper.Execute("delete from WELVALIA_USER_POSITION where USER_ID=@USER_ID", new { USER_ID = userId });
            // Returns true however many rows were deleted, zero included.
            return true;
        }

        /// <summary>
        /// 添加用户岗位（已有的不重复添加）
        /// </summary>
        public bool AddUserPosition(List<WELVALIA_USER_POSITION> l)
        {
            try
            {
                foreach (WELVALIA_USER_POSITION p in l)
                {
                    // insert ignore (MySQL) skips a row that would break a unique key instead of
                    // failing, and a null DEFAULT_FLAG is stored as 0. Rows run as separate
                    // statements, so an exception part way leaves earlier rows inserted and
                    // returns false.
                    DbHelper.Execute("insert ignore into WELVALIA_USER_POSITION (P_ID, POSITION_ID, USER_ID, DEFAULT_FLAG) values (@P_ID, @POSITION_ID, @USER_ID, @DEFAULT_FLAG)",
                        new { p.P_ID, p.POSITION_ID, p.USER_ID, DEFAULT_FLAG = p.DEFAULT_FLAG ?? 0 });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
