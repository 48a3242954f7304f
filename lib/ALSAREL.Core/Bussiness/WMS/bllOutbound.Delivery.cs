using System.Collections.Generic;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.WMS
{
    public partial class bllOutbound
    {
        /// <summary>
        /// 生成出库单（WMS_OUTBOUND_ORDER），建单人为 userID
        /// </summary>
        public bool SaveDeliveryInfo(List<WMS_OUTBOUND_ORDER> orders, string userID)
        {
            foreach (WMS_OUTBOUND_ORDER order in orders)
            {
                order.CREATE_USER = userID;
                DbHelper.Insert("WMS_OUTBOUND_ORDER", order);
            }
            return true;
        }
    }
}
