/*
 * Stores discharge records for seals on devices, keyed by a GUID string DISCHARGE_ID. Save picks
 * insert or update by whether the ID is empty and always returns the ID, so a caller can keep
 * working with a newly created record. Listing joins each record to EAM_SEALUP for the seal name
 * and puts the newest first, and none of the methods catch exceptions.
 */
using System;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 封条与阻燃阀放电记录业务类（EAM_SEALUP_DISCHARGE）
    /// </summary>
    public class bllDischarge
    {
        /// <summary>
        /// 设备某封条的放电记录（含封条名称）
        /// </summary>
        public DataTable GetTableListByDevice(string devicePid, string sealId)
        {
            // The inner join drops records whose SEAL_ID has no row in EAM_SEALUP.
            return DbHelper.Query("select x.*, s.SEAL_NAME from EAM_SEALUP_DISCHARGE x join EAM_SEALUP s on s.SEAL_ID=x.SEAL_ID "
                + "where x.DEVICE_PID=@devicePid and x.SEAL_ID=@sealId order by x.TIME desc", new { devicePid, sealId });
        }

        public EAM_SEALUP_DISCHARGE Get(string dischargeId)
        {
            return DbHelper.First<EAM_SEALUP_DISCHARGE>(DbHelper.Query("select * from EAM_SEALUP_DISCHARGE where DISCHARGE_ID=@dischargeId", new { dischargeId }));
        }

        public void Delete(string dischargeId)
        {
            // An unknown ID deletes nothing and gives no signal.
            DbHelper.Execute("delete from EAM_SEALUP_DISCHARGE where DISCHARGE_ID=@dischargeId", new { dischargeId });
        }

        /// <summary>
        /// 保存：无 DISCHARGE_ID 时新增
        /// </summary>
        /// <returns>DISCHARGE_ID</returns>
        public string Save(EAM_SEALUP_DISCHARGE discharge)
        {
            if (string.IsNullOrEmpty(discharge.DISCHARGE_ID))
            {
                // The new key is written onto the object passed in before the insert, so the
                // caller's object carries it afterwards.
                discharge.DISCHARGE_ID = Guid.NewGuid().ToString();
                DbHelper.Insert("EAM_SEALUP_DISCHARGE", discharge);
            }
            else
            {
                DbHelper.Update("EAM_SEALUP_DISCHARGE", discharge, "DISCHARGE_ID");
            }
            return discharge.DISCHARGE_ID;
        }
    }
}
