/*
 * Reads spot-check items with their device code and name; the left join keeps items whose device
 * is missing, with a null code and name, and rows are sorted by device code, then item.
 */
using System.Data;
using ALSAREL.Component.Data;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备点检业务类（EAM_DEVICE_SPOTCHECK）
    /// </summary>
    public partial class bllDeviceSpotCheck
    {
        /// <summary>
        /// 点检项目及其设备编码、名称
        /// </summary>
        public DataTable GetDeviceSpotCheck()
        {
            return DbHelper.Query("select s.*, d.DEVICE_NO, d.DEVICE_NAME from EAM_DEVICE_SPOTCHECK s left join EAM_DEVICE_INFO d on d.P_ID=s.DEVICE_ID order by d.DEVICE_NO, s.CHECK_ITEM");
        }
    }
}
