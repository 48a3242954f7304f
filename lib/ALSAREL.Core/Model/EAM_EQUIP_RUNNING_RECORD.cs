using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 装置开停记录 EAM_EQUIP_RUNNING_RECORD
    /// </summary>
    public class EAM_EQUIP_RUNNING_RECORD
    {
        /// <summary>单据ID</summary>
        public string P_ID { get; set; }

        /// <summary>装置编号</summary>
        public string EQ_ID { get; set; }

        /// <summary>装置名称</summary>
        public string EQ_NAME { get; set; }

        /// <summary>类型（0 停，1 开）</summary>
        public decimal? TYPE { get; set; }

        /// <summary>计划日期</summary>
        public DateTime? PLAN_DATE { get; set; }

        /// <summary>实际日期</summary>
        public DateTime? ACTUAL_DATE { get; set; }

        /// <summary>原因</summary>
        public string REASON { get; set; }

        /// <summary>备注</summary>
        public string REMARK { get; set; }

        /// <summary>操作人</summary>
        public string CREATE_USER { get; set; }

        /// <summary>操作时间</summary>
        public DateTime? CREATE_DATE { get; set; }
    }
}
