using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 业务记录与流程实例的对应（读自流程实例）
    /// </summary>
    public class WFREFER
    {
        /// <summary>
        /// 业务记录主键
        /// </summary>
        public string RECORDGUID { get; set; }

        /// <summary>
        /// 流程实例ID
        /// </summary>
        public int PROCESSINSTANCEID { get; set; }

        /// <summary>
        /// 流程GUID
        /// </summary>
        public string PROCESSGUID { get; set; }
    }
}
