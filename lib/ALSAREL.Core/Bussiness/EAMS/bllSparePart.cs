/*
 * Reads and maintains spare parts in EAM_ATTACHMENT_INFO and their many-to-many links to devices
 * in EAM_ATTACHMENT_DEVICE through DbHelper. Add and Update write the part row first. They then
 * pass the comma-separated device list to SetDevices, which replaces every existing link of that
 * part, so the list passed in is always the full set, not a change list. Delete removes the links
 * before the part row. CheckSparePartNo is the check a caller runs before saving an ATTACHMENT_NO.
 */
using System;
using System.Linq;
using System.Data;
using Ext.Net;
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
            // Links are removed first so no EAM_ATTACHMENT_DEVICE row is left pointing at the
            // deleted part; the result reflects only the second delete.
            DbHelper.Execute("delete from EAM_ATTACHMENT_DEVICE where ATTACHMENT_ID=@ATTACHMENT_ID", new { part.ATTACHMENT_ID });
            return DbHelper.Execute("delete from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@ATTACHMENT_ID", new { part.ATTACHMENT_ID }) > 0;
        }

        /// <summary>
        /// 全部备件
        /// </summary>
        public DataTable GetList()
        {
            return DbHelper.Query("select * from EAM_ATTACHMENT_INFO order by SEQ_NO, ATTACHMENT_NO");
        }

        /// <summary>
        /// 已用的备件类型
        /// </summary>
        public DataTable GetTypes()
        {
            return DbHelper.Query("select distinct ATTACHMENT_TYPE from EAM_ATTACHMENT_INFO where ATTACHMENT_TYPE is not null order by ATTACHMENT_TYPE");
        }

        public int GetNewSeqNo()
        {
            // Next sequence number: an empty table gives coalesce(null, 0) + 1 = 1, and a current
            // maximum of 7 gives 8.
            return Convert.ToInt32(DbHelper.Scalar("select coalesce(max(SEQ_NO), 0) + 1 from EAM_ATTACHMENT_INFO"));
        }

        public EAM_ATTACHMENT_INFO GetOneByID(string attachmentId)
        {
            // FirstOrDefault yields null when no row has this ID.
            return DbHelper.ToList<EAM_ATTACHMENT_INFO>(DbHelper.Query("select * from EAM_ATTACHMENT_INFO where ATTACHMENT_ID=@attachmentId", new { attachmentId })).FirstOrDefault();
        }

        /// <summary>
        /// 备件适用的设备（DEVICE_ID、DEVICE_NAME）
        /// </summary>
        public DataTable GetAttachmentDevices(string attachmentId)
        {
            return DbHelper.Query("select d.DEVICE_ID, i.DEVICE_NAME from EAM_ATTACHMENT_DEVICE d join EAM_DEVICE_INFO i on i.P_ID=d.DEVICE_ID where d.ATTACHMENT_ID=@attachmentId order by i.DEVICE_NO", new { attachmentId });
        }

        /// <summary>
        /// 编码未被其他备件使用
        /// </summary>
        public bool CheckSparePartNo(string attachmentId, string attachmentNo)
        {
            // A null ID (a part not yet saved) is replaced by an empty string because comparing
            // with SQL NULL through <> is never true. That would match no row and report every
            // code as free; with "" any part already using the code is found. True means no other
            // part uses the code.
            return DbHelper.Scalar("select ATTACHMENT_ID from EAM_ATTACHMENT_INFO where ATTACHMENT_NO=@attachmentNo and ATTACHMENT_ID<>@attachmentId", new { attachmentId = attachmentId ?? "", attachmentNo }) == null;
        }

        public bool Add(EAM_ATTACHMENT_INFO model, string deviceIds)
        {
            // A fresh GUID is always assigned, so any ATTACHMENT_ID set by the caller is
            // overwritten.
            model.ATTACHMENT_ID = Guid.NewGuid().ToString();
            // Inventory starts at 0 when unset; Update never writes INVENTORY, so this insert is
            // the only place here that sets it.
            model.INVENTORY = model.INVENTORY ?? 0;
            DbHelper.Execute("insert into EAM_ATTACHMENT_INFO (ATTACHMENT_ID, ATTACHMENT_NO, ATTACHMENT_NAME, ATTACHMENT_TYPE, SPEC, TEXTURE, ASSET_ID, INVENTORY, QUOTA, MIN_INVENTORY, SEQ_NO, CREATE_DATE, CREATE_USER) values (@ATTACHMENT_ID, @ATTACHMENT_NO, @ATTACHMENT_NAME, @ATTACHMENT_TYPE, @SPEC, @TEXTURE, @ASSET_ID, @INVENTORY, @QUOTA, @MIN_INVENTORY, @SEQ_NO, @CREATE_DATE, @CREATE_USER)", model);
            SetDevices(model.ATTACHMENT_ID, deviceIds);
            // Always true; failures surface only as exceptions from DbHelper.
            return true;
        }

        public bool Update(EAM_ATTACHMENT_INFO model, string deviceIds)
        {
            // INVENTORY and the CREATE_ columns are left as stored.
            bool done = DbHelper.Execute("update EAM_ATTACHMENT_INFO set ATTACHMENT_NO=@ATTACHMENT_NO, ATTACHMENT_NAME=@ATTACHMENT_NAME, ATTACHMENT_TYPE=@ATTACHMENT_TYPE, SPEC=@SPEC, TEXTURE=@TEXTURE, ASSET_ID=@ASSET_ID, QUOTA=@QUOTA, MIN_INVENTORY=@MIN_INVENTORY, SEQ_NO=@SEQ_NO where ATTACHMENT_ID=@ATTACHMENT_ID", model) > 0;
            // Device links are rewritten even when no part row matched, and the return value
            // reflects only the part update.
            SetDevices(model.ATTACHMENT_ID, deviceIds);
            return done;
        }

        private static void SetDevices(string attachmentId, string deviceIds)
        {
            // Clearing first makes deviceIds the complete new set; a null or empty list removes
            // all links of the part.
            DbHelper.Execute("delete from EAM_ATTACHMENT_DEVICE where ATTACHMENT_ID=@attachmentId", new { attachmentId });
            // Empty pieces are dropped, so "a,,b," yields a and b; pieces are not trimmed, so " b"
            // is used as given.
            foreach (string deviceId in (deviceIds ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // MySQL's insert ignore turns errors such as a duplicate key into warnings, so a
                // repeated id does not stop the loop.
                DbHelper.Execute("insert ignore into EAM_ATTACHMENT_DEVICE (ATTACHMENT_ID, DEVICE_ID) values (@attachmentId, @deviceId)", new { attachmentId, deviceId });
            }
        }

        /// <summary>
        /// 设备分类树（设备挂在分类下）
        /// </summary>
        public void InitClassifiedDeviceTree(NodeCollection root, string userId)
        {
            // Delegates to bllDeviceClassification with the same root collection and user.
            new bllDeviceClassification().InitClassifiedDeviceTree(root, userId);
        }
    }
}
