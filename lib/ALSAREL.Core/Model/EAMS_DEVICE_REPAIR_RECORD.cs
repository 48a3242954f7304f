using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备维修记录（完成的维修申请） EAMS_DEVICE_REPAIR_RECORD
    /// </summary>
    public class EAMS_DEVICE_REPAIR_RECORD
    {
        /// <summary>主键</summary>
        public string GUID_ID { get; set; }

        /// <summary>设备编码</summary>
        public string DEVICE_NO { get; set; }

        /// <summary>设备名称</summary>
        public string DEVICE_NAME { get; set; }

        /// <summary>维修类型</summary>
        public string REPAIR_TYPE { get; set; }

        /// <summary>维修等级</summary>
        public string REPAIR_LEVEL { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>申请人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>申请时间</summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>完成人</summary>
        public string MODIFY_USER { get; set; }

        /// <summary>完成时间</summary>
        public DateTime? MODIFY_DATE { get; set; }

        /// <summary>启用</summary>
        public string ENABLE { get; set; }
    }
}
