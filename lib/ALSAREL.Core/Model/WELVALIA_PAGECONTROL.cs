using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 页面按钮
    /// </summary>
    public class WELVALIA_PAGECONTROL
    {
        /// <summary>按钮ID</summary>
        public string CONTROL_ID { get; set; }

        /// <summary>按钮编号</summary>
        public string CONTROL_CODE { get; set; }

        /// <summary>按钮名称</summary>
        public string CONTROL_NAME { get; set; }

        /// <summary>图标</summary>
        public string CONTROL_IMG { get; set; }

        /// <summary>点击时执行的脚本</summary>
        public string CONTROL_ACTION { get; set; }

        /// <summary>备注</summary>
        public string CONTROL_REMARK { get; set; }

        /// <summary>位置（PageControlPosition）</summary>
        public int? CONTROL_POSITION { get; set; }

        /// <summary>类型：1 工具栏 2 表格</summary>
        public int? CONTROL_TYPE { get; set; }

        /// <summary>顺序</summary>
        public int? SEQ { get; set; }

        /// <summary>启用：1 启用 0 停用</summary>
        public int? ENABLE { get; set; }
    }
}
