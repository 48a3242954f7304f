/*
 * Holds the regular expressions and matching messages used to validate input, and applies them by
 * validator name in Check. The fields are public and writable, so changing one affects every page
 * and every Check call that reads it.
 */
using System.Text.RegularExpressions;

namespace ALSAREL.Component.Tools.DotNetCode
{
    /// <summary>
    /// 输入验证：正则表达式及其提示文字（页面控件的 Regex/RegexText 与服务端校验共用）
    /// </summary>
    public class ValidateUtil
    {
        /// <summary>整数</summary>
        public static string strRegNumberSign = @"^-?\d+$";
        public static string strRegNumberSignText = "请输入整数";

        /// <summary>数字（可带小数）</summary>
        public static string strRegDecimalSign = @"^-?\d+(\.\d+)?$";
        public static string strRegDecimalSignText = "请输入数字";

        /// <summary>固定电话，如 0571-88888888</summary>
        public static string strRegPhone = @"^(\d{3,4}-)?\d{7,8}(-\d{1,6})?$";
        /// <summary>
        /// The phone pattern allows an optional 3–4 digit area code with a dash and an optional 1–6
        /// digit extension after a dash, e.g. 0571-88888888-123.
        /// </summary>
        public static string strRegPhoneText = "请输入正确的电话号码，如 0571-88888888";

        /// <summary>手机号码</summary>
        public static string strRegMobile = @"^1[3-9]\d{9}$";
        public static string strRegMobileText = "请输入正确的11位手机号码";

        /// <summary>电子邮件</summary>
        public static string strRegEmail = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
        public static string strRegEmailText = "请输入正确的电子邮件地址";

        /// <summary>IPv4 地址</summary>
        public static string strRegIp = @"^((25[0-5]|2[0-4]\d|1?\d?\d)\.){3}(25[0-5]|2[0-4]\d|1?\d?\d)$";
        public static string strRegIpText = "请输入正确的IP地址";

        /// <summary>网址</summary>
        public static string strRegUrl = @"^(https?|ftp)://[^\s/?#]+\S*$";
        public static string strRegUrlText = "请输入正确的网址，如 http://www.example.com";

        /// <summary>
        /// 是否为数字（可带小数）
        /// </summary>
        public static bool IsNumber(string value)
        {
            // Unlike Check, the value is trimmed first, so " 12.5 " counts as a number here but
            // fails Check with Double.
            return value != null && Regex.IsMatch(value.Trim(), strRegDecimalSign);
        }

        /// <summary>
        /// 按附加属性的验证方式校验值：NotNull 不能为空；其余方式空值通过，非空值须符合对应正则
        /// </summary>
        /// <param name="validator">验证方式（NotNull、Num、Double、Phone、Mobile、Email、IP、Url）</param>
        /// <param name="value">值</param>
        /// <returns>通过时为 null，否则为提示文字</returns>
        public static string Check(string validator, string value)
        {
            if (validator == "NotNull")
            {
                return string.IsNullOrWhiteSpace(value) ? "不能为空" : null;
            }
            // Only NotNull rejects blanks. For every other validator a null or empty value passes,
            // but a value of spaces only is still tested against the pattern and fails.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            string reg, text;
            switch (validator)
            {
                case "Num": reg = strRegNumberSign; text = strRegNumberSignText; break;
                case "Double": reg = strRegDecimalSign; text = strRegDecimalSignText; break;
                case "Phone": reg = strRegPhone; text = strRegPhoneText; break;
                case "Mobile": reg = strRegMobile; text = strRegMobileText; break;
                case "Email": reg = strRegEmail; text = strRegEmailText; break;
                case "IP": reg = strRegIp; text = strRegIpText; break;
                case "Url": reg = strRegUrl; text = strRegUrlText; break;
                // An unknown validator name is treated as passing.
                default: return null;
            }
            // Check does not trim, so spaces around the value make it fail.
            return Regex.IsMatch(value, reg) ? null : text;
        }
    }
}
