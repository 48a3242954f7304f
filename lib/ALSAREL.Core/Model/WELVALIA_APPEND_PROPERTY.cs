using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 附加属性定义 WELVALIA_APPEND_PROPERTY
    /// </summary>
    public class WELVALIA_APPEND_PROPERTY
    {
        /// <summary>
        /// 属性ID（也是页面上生成的控件ID）
        /// </summary>
        public string PROPERTY_ID { get; set; }

        /// <summary>
        /// 所属功能ID
        /// </summary>
        public string PROPERTY_FUNCTION_ID { get; set; }

        /// <summary>
        /// 属性名称
        /// </summary>
        public string PROPERTY_NAME { get; set; }

        /// <summary>
        /// 控件类型（1 文本框，2 下拉框，3 日期）
        /// </summary>
        public decimal? PROPERTY_CONTROL_TYPE { get; set; }

        /// <summary>
        /// 验证方式（NotNull、Num、Double、Phone、Mobile、Email、IP、Url，空为不验证）
        /// </summary>
        public string PROPERTY_CONTROL_VALITADOR { get; set; }

        /// <summary>
        /// 下拉框数据源（以 | 分隔）
        /// </summary>
        public string PROPERTY_CONTROL_DATASOURCE { get; set; }

        /// <summary>
        /// 启用（1 启用，0 停用）
        /// </summary>
        public int? ENABLE { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public int? SEQ { get; set; }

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
        /// 控件类型名称
        /// </summary>
        public string CONTROL_TYPE_NAME
        {
            get { return PROPERTY_CONTROL_TYPE == 1 ? "文本框" : PROPERTY_CONTROL_TYPE == 2 ? "下拉框" : PROPERTY_CONTROL_TYPE == 3 ? "日期" : null; }
        }

        /// <summary>
        /// 启用状态名称
        /// </summary>
        public string ENABLE_NAME
        {
            get { return ENABLE == 1 ? "启用" : "停用"; }
        }
    }
}
