/*
 * Serves the device module's data access: device ledger rows in EAM_DEVICE_INFO and their
 * parameter values, archive directory templates whose items form a tree under the parent marker
 * 'SYSTEM', item contents, classification-to-template links, device archive files and the state
 * board. The methods keep no state between calls; each one runs its own DbHelper statements, and
 * most write methods turn exceptions into -1 or false. SaveDirectory creates a template together
 * with its root item, and items and contents are then added beneath that root.
 * InitDeviceDirectoryTree reaches a device's template through GetDirectoryIdByDeviceId, and
 * reaches its files through the EAM_DEVICE_DIRECTORYITEM join key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 设备业务类：设备台账（EAM_DEVICE_INFO）与参数值、档案目录模板与目录项、目录项内容、设备档案、设备状态
    /// </summary>
    public partial class bllDevice
    {
        #region 设备台账

        /// <summary>
        /// 设备台账；分类、部门为空时不筛选，否则含其下级
        /// </summary>
        public List<EAM_DEVICE_INFO> GetDeviceLedger(string sortId, string deptId)
        {
            // The always-true 1=1 lets each optional filter below be appended with a leading ' and
            // '.
            string sql = "select * from EAM_DEVICE_INFO where 1=1";
            if (!string.IsNullOrEmpty(sortId))
            {
                // The fragment from the shared classification helper is appended only when a
                // classification is chosen; the parameter object passed below carries SORT_ID for
                // it.
                sql += " and " + bllDeviceClassification.Sort.Descendants("SORT_ID");
            }
            // '100000' is the NodeID of the department root built by
            // bllDeviceClassification.InitDepartmentTree, so picking that root means no department
            // filter, the same as an empty deptId.
            if (!string.IsNullOrEmpty(deptId) && deptId != "100000")
            {
                sql += " and DEPT_ID in " + bllPlan.DeptTree;
            }
            // Both values are always passed, even when their filter was skipped; rows are ordered
            // by SEQ_NO, then DEVICE_NO.
            return DbHelper.ToList<EAM_DEVICE_INFO>(DbHelper.Query(sql + " order by SEQ_NO, DEVICE_NO", new { SORT_ID = sortId, DEPT_ID = deptId }));
        }

        /// <summary>
        /// 某分类（含其下级）的设备（设备选择）
        /// </summary>
        public DataTable GetDeviceBySort_Id(string sortId)
        {
            // Unlike GetDeviceLedger, the classification fragment is always appended here, and
            // only the columns a picker needs are selected.
            return DbHelper.Query("select P_ID, DEVICE_NO, DEVICE_NAME, SORT_ID, DEPT_ID from EAM_DEVICE_INFO where " + bllDeviceClassification.Sort.Descendants("SORT_ID") + " order by SEQ_NO, DEVICE_NO", new { SORT_ID = sortId });
        }

        /// <summary>
        /// 全部设备
        /// </summary>
        public List<EAM_DEVICE_INFO> GetDeviceLedger()
        {
            // Empty strings skip both filters, so every device comes back in ledger order.
            return GetDeviceLedger("", "");
        }

        /// <summary>
        /// 设备编码或名称含 filter 的设备
        /// </summary>
        public List<EAM_DEVICE_INFO> GetDeviceLedgerFilter(string filter)
        {
            // Both sides are lowercased for a case-insensitive contains match: filter 'Pump'
            // becomes '%pump%', which matches a DEVICE_NO such as 'p-PUMP-01' or any name
            // containing 'pump'.
            return DbHelper.ToList<EAM_DEVICE_INFO>(DbHelper.Query("select * from EAM_DEVICE_INFO where lower(DEVICE_NO) like @F or lower(DEVICE_NAME) like @F order by SEQ_NO, DEVICE_NO",
                new { F = "%" + filter.ToLower() + "%" }));
        }

        /// <summary>
        /// 按设备编码取设备；没有时为 null
        /// </summary>
        public EAM_DEVICE_INFO GetDeviceInfoByNo(string deviceNo)
        {
            // Reuses GetDeviceByNo; that query has no ORDER BY, so if a code is duplicated, the
            // row picked is whichever the database returns first.
            return DbHelper.First<EAM_DEVICE_INFO>(GetDeviceByNo(deviceNo));
        }

        /// <summary>
        /// Looks up one device by its key P_ID, the same ID that device tree nodes, parameter
        /// values and directory joins refer to.
        /// </summary>
        public EAM_DEVICE_INFO GetDeviceInfoByPID(string pid)
        {
            return DbHelper.First<EAM_DEVICE_INFO>(DbHelper.Query("select * from EAM_DEVICE_INFO where P_ID=@P_ID", new { P_ID = pid }));
        }

        /// <summary>
        /// 设备编码为 deviceNo 的设备
        /// </summary>
        public DataTable GetDeviceByNo(string deviceNo)
        {
            return DbHelper.Query("select * from EAM_DEVICE_INFO where DEVICE_NO=@DEVICE_NO", new { DEVICE_NO = deviceNo });
        }

        /// <summary>
        /// 设备编码为 deviceNo 的其他设备（不含 pid）
        /// </summary>
        public DataTable GetDeviceByNo_1(string pid, string deviceNo)
        {
            // Used when editing: leaving out the device's own P_ID means an unchanged code is not
            // counted as a duplicate, so any row returned belongs to another device.
            return DbHelper.Query("select * from EAM_DEVICE_INFO where DEVICE_NO=@DEVICE_NO and P_ID<>@P_ID", new { DEVICE_NO = deviceNo, P_ID = pid });
        }

        /// <returns>-1 失败</returns>
        public int AddDeviceInfo(EAM_DEVICE_INFO device)
        {
            try
            {
                // Any exception from the insert is swallowed and reported as -1, so callers must
                // test the result rather than catch.
                return DbHelper.Insert("EAM_DEVICE_INFO", device);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <returns>-1 失败</returns>
        public int UpdateDeviceInfo(EAM_DEVICE_INFO device)
        {
            try
            {
                // Rows are matched on P_ID, so the entity must carry the existing key.
                return DbHelper.Update("EAM_DEVICE_INFO", device, "P_ID");
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除设备及其参数值
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteDevice(string pid)
        {
            try
            {
                // Parameter values are removed first so that no EAM_DEVICE_PARA_VALUE row points
                // at a deleted device; the count returned comes only from the EAM_DEVICE_INFO
                // delete, so 0 means no device had that P_ID.
                DbHelper.Execute("delete from EAM_DEVICE_PARA_VALUE where DEVICE_P_ID=@P_ID", new { P_ID = pid });
                return DbHelper.Execute("delete from EAM_DEVICE_INFO where P_ID=@P_ID", new { P_ID = pid });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 保存参数值（flag 0 新值，1 已有的值；按 P_ID 新增或修改）
        /// </summary>
        public bool SaveDeviceParaValue(List<EAM_DEVICE_PARA_VALUE> list, int flag)
        {
            // The work is done by the shared EamSort instance built over EAM_DEVICE_PARA_VALUE,
            // the same one bllDeviceClassification uses for parameter definitions.
            return bllDeviceClassification.Sort.SaveValues(list);
        }

        /// <summary>
        /// 从 Excel 导入设备：设备编码为空或重复（库中已有或同批重复）的一行使整批不导入
        /// </summary>
        public bool SaveDeviceInfo(List<EAM_DEVICE_INFO> list, string userId)
        {
            // Null codes become empty strings, so the blank check below catches them instead of
            // throwing.
            List<string> numbers = list.Select(d => d.DEVICE_NO ?? "").ToList();
            // The checks run cheapest first, and || stops at the first hit, so the per-row
            // database lookups happen only when every code is non-blank and unique in the batch;
            // for codes ['A1', 'A1'], Distinct gives 1 < 2 and the import is rejected before any
            // query.
            if (numbers.Any(n => n.Trim() == "") || numbers.Distinct().Count() < numbers.Count || numbers.Any(n => GetDeviceByNo(n).Rows.Count > 0))
            {
                return false;
            }
            foreach (EAM_DEVICE_INFO d in list)
            {
                // Each imported row gets a fresh GUID key, and the importing user and the current
                // time fill both the creator and the modifier fields.
                d.P_ID = Guid.NewGuid().ToString();
                d.CREATE_USER = d.MODIFY_USER = userId;
                d.CREATE_DATE = d.MODIFY_DATE = DateTime.Now;
                // Rows are inserted one at a time, and the loop returns false at the first -1.
                if (AddDeviceInfo(d) == -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 设备状态（看板）：TEMPERATURE、STATUS、PRESS、OPEN_RATE
        /// </summary>
        public DataTable GetDeviceStateManagement()
        {
            // The left join keeps state rows whose DEVICE_ID matches no device; their DEVICE_NO
            // and DEVICE_NAME come back null.
            return DbHelper.Query("select s.*, d.DEVICE_NO, d.DEVICE_NAME from EAM_DEVICE_STATE s left join EAM_DEVICE_INFO d on d.P_ID=s.DEVICE_ID order by s.SEQ_NO");
        }

        #endregion

        #region 档案目录模板与目录项

        /// <summary>
        /// Templates come oldest first, and this order also sets the order of template nodes in
        /// InitFileDirectoryTree.
        /// </summary>
        public List<EAM_DIRECTORY> GetDirectory()
        {
            return DbHelper.ToList<EAM_DIRECTORY>(DbHelper.Query("select * from EAM_DIRECTORY order by CREATE_DATE"));
        }

        /// <summary>
        /// 保存目录模板：pid 为空时新增（同时建立名为模板名的根目录项），否则修改
        /// </summary>
        /// <returns>-1 失败</returns>
        public int SaveDirectory(EAM_DIRECTORY directory, string userId, string pid)
        {
            try
            {
                if (string.IsNullOrEmpty(pid))
                {
                    directory.P_ID = Guid.NewGuid().ToString();
                    directory.CREATE_USER = userId;
                    directory.CREATE_DATE = directory.MODIFY_DATE = DateTime.Now;
                    int n = DbHelper.Insert("EAM_DIRECTORY", directory);
                    // Every new template gets one root item named after it with PARENT_ID
                    // 'SYSTEM'; the tree builders start from 'SYSTEM', and DeleteDirectoryDetail
                    // and UpdateDirectoryDetail refuse to touch such a root.
                    InsertDirectoryDetail(new EAM_DIRECTORY_DETAIL { P_ID = Guid.NewGuid().ToString(), DIRECTORY_ID = directory.P_ID, PARENT_ID = "SYSTEM", ITEM_NAME = directory.DIRECTORY_NAME, SEQ_NO = 1 }, userId);
                    // The count returned is that of the template insert only.
                    return n;
                }
                directory.P_ID = pid;
                directory.MODIFY_DATE = DateTime.Now;
                // Only the name, description, remark and modify time change, so the creator fields
                // keep their values, and the root item's ITEM_NAME is not renamed along with the
                // template.
                int result = DbHelper.Execute("update EAM_DIRECTORY set DIRECTORY_NAME=@DIRECTORY_NAME, DIRECTORY_DSCR=@DIRECTORY_DSCR, REMARK=@REMARK, MODIFY_DATE=@MODIFY_DATE where P_ID=@P_ID", directory);
                // A zero count, meaning no template has that pid, is reported as -1, the same as
                // an exception.
                return result > 0 ? result : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 删除目录模板及其目录项、内容与分类关联
        /// </summary>
        /// <returns>-1 失败</returns>
        public int DeleteDirectory(string pid)
        {
            try
            {
                // Contents are found through the template's items, so this delete must run before
                // the items are deleted.
                DbHelper.Execute("delete from EAM_DIRECTORY_CONTENT where DIRECTORY_ITEM_PID in (select P_ID from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@P_ID)", new { P_ID = pid });
                DbHelper.Execute("delete from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@P_ID", new { P_ID = pid });
                DbHelper.Execute("delete from EAM_DEVICE_SORT_DIRECTORY where DIRECTORY_ID=@P_ID", new { P_ID = pid });
                int n = DbHelper.Execute("delete from EAM_DIRECTORY where P_ID=@P_ID", new { P_ID = pid });
                // -1 here means the template row itself was absent, although the dependent deletes
                // above have already run.
                return n > 0 ? n : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        private const string DetailColumns = "P_ID, DIRECTORY_ID, PARENT_ID, ITEM_NAME, ITEM_DSCR, SEQ_NO, REMARK, CREATE_USER, CREATE_DATE, MODIFY_DATE";

        /// <summary>
        /// 一个目录模板的目录项树（root 为 null 时新建）；节点 ID 为目录项 P_ID
        /// </summary>
        public NodeCollection InitDirectoryTree(NodeCollection root, string directoryId)
        {
            if (root == null)
            {
                root = new NodeCollection();
            }
            // A null directoryId is bound as an empty string.
            DataTable dt = DbHelper.Query("select " + DetailColumns + " from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@ID order by SEQ_NO, ITEM_NAME", new { ID = directoryId ?? "" });
            // P_ID and ITEM_NAME are given as the id and text columns and 'SYSTEM' as the top
            // parent value, matching the root item that SaveDirectory creates; the nodes are
            // appended to whatever root already holds.
            root.AddRange(EamSort.Nodes(dt, "P_ID", "ITEM_NAME", "SYSTEM", null));
            return root;
        }

        /// <summary>
        /// 全部目录模板及其目录项
        /// </summary>
        public void InitFileDirectoryTree(NodeCollection root)
        {
            foreach (EAM_DIRECTORY d in GetDirectory())
            {
                // Template nodes use the template P_ID as NodeID, while their child nodes use item
                // P_IDs.
                Node node = new Node { NodeID = d.P_ID, Text = d.DIRECTORY_NAME, Expanded = true, Icon = Icon.Folder };
                // TYPE=DIRECTORY marks a node as a template rather than a directory item.
                node.CustomAttributes.Add(new ConfigItem("TYPE", "DIRECTORY", ParameterMode.Value));
                node.Children.AddRange(InitDirectoryTree(null, d.P_ID));
                // A template with no items shows as a leaf.
                node.Leaf = node.Children.Count == 0;
                root.Add(node);
            }
        }

        /// <returns>-1 失败</returns>
        public int DeleteDirectoryDetail(string pid)
        {
            try
            {
                // The count is non-zero when the item still has child items or is a template's
                // root item (PARENT_ID 'SYSTEM'); either case refuses the delete, so items must be
                // removed leaf first, and a root only goes with DeleteDirectory.
                if (Convert.ToInt64(DbHelper.Scalar("select count(*) from EAM_DIRECTORY_DETAIL where PARENT_ID=@P_ID or (P_ID=@P_ID and PARENT_ID='SYSTEM')", new { P_ID = pid })) > 0)
                {
                    return -1;
                }
                // The item's contents go first, then the item itself, whose delete count is
                // returned.
                DbHelper.Execute("delete from EAM_DIRECTORY_CONTENT where DIRECTORY_ITEM_PID=@P_ID", new { P_ID = pid });
                return DbHelper.Execute("delete from EAM_DIRECTORY_DETAIL where P_ID=@P_ID", new { P_ID = pid });
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public bool InsertDirectoryDetail(EAM_DIRECTORY_DETAIL detail, string userId)
        {
            try
            {
                detail.CREATE_USER = userId;
                detail.CREATE_DATE = detail.MODIFY_DATE = DateTime.Now;
                // Success means exactly one row was inserted; only the audit fields are set here,
                // so the caller must fill P_ID, DIRECTORY_ID and PARENT_ID.
                return DbHelper.Insert("EAM_DIRECTORY_DETAIL", detail) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 目录项未被他人修改：库中存在且修改时间与提交的一致
        /// </summary>
        public bool CheckDirectoryDetail(EAM_DIRECTORY_DETAIL detail)
        {
            // Compares the submitted MODIFY_DATE with the stored one, so it must be called before
            // UpdateDirectoryDetail, which overwrites detail.MODIFY_DATE with the current time.
            return EamSort.Unchanged("EAM_DIRECTORY_DETAIL", "P_ID", detail.P_ID, detail.MODIFY_DATE);
        }

        public bool UpdateDirectoryDetail(EAM_DIRECTORY_DETAIL detail, string userId)
        {
            detail.MODIFY_DATE = DateTime.Now;
            // ifnull keeps the stored SEQ_NO when none is given, and the PARENT_ID condition means
            // a root item is never updated and the result is false.
            return DbHelper.Execute("update EAM_DIRECTORY_DETAIL set ITEM_NAME=@ITEM_NAME, ITEM_DSCR=@ITEM_DSCR, SEQ_NO=ifnull(@SEQ_NO,SEQ_NO), REMARK=@REMARK, MODIFY_DATE=@MODIFY_DATE "
                + "where P_ID=@P_ID and PARENT_ID<>'SYSTEM'", detail) == 1;
        }

        #endregion

        #region 目录项内容

        public List<EAM_DIRECTORY_CONTENT> GetDirectoryContent(string itemPid)
        {
            return DbHelper.ToList<EAM_DIRECTORY_CONTENT>(DbHelper.Query("select * from EAM_DIRECTORY_CONTENT where DIRECTORY_ITEM_PID=@PID order by CREATE_DATE", new { PID = itemPid }));
        }

        public bool InsertDirectoryContent(EAM_DIRECTORY_CONTENT content, string userId)
        {
            try
            {
                content.CREATE_USER = userId;
                content.CREATE_DATE = content.MODIFY_DATE = DateTime.Now;
                // An empty DIRECTORY_ITEM_PID returns false without any insert, because && stops
                // first; the audit fields are set either way.
                return !string.IsNullOrEmpty(content.DIRECTORY_ITEM_PID) && DbHelper.Insert("EAM_DIRECTORY_CONTENT", content) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool CheckDirectoryContent(EAM_DIRECTORY_CONTENT content)
        {
            // Same check as CheckDirectoryDetail, on content rows; call it before
            // UpdateDirectoryContent, which resets MODIFY_DATE.
            return EamSort.Unchanged("EAM_DIRECTORY_CONTENT", "P_ID", content.P_ID, content.MODIFY_DATE);
        }

        public bool UpdateDirectoryContent(EAM_DIRECTORY_CONTENT content, string userId)
        {
            content.MODIFY_DATE = DateTime.Now;
            // Only the data source fields and the modify time change; DIRECTORY_ITEM_PID is kept.
            return DbHelper.Execute("update EAM_DIRECTORY_CONTENT set DATASOURCE_TYPE=@DATASOURCE_TYPE, DATASOURCE_TYPE_DSCR=@DATASOURCE_TYPE_DSCR, DATASOURCE=@DATASOURCE, "
                + "DATASOURCE_NAME=@DATASOURCE_NAME, MODIFY_DATE=@MODIFY_DATE where P_ID=@P_ID", content) == 1;
        }

        /// <returns>-1 失败</returns>
        public int DeleteDirectoryContent(string pid)
        {
            int n = DbHelper.Execute("delete from EAM_DIRECTORY_CONTENT where P_ID=@P_ID", new { P_ID = pid });
            // No matching row gives -1; exceptions are not caught here.
            return n > 0 ? n : -1;
        }

        #endregion

        #region 设备分类与目录模板、设备档案

        /// <summary>
        /// 设备分类树，使用该目录模板的分类打勾
        /// </summary>
        public void InitDeviceSortFileDirectoryTree(NodeCollection root, string directoryId)
        {
            // Only the first column, SORT_ID, is read from each link row, and the set is handed to
            // the classification tree builder.
            HashSet<string> linked = new HashSet<string>(DbHelper.Query("select SORT_ID from EAM_DEVICE_SORT_DIRECTORY where DIRECTORY_ID=@ID", new { ID = directoryId })
                .Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            bllDeviceClassification.Sort.InitTree(root, linked);
        }

        /// <summary>
        /// 目录模板适用的分类改为 sortIds（一个分类只用一个模板）
        /// </summary>
        public bool SaveDeviceSortFileDirectory(List<string> sortIds, string directoryId, string userId)
        {
            try
            {
                // All links of this template are removed first, so classifications left out of
                // sortIds lose the template, and an empty list unlinks it entirely.
                DbHelper.Execute("delete from EAM_DEVICE_SORT_DIRECTORY where DIRECTORY_ID=@ID", new { ID = directoryId });
                foreach (string sortId in sortIds)
                {
                    // REPLACE INTO deletes any existing row that clashes on a unique key before
                    // inserting; if SORT_ID is unique in this table, a classification linked to
                    // another template moves to this one.
                    DbHelper.Execute("replace into EAM_DEVICE_SORT_DIRECTORY (SORT_ID, DIRECTORY_ID, CREATE_USER, CREATE_DATE) values (@SORT_ID, @ID, @USER_ID, now())",
                        new { SORT_ID = sortId, ID = directoryId, USER_ID = userId });
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 设备所用的目录模板：设备分类（或最近的上级分类）所用的模板；没有时为空串
        /// </summary>
        public string GetDirectoryIdByDeviceId(string deviceId)
        {
            // The walk starts from the device's own classification; an unknown device gives null,
            // and the result is ''.
            object sortId = DbHelper.Scalar("select SORT_ID from EAM_DEVICE_INFO where P_ID=@P_ID", new { P_ID = deviceId });
            // The limit of 50 steps ends the walk even if parent links form a loop.
            for (int depth = 0; sortId != null && depth < 50; depth++)
            {
                object dir = DbHelper.Scalar("select DIRECTORY_ID from EAM_DEVICE_SORT_DIRECTORY where SORT_ID=@SORT_ID", new { SORT_ID = sortId });
                if (dir != null)
                {
                    return dir.ToString();
                }
                // Steps to the parent: for a device in B whose parent is A, with only A linked to
                // template T, B finds nothing, sortId becomes A, and T is returned.
                sortId = DbHelper.Scalar("select PARENT_ID from EAM_DEVICE_SORT where SORT_ID=@SORT_ID", new { SORT_ID = sortId });
            }
            return "";
        }

        /// <summary>
        /// 设备的档案目录：目录项及其下的文件（节点字段 ITEM_ID、PARENT_ID、ITEM_NAME、FILE_NAME、FILE_ID）
        /// </summary>
        public void InitDeviceDirectoryTree(NodeCollection root, string devicePid)
        {
            // The second half of the union turns each attachment into a row whose parent is its
            // item, so files hang beneath items; item rows have an empty FILE_NAME and FILE_ID,
            // and file rows have them set. Attachments are matched through OBJECT_ID equal to the
            // EAM_DEVICE_DIRECTORYITEM key of the device and item.
            DataTable dt = DbHelper.Query("select P_ID as ITEM_ID, PARENT_ID, ITEM_NAME, '' as FILE_NAME, '' as FILE_ID from EAM_DIRECTORY_DETAIL where DIRECTORY_ID=@DIR "
                + "union all select a.FILE_ID, i.ITEM_ID, a.FILE_NAME, a.FILE_NAME, a.FILE_ID from EAM_DEVICE_DIRECTORYITEM i join DMS_ATTACHMENT a on a.OBJECT_ID=i.P_ID where i.DEVICE_ID=@DEVICE",
                new { DIR = GetDirectoryIdByDeviceId(devicePid), DEVICE = devicePid });
            // Starting from 'SYSTEM' places the template's root item at the top.
            root.AddRange(EamSort.Nodes(dt, "ITEM_ID", "ITEM_NAME", "SYSTEM", null));
        }

        /// <summary>
        /// 设备与目录项的关联键（附件的所属对象）；没有时为 null
        /// </summary>
        public string GetDeviceDirectoryItemJoinKey(string deviceId, string itemId)
        {
            // This P_ID is what attachments store as OBJECT_ID, which is how
            // InitDeviceDirectoryTree finds the files filed for this device and item.
            object key = DbHelper.Scalar("select P_ID from EAM_DEVICE_DIRECTORYITEM where DEVICE_ID=@DEVICE_ID and ITEM_ID=@ITEM_ID", new { DEVICE_ID = deviceId, ITEM_ID = itemId });
            return key == null ? null : key.ToString();
        }

        public bool AddDeviceDirectoryItemJoinKey(EAM_DEVICE_DIRECTORYITEM item)
        {
            try
            {
                // The caller supplies every field, including P_ID; the result is true only when
                // exactly one row went in, and false on exception.
                return DbHelper.Insert("EAM_DEVICE_DIRECTORYITEM", item) == 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
