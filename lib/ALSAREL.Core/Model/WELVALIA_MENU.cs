using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 菜单（MENU_TYPE 1 顶级菜单、2 子菜单、3 页面按钮挂接）
    /// </summary>
    public class WELVALIA_MENU
    {
        /// <summary>菜单ID</summary>
        public string MENU_ID { get; set; }

        /// <summary>上级菜单ID（顶级为 100000）</summary>
        public string PARENT_ID { get; set; }

        /// <summary>菜单名称</summary>
        public string MENU_NAME { get; set; }

        /// <summary>菜单标题</summary>
        public string MENU_TITLE { get; set; }

        /// <summary>链接地址（~/… 或 http://…；按钮挂接为按钮动作）</summary>
        public string NAVIGATE_URL { get; set; }

        /// <summary>打开方式</summary>
        public int? NAVIGATE_TYPE { get; set; }

        /// <summary>图标（Themes/Images 下的文件）</summary>
        public string MENU_IMG { get; set; }

        /// <summary>类型：1 顶级 2 子菜单 3 按钮</summary>
        public int? MENU_TYPE { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ { get; set; }

        /// <summary>启用：1 启用 0 停用</summary>
        public decimal? ENABLE { get; set; }

        /// <summary>挂接的页面按钮ID（MENU_TYPE 3）</summary>
        public string SOURCE_CONTROL_ID { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USERID { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
