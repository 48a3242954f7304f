/*
 * Lists the process definitions in ProcessModel.All, optionally narrowed by name, as new
 * ProcessEntity objects.
 */
using System.Collections.Generic;
using System.Linq;
using PeltaroWf.Engine.Business.Entity;
using PeltaroWf.Engine.Xpdl;

namespace PeltaroWf.Engine.Business.Manager
{
    /// <summary>
    /// 流程定义管理
    /// </summary>
    public class ProcessManager
    {
        /// <summary>
        /// 已加载的流程定义
        /// </summary>
        /// <param name="processName">名称包含此文本的流程；null 或空为全部</param>
        public IList<ProcessEntity> GetAllProcess(string processName)
        {
            // string.Contains is ordinal and case-sensitive, so "Bom" does not match "BOM". ToList
            // copies the matches into a new list when the method runs.
            return ProcessModel.All
                .Where(m => string.IsNullOrEmpty(processName) || m.ProcessName.Contains(processName))
                .Select(m => new ProcessEntity { ProcessGUID = m.ProcessGUID, ProcessCode = m.ProcessCode, ProcessName = m.ProcessName })
                .ToList();
        }
    }
}
