/*
 * Hashes text with MD5 and formats it as uppercase hex, optionally shortened to 16 characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ALSAREL.Component.Tools.DotNetEncrypt
{
    /// <summary>
    /// MD5 加密
    /// </summary>
    public class Md5Helper
    {
        /// <summary>
        /// 取字符串（UTF-8）的 MD5，结果为大写十六进制。
        /// </summary>
        /// <param name="str">待加密的字符串</param>
        /// <param name="code">位数：32 取全部，16 取中间 16 位（第 8 到 24 位）</param>
        /// <returns>大写十六进制 MD5</returns>
        public static string MD5(string str, int code)
        {
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                // A null string is hashed as empty text.
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str ?? ""));
            }
            StringBuilder sb = new StringBuilder(32);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }
            string result = sb.ToString();
            // Any code other than 16 gives the full 32 characters. A code of 16 keeps hex
            // characters 8 to 23, that is, bytes 4 to 11 of the hash.
            if (code == 16)
            {
                return result.Substring(8, 16);
            }
            return result;
        }
    }
}
