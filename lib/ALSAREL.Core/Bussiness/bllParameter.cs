/*
 * Reads system parameters from WELVALIA_PARAMETER as strings, looked up by name.
 */
using System;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 系统参数业务类（WELVALIA_PARAMETER）
    /// </summary>
    public static partial class bllParameter
    {
        /// <summary>
        /// 按名称取参数值
        /// </summary>
        /// <param name="name">参数名称，如 Company_Name</param>
        /// <returns>参数值；没有该参数时返回 ""</returns>
        public static string GetParameterbyname(string name)
        {
            object value = DbHelper.Scalar("select PARA_VALUE from WELVALIA_PARAMETER where PARA_NAME=@PARA_NAME",
                new { PARA_NAME = name });
            // A missing row gives null from Scalar, which becomes "", so callers cannot tell a
            // missing parameter from an empty value.
            return value == null ? "" : value.ToString();
        }
    }
}
