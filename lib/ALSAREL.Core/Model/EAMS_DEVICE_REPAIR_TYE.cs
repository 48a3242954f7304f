using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备维修类型 EAMS_DEVICE_REPAIR_TYE
    /// </summary>
    public class EAMS_DEVICE_REPAIR_TYE
    {
        /// <summary>维修类型编号</summary>
        public string REPAIR_ID { get; set; }

        /// <summary>维修类型名称</summary>
        public string REPAIR_NAME { get; set; }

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
