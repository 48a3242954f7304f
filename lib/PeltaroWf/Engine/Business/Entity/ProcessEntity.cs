/*
 * Carries the GUID, code and name of one loaded process definition for listing.
 */
using System;

namespace PeltaroWf.Engine.Business.Entity
{
    /// <summary>
    /// 流程定义（列表用）
    /// </summary>
    public class ProcessEntity
    {
        /// <summary>流程 GUID（各业务模块的流程编号配置项即此值）</summary>
        public Guid ProcessGUID { get; set; }

        public string ProcessCode { get; set; }

        public string ProcessName { get; set; }
    }
}
