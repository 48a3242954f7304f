/*
 * Builds document numbers from a prefix, today's date and a per-prefix sequence.
 */
using System;
using ALSAREL.Core.Bussiness.WMS;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 单据编号：前缀 + yyMMdd + 三位流水号（流水号按前缀累计）
    /// </summary>
    public class IndexNums
    {
        public string CreateIndexNum(string prefix)
        {
            // PadLeft only pads, so sequence 7 gives 007 while 1234 stays four digits.
            return prefix + DateTime.Now.ToString("yyMMdd") + new bllStorage().GetSysID(prefix).PadLeft(3, '0');
        }
    }
}
