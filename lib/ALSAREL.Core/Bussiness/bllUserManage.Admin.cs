/*
 * Serves the user-maintenance screens: list and detail queries built on the shared UserSql select,
 * password, profile and enable updates, deletion together with link rows, role and group links,
 * and the colleague tree. GetAllUser flattens departments, positions and enabled users into one
 * table of id and parent rows. InitUserTreeByUser then plants a company node with id 100000, and
 * AddUserNodes recursively hangs every row under the node whose id equals its PARENT_ID. All
 * persistence goes through DbHelper with named parameters.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户管理业务类：用户维护、用户的角色与用户组、同事树
    /// </summary>
    public partial class bllUserManage
    {
        /// <summary>
        /// 用户及显示列：sex、online、enable_chinese、CREATE_USER、MODIFY_USER
        /// </summary>
        private const string UserSql = "select u.*, case u.USER_SEX when 1 then '男' else '女' end sex, case u.STATE when 1 then '在线' else '离线' end online, "
            + "case u.ENABLE when 1 then '启用' else '停用' end enable_chinese, "
            + "case u.CREATE_USERID when 'admin' then '系统管理员' else ifnull(c.USER_NAME, u.CREATE_USERID) end CREATE_USER, "
            + "case u.MODIFY_USERID when 'admin' then '系统管理员' else ifnull(m.USER_NAME, u.MODIFY_USERID) end MODIFY_USER "
            + "from WELVALIA_USERINFO u left join WELVALIA_USERINFO c on c.USER_ID=u.CREATE_USERID left join WELVALIA_USERINFO m on m.USER_ID=u.MODIFY_USERID";

        /// <summary>
        /// 按用户ID取用户（一行）
        /// </summary>
        public DataTable GetUserByUID(string userId)
        {
            // An unknown id yields an empty table. Creator and modifier names fall back to the raw
            // id when that user row no longer exists.
            return DbHelper.Query(UserSql + " where u.USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 用户列表
        /// </summary>
        public DataTable GetAllUserManageofUser()
        {
            return DbHelper.Query(UserSql + " order by u.USER_NUM");
        }

        /// <summary>
        /// 最后登录时间、登录IP
        /// </summary>
        public DataTable GetUserLoginInfo(string userId)
        {
            return DbHelper.Query("select LOGIN_DATE, LOGIN_IP from WELVALIA_USERINFO where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="md5">新密码的 MD5</param>
        public bool UpdateUserPassword(string userId, string md5)
        {
            // True when the update reports at least one affected row. The value is stored exactly
            // as passed; no hashing happens here.
            return DbHelper.Execute("update WELVALIA_USERINFO set USER_PWD=@PWD where USER_ID=@USER_ID", new { PWD = md5, USER_ID = userId }) > 0;
        }

        /// <summary>
        /// 部门、岗位、启用的用户合成的树：USER_ID、USER_NAME、PARENT_ID（顶级 100000）、STATE（"1" 在线）、TYP（DEPT/POSITION/USER）
        /// </summary>
        public DataTable GetAllUser(string userId)
        {
            // Departments use their own parent, positions hang under DEPT_ID, and users hang under
            // their position, or under 100000 when they hold none. A user with several positions
            // yields one row per position and so appears under each. Only user rows carry a real
            // STATE; the other rows get '0'.
            string sql = "select ORGANIZATION_ID USER_ID, ORGANIZATION_NAME USER_NAME, PARENT_ID, '0' STATE, 'DEPT' TYP, SEQ from WELVALIA_ORGANIZATION where ENABLE=1 "
                       + "union all select P_ID, POSITION_NAME, DEPT_ID, '0', 'POSITION', SEQ_NO from WELVALIA_POSITION "
                       + "union all select u.USER_ID, u.USER_NAME, ifnull(p.POSITION_ID, '100000'), cast(u.STATE as char), 'USER', 0 "
                       + "from WELVALIA_USERINFO u left join WELVALIA_USER_POSITION p on p.USER_ID=u.USER_ID where u.ENABLE=1 order by SEQ, USER_NAME";
            return DbHelper.Query(sql);
        }

        /// <summary>
        /// 同事树：填入 root（为 null 时新建），根节点 100000 下为部门、岗位、用户（在线/离线图标）
        /// </summary>
        public NodeCollection InitUserTreeByUser(NodeCollection root, string userId)
        {
            // A collection supplied by the caller is appended to, so calling twice on the same
            // collection adds a second company node.
            if (root == null)
            {
                root = new NodeCollection();
            }
            // NodeID 100000 matches the root parent used by GetAllUser. That is what lets the
            // first AddUserNodes pass find top-level departments and users without a position.
            Node company = new Node { NodeID = "100000", Text = bllParameter.GetParameterbyname("Company_Name"), Icon = Icon.House, Expanded = true };
            root.Add(company);
            AddUserNodes(GetAllUser(userId), company);
            return root;
        }

        private void AddUserNodes(DataTable dt, Node parent)
        {
            // Children are found by a DataTable filter on PARENT_ID. Single quotes in the id are
            // doubled so the filter expression stays well formed; for example, id a'b becomes
            // 'a''b'.
            foreach (DataRow row in dt.Select("PARENT_ID='" + parent.NodeID.Replace("'", "''") + "'"))
            {
                string typ = row["TYP"].ToString();
                // STATE was cast to text in the query, so online means the string 1. Department
                // and position rows always read as offline.
                bool online = row["STATE"].ToString() == "1";
                Node node = new Node { NodeID = row["USER_ID"].ToString(), Text = row["USER_NAME"].ToString() };
                node.CustomAttributes.Add(new ConfigItem("TYP", typ, ParameterMode.Value));
                node.CustomAttributes.Add(new ConfigItem("STATE", row["STATE"].ToString(), ParameterMode.Value));
                parent.Children.Add(node);
                if (typ == "USER")
                {
                    node.Icon = online ? Icon.User : Icon.UserAstronaut;
                    node.Qtitle = online ? "在线" : "离线";
                    node.Leaf = true;
                }
                else
                {
                    node.Icon = Icon.Building;
                    node.Expanded = true;
                    // Depth-first recursion over the same table: each department or position
                    // collects its own children before the next sibling is handled.
                    AddUserNodes(dt, node);
                    // Set after the recursion so that an empty department or position renders as a
                    // leaf rather than an expandable folder.
                    node.Leaf = node.Children.Count == 0;
                }
            }
        }

        /// <summary>
        /// 删除用户及其角色、用户组、岗位、快捷菜单
        /// </summary>
        /// <returns>大于 0 成功</returns>
        public int DelList_WELVALIA_USERINFO(string userId)
        {
            // Link rows are deleted first, each by its own statement, and their counts are not
            // returned.
            foreach (string table in new[] { "WELVALIA_USER_ROLE", "WELVALIA_USER_GROUP", "WELVALIA_USER_POSITION", "WELVALIA_QUICK_MENU" })
            {
                DbHelper.Execute("delete from " + table + " where USER_ID=@USER_ID", new { USER_ID = userId });
            }
            // Only this count reaches the caller, so an unknown user yields 0 even though the link
            // deletes ran.
            return DbHelper.Execute("delete from WELVALIA_USERINFO where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 启用/停用用户（按 USER_ID 改 ENABLE）
        /// </summary>
        public void ChangeEnableStatus(WELVALIA_USERINFO m)
        {
            DbHelper.Execute("update WELVALIA_USERINFO set ENABLE=@ENABLE where USER_ID=@USER_ID", new { m.ENABLE, m.USER_ID });
        }

        /// <summary>
        /// 修改用户基本资料
        /// </summary>
        public bool Update_USERINFRO(string userId, WELVALIA_USERINFO m)
        {
            try
            {
                // The passed id overrides whatever USER_ID the model carried. USER_ID is also the
                // key column that DbHelper.Update matches on.
                m.USER_ID = userId;
                return DbHelper.Update("WELVALIA_USERINFO", m, "USER_ID") > 0;
            }
            catch (Exception)
            {
                // Any database exception is reported as false, the same result as an update that
                // touched no row.
                return false;
            }
        }

        /// <summary>
        /// 修改本人的手机与邮箱
        /// </summary>
        public bool Update_USERINFRO_OWN(string userId, WELVALIA_USERINFO m)
        {
            // Only MOBILE and EMAIL change, and the user is recorded as their own modifier, timed
            // by the database clock.
            return DbHelper.Execute("update WELVALIA_USERINFO set MOBILE=@MOBILE, EMAIL=@EMAIL, MODIFY_USERID=@USER_ID, MODIFY_DATE=now() where USER_ID=@USER_ID",
                new { m.MOBILE, m.EMAIL, USER_ID = userId }) > 0;
        }

        /// <summary>
        /// 用户直接持有的角色（ROLE_ID）
        /// </summary>
        public DataTable getUserRoleByUserID(string userId)
        {
            return DbHelper.Query("select ROLE_ID from WELVALIA_USER_ROLE where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 用户所属用户组（USERGROUP_ID）
        /// </summary>
        public DataTable getUserGroupByUserID(string userId)
        {
            return DbHelper.Query("select USERGROUP_ID from WELVALIA_USER_GROUP where USER_ID=@USER_ID", new { USER_ID = userId });
        }

        /// <summary>
        /// 新增用户
        /// </summary>
        /// <returns>-100 失败</returns>
        public long AddUserBasic(WELVALIA_USERINFO m)
        {
            try
            {
                return DbHelper.Insert("WELVALIA_USERINFO", m);
            }
            catch (Exception)
            {
                // On success this returns whatever DbHelper.Insert yields; any exception collapses
                // to -100.
                return -100;
            }
        }

        /// <summary>
        /// 给用户添加角色
        /// </summary>
        /// <returns>-100 失败</returns>
        public int Add_USER_ROLE(string userId, string roleId)
        {
            return AddLink("WELVALIA_USER_ROLE", "ROLE_ID", userId, roleId);
        }

        /// <summary>
        /// 把用户加入用户组
        /// </summary>
        /// <returns>-100 失败</returns>
        public int Add_WELVALIA_USER_GROUP(string userId, string groupId)
        {
            return AddLink("WELVALIA_USER_GROUP", "USERGROUP_ID", userId, groupId);
        }

        private static int AddLink(string table, string column, string userId, string id)
        {
            // An empty or null id returns -100 without touching the database.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(id))
            {
                return -100;
            }
            try
            {
                // Table and column come only from the two fixed callers. With insert ignore, a
                // pair that would break a unique key is skipped and 0 is returned rather than
                // -100.
                return DbHelper.Execute("insert ignore into " + table + " (USER_ID, " + column + ") values (@USER_ID, @ID)", new { USER_ID = userId, ID = id });
            }
            catch (Exception)
            {
                return -100;
            }
        }

        /// <summary>
        /// 全部工号（第 0 列 USER_NUM）
        /// </summary>
        public DataTable getAllUserNum()
        {
            return DbHelper.Query("select USER_NUM from WELVALIA_USERINFO");
        }
    }
}
