using System;

namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 出库单 WMS_OUTBOUND_ORDER
    /// </summary>
    public class WMS_OUTBOUND_ORDER
    {
    }
}
