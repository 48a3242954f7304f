using System;

namespace ALSAREL.Component.Tools.DotNetCode
{
    /// <summary>
    /// 常用公共方法
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// 取得一个新的 GUID 字符串（每次读取都不同）
        /// </summary>
        public static string GetGuid
        {
            get
            {
                return Guid.NewGuid().ToString();
            }
        }
    }
}
