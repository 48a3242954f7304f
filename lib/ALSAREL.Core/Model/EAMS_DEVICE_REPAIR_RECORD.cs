namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 设备维修记录（完成的维修申请，列同维修申请） EAMS_DEVICE_REPAIR_RECORD
    /// </summary>
    public class EAMS_DEVICE_REPAIR_RECORD : EAMS_DEVICE_REPAIR_APPLY
    {
    }
}
