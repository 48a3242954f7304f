/*
 * Keeps seal and flame-arrester rows per device, keyed by SEAL_ID and linked to a device's P_ID
 * through DEVICE_PID, with discharge records attached to each seal. The two department queries
 * return rows, not counts, and match only the exact department, not its sub-departments. No method
 * catches exceptions, and Save returns the key so callers can follow an insert with further work
 * on the same seal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 封条与阻燃阀业务类（EAM_SEALUP，SEAL_TYPE 1 封条 2 阻燃阀）
    /// </summary>
    public class bllSealUp
    {
        /// <summary>
        /// 设备的封条与阻燃阀
        /// </summary>
        public List<EAM_SEALUP> GetListByDevice(string devicePid)
        {
            return DbHelper.ToList<EAM_SEALUP>(DbHelper.Query("select * from EAM_SEALUP where DEVICE_PID=@devicePid order by CREATE_TIME", new { devicePid }));
        }

        public EAM_SEALUP Get(string sealId)
        {
            return DbHelper.First<EAM_SEALUP>(DbHelper.Query("select * from EAM_SEALUP where SEAL_ID=@sealId", new { sealId }));
        }

        /// <summary>
        /// 删除封条及其放电记录
        /// </summary>
        public void Delete(string sealId)
        {
            // Discharge rows are deleted before the seal, in one Execute call, so none are left
            // pointing at a removed seal.
            DbHelper.Execute("delete from EAM_SEALUP_DISCHARGE where SEAL_ID=@sealId; delete from EAM_SEALUP where SEAL_ID=@sealId", new { sealId });
        }

        /// <summary>
        /// 保存：无 SEAL_ID 时新增
        /// </summary>
        /// <returns>SEAL_ID</returns>
        public string Save(EAM_SEALUP seal)
        {
            if (string.IsNullOrEmpty(seal.SEAL_ID))
            {
                // The generated id is written back into the object and returned, so the caller has
                // it after an insert.
                seal.SEAL_ID = Guid.NewGuid().ToString();
                DbHelper.Insert("EAM_SEALUP", seal);
            }
            else
            {
                DbHelper.Update("EAM_SEALUP", seal, "SEAL_ID");
            }
            return seal.SEAL_ID;
        }

        /// <summary>
        /// 部门设备上的封条与阻燃阀：SEAL_ID、SEAL_TYPE
        /// </summary>
        public DataTable GetSealUpTableCount(string orgId)
        {
            return DbHelper.Query("select s.SEAL_ID, s.SEAL_TYPE from EAM_SEALUP s join EAM_DEVICE_INFO d on d.P_ID=s.DEVICE_PID where d.DEPT_ID=@orgId", new { orgId });
        }

        /// <summary>
        /// 部门设备上封条与阻燃阀的放电记录：SEAL_ID、TIME、SEAL_TYPE
        /// </summary>
        public DataTable GetDischargeTableCount(string orgId)
        {
            return DbHelper.Query("select x.SEAL_ID, x.TIME, s.SEAL_TYPE from EAM_SEALUP_DISCHARGE x join EAM_SEALUP s on s.SEAL_ID=x.SEAL_ID "
                + "join EAM_DEVICE_INFO d on d.P_ID=s.DEVICE_PID where d.DEPT_ID=@orgId", new { orgId });
        }
    }
}
