using PELTARO.Component.Logging;

namespace ALSAREL.Component.Tools.DotNetCode
{
    /// <summary>
    /// 操作日志
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// 操作类型（即 LogType 的数据操作类型）
        /// </summary>
        public enum OperateType
        {
            /// <summary>新增数据</summary>
            AddNew = (int)LogType.新增数据,
            /// <summary>修改数据</summary>
            Modify = (int)LogType.修改数据,
            /// <summary>删除数据</summary>
            DeleteGroup = (int)LogType.删除数据
        }
    }
}
