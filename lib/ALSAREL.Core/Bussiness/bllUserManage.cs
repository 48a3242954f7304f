/*
 * Handles login-side user access and the software licence. It looks up users by account or card
 * (enabled users only), fetches a single user, and updates online state while recording login time
 * and client IP. It also stores and checks the grant code kept in WELVALIA_PARAMETER under
 * GRANT_CODE. Getauthorization reads what SaveGrant writes, so the two share that parameter row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 用户管理业务类（WELVALIA_USERINFO）
    /// </summary>
    public partial class bllUserManage
    {
        /// <summary>
        /// 授权码在参数表 WELVALIA_PARAMETER 中的名称
        /// </summary>
        private const string GrantParameterName = "GRANT_CODE";

        /// <summary>
        /// 按登录账号查找启用的用户
        /// </summary>
        /// <param name="account">登录账号（大写）</param>
        /// <returns>用户行（USER_ID、USER_NUM、USER_ACCOUNT、USER_NAME、USER_PWD…）；没有时为空表</returns>
        public DataTable FindUserByAccount(string account)
        {
            // Matching is exact on USER_ACCOUNT as stored; no case folding happens here. Disabled
            // users are filtered out, so they are never returned.
            string sql = "select * from WELVALIA_USERINFO where USER_ACCOUNT=@USER_ACCOUNT and ENABLE=1";
            return DbHelper.Query(sql, new { USER_ACCOUNT = account });
        }

        /// <summary>
        /// 按卡号查找启用的用户（USER_ID、USER_NUM、USER_NAME、DEPT_ID 所在车间）
        /// </summary>
        public DataTable FindUserByUsercard(string cardNo)
        {
            return DbHelper.Query("select * from WELVALIA_USERINFO where USERCARD=@USERCARD and ENABLE=1", new { USERCARD = cardNo });
        }

        /// <summary>
        /// 按用户ID取用户；没有时为 null
        /// </summary>
        public WELVALIA_USERINFO GetUser(string userId)
        {
            List<WELVALIA_USERINFO> list = DbHelper.ToList<WELVALIA_USERINFO>(DbHelper.Query("select * from WELVALIA_USERINFO where USER_ID=@USER_ID", new { USER_ID = userId }));
            // DbHelper.ToList maps every row, but only the first is used. An empty result becomes
            // null, which bllUserInfo.GetUserName relies on.
            return list.Count == 0 ? null : list[0];
        }

        /// <summary>
        /// 更新用户在线状态，同时记录登录时间（上线时也记录登录IP）
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="state">状态（UserState）</param>
        /// <returns>影响行数；失败或没有该用户时返回 -1</returns>
        public int UpdateUserState(string userId, int state)
        {
            try
            {
                string ip = null;
                // The IP is looked up only when going online; for any other state it stays null.
                if (state == (int)UserState.Online)
                {
                    ip = GetClientIp();
                }
                // ifnull keeps the previous LOGIN_IP when the new one is null. Going offline, or
                // running outside a web request, therefore leaves the last IP intact while
                // LOGIN_DATE is still refreshed.
                string sql = "update WELVALIA_USERINFO set STATE=@STATE, LOGIN_DATE=now(), LOGIN_IP=ifnull(@LOGIN_IP, LOGIN_IP) where USER_ID=@USER_ID";
                int result = DbHelper.Execute(sql, new { STATE = state, LOGIN_IP = ip, USER_ID = userId });
                // Zero affected rows, meaning no such user, is folded into -1 just like an
                // exception.
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 验证软件授权：保存的授权码等于本机机器码（CPU 信息 + 磁盘序列号）的 32 位 MD5 时有效
        /// </summary>
        /// <returns>"3" 表示授权有效，否则为提示信息</returns>
        public string Getauthorization()
        {
            // A blank grant code returns the prompt before the machine fingerprint is ever
            // computed.
            string grant = bllParameter.GetParameterbyname(GrantParameterName).Trim();
            if (grant.Length == 0)
            {
                return "软件未授权，请输入授权码重新注册！";
            }
            string machine = DotNetServerInfo.GetCpuInfo() + DotNetServerInfo.GetDiskVolumeSerialNumber();
            // Plain string equality, so the stored code must match the hash character for
            // character, including letter case.
            if (grant == Md5Helper.MD5(machine, 32))
            {
                // Callers test for the literal "3"; any other return value is a message to show.
                return "3";
            }
            return "软件未授权或授权码无效，请重新注册！";
        }

        /// <summary>
        /// 保存授权码
        /// </summary>
        /// <param name="grantCode">授权码</param>
        /// <returns>大于 0 成功，-1 失败</returns>
        public int SaveGrant(string grantCode)
        {
            // Null or whitespace input is rejected before any database work.
            if (string.IsNullOrWhiteSpace(grantCode))
            {
                return -1;
            }
            try
            {
                var para = new { PARA_NAME = GrantParameterName, PARA_VALUE = grantCode.Trim(), PARA_REMARK = "软件授权码" };
                // Update first, and insert only when nothing was affected. The parameter row is
                // thus created on first save and updated afterwards, and the remark is written
                // only on insert.
                int result = DbHelper.Execute("update WELVALIA_PARAMETER set PARA_VALUE=@PARA_VALUE where PARA_NAME=@PARA_NAME", para);
                if (result <= 0)
                {
                    result = DbHelper.Execute("insert into WELVALIA_PARAMETER (PARA_NAME, PARA_VALUE, PARA_REMARK) values (@PARA_NAME, @PARA_VALUE, @PARA_REMARK)", para);
                }
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 当前请求的客户端IP；不在请求中时返回 null
        /// </summary>
        private static string GetClientIp()
        {
            try
            {
                // HttpContext.Current is null outside an ASP.NET request, for example on a
                // background thread, and then no IP is recorded.
                HttpContext context = HttpContext.Current;
                if (context == null)
                {
                    return null;
                }
                return context.Request.UserHostAddress;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 全部用户的 USER_ID（通知用）
        /// </summary>
        public DataTable GetAllUserManageofUserNN()
        {
            return DbHelper.Query("select USER_ID from WELVALIA_USERINFO where USER_ID is not null and ENABLE=1");
        }
    }
}
