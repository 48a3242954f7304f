/*
 * Inserts outbound orders one by one and returns the summed insert counts, so the result equals
 * the list length when every insert succeeds and is 0 for an empty list.
 */
using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.MMS
{
    public partial class bllManufacture
    {
        /// <summary>
        /// 生成出库单，返回写入的行数
        /// </summary>
        public int AddOutBoundOrder(List<WMS_OUTBOUND_ORDER> list, bool flag)
        {
            int n = 0;
            foreach (WMS_OUTBOUND_ORDER order in list)
                n += DbHelper.Insert("WMS_OUTBOUND_ORDER", order);
            return n;
        }
    }
}
