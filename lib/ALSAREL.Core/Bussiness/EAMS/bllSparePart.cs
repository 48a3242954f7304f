using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 备件业务类（EAM_ATTACHMENT_INFO，适用设备 EAM_ATTACHMENT_DEVICE）
    /// </summary>
    public partial class bllSparePart
    {
        /// <summary>
        /// 设备（P_ID）的备件
        /// </summary>
        public DataTable GetListByDeviceID(string deviceId)
        {
            return DbHelper.Query("select a.* from EAM_ATTACHMENT_INFO a join EAM_ATTACHMENT_DEVICE d on d.ATTACHMENT_ID=a.ATTACHMENT_ID where d.DEVICE_ID=@ID order by a.ATTACHMENT_NO",
                new { ID = deviceId });
        }

        /// <summary>
        /// 删除备件及其设备关联
        /// </summary>
        public bool Delete(EAM_ATTACHMENT_INFO part)
        {
            DbHelper.Execute("delete from EAM_ATTACHMENT_DEVICE where ATTACHMENT_ID=@ATTACHMENT_ID", new { part.ATTACHMENT_ID });
            return DbHelper.Execute("delete from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@ATTACHMENT_ID", new { part.ATTACHMENT_ID }) > 0;
        }
    }
}
