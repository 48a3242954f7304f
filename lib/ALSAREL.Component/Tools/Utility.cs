/*
 * Declared in the System namespace so ToInt is visible wherever System is imported. Both overloads
 * parse the value's trimmed string form.
 */
namespace System
{
    /// <summary>
    /// 类型转换
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 转为整数，不能转换时为 0
        /// </summary>
        public static int ToInt(object value)
        {
            return ToInt(value, 0);
        }

        /// <summary>
        /// 转为整数，不能转换时为 defaultValue
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            int result;
            // " 42 " parses to 42, while "4.5", "", "abc" or null give defaultValue.
            return value != null && int.TryParse(value.ToString().Trim(), out result) ? result : defaultValue;
        }
    }
}
