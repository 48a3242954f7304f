using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 润滑点 EAM_LUBRICATION_POINT（周期、提前量以小时计）
    /// </summary>
    public class EAM_LUBRICATION_POINT
    {
        /// <summary>
        /// 主键（GUID）
        /// </summary>
        public string P_ID { get; set; }

        /// <summary>
        /// 设备ID（EAM_DEVICE_INFO.P_ID）
        /// </summary>
        public string DEVICE_ID { get; set; }

        /// <summary>
        /// 润滑点编号
        /// </summary>
        public string POINT_NO { get; set; }

        /// <summary>
        /// 部位
        /// </summary>
        public string POSITION { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string DESCRIPTION { get; set; }

        /// <summary>
        /// 润滑类型
        /// </summary>
        public string LUBRICATION_TYPE { get; set; }

        /// <summary>
        /// 润滑方式
        /// </summary>
        public string LUBRICATION_WAY { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string METER_UNIT { get; set; }

        /// <summary>
        /// 标准油品
        /// </summary>
        public string STANDARD_OIL_ID { get; set; }

        /// <summary>
        /// 标准加油量
        /// </summary>
        public decimal? STANDARD_ADD_AMOUNT { get; set; }

        /// <summary>
        /// 加油周期（小时）
        /// </summary>
        public decimal? ADD_CYCLE { get; set; }

        /// <summary>
        /// 加油提前提醒（小时）
        /// </summary>
        public decimal? ADD_ADVANCE_HOUR { get; set; }

        /// <summary>
        /// 标准换油量
        /// </summary>
        public decimal? STANDARD_CHANGE_AMOUNT { get; set; }

        /// <summary>
        /// 换油周期（小时）
        /// </summary>
        public decimal? CHANGE_CYCLE { get; set; }

        /// <summary>
        /// 换油提前提醒（小时）
        /// </summary>
        public decimal? CHANGE_ADVANCE_HOUR { get; set; }

        /// <summary>
        /// 负责人ID
        /// </summary>
        public string MANAGE_PERSON_ID { get; set; }

        /// <summary>
        /// 负责人
        /// </summary>
        public string MANAGE_PERSON_NAME { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>
        public decimal? SEQ_NO { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CREATE_DATE { get; set; }

        /// <summary>
        /// 创建人（用户ID）
        /// </summary>
        public string CREATE_USER { get; set; }
    }
}
