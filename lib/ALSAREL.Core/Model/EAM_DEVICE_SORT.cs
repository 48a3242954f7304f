using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备分类（树，根的 PARENT_ID 为 SYSTEM）
    /// </summary>
    public class EAM_DEVICE_SORT
    {
        /// <summary>分类编码</summary>
        public string SORT_ID { get; set; }

        /// <summary>分类名称</summary>
        public string SORT_NAME { get; set; }

        /// <summary>分类描述</summary>
        public string SORT_DSCR { get; set; }

        /// <summary>父分类编码</summary>
        public string PARENT_ID { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>创建人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>创建时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>修改人</summary>
        public string MODIFY_USER { get; set; }

        /// <summary>修改时间</summary>
        public DateTime? MODIFY_DATE { get; set; }
    }
}
