using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 用户信息 WELVALIA_USERINFO
    /// </summary>
    public class WELVALIA_USERINFO
    {
        /// <summary>
        /// 用户ID（GUID）
        /// </summary>
        public string USER_ID { get; set; }

        /// <summary>
        /// 密码（MD5，32 位大写）
        /// </summary>
        public string USER_PWD { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string USER_NUM { get; set; }

        /// <summary>
        /// 登录账号（大写）
        /// </summary>
        public string USER_ACCOUNT { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string USER_NAME { get; set; }

        /// <summary>
        /// 性别（1 男，0 女）
        /// </summary>
        public decimal? USER_SEX { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string MOBILE { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string EMAIL { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string usercard { get; set; }

        /// <summary>
        /// 是否启用（1 启用，0 停用）
        /// </summary>
        public decimal? ENABLE { get; set; }

        /// <summary>
        /// 是否管理者（1 是，0 否）
        /// </summary>
        public int? ismanager { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        public string USER_LANGUAGE { get; set; }

        /// <summary>
        /// 主题
        /// </summary>
        public string THEME { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string USER_REMARK { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CREATE_USERID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string MODIFY_USERID { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime? LOGIN_DATE { get; set; }

        /// <summary>
        /// 最后登录IP
        /// </summary>
        public string LOGIN_IP { get; set; }

        /// <summary>
        /// 在线状态（UserState：1 在线，0 离线）
        /// </summary>
        public int? STATE { get; set; }
    }
}
