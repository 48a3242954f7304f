/*
 * Backs the quality module. It assigns material sorts and processes to inspection positions, lists
 * the inspection instructions each inspector may handle, records inspection results with their
 * stock-in orders, and tracks handling of rejected goods. An inspector sees an instruction only
 * when a position the user holds in WELVALIA_USER_POSITION covers the material's sort (arrival) or
 * a process with the same name (production). Recording a result marks the instruction STATUS 1
 * through UpdateInstruction and writes a QMS_UNQUALIFIED_RECORD and a WMS_STORAGE_ORDER. The
 * arrival queries list an inspected instruction only when its record shares the instruction's
 * P_ID. RecoverInstruction and the delete methods undo each step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.QMS
{
    /// <summary>
    /// 质量业务类：质检站分配、到货检验、生产检验、不合格品处理
    /// （检验指令 QMS_INSTRUCTION 的 ORDER_TYPE 1 到货检验、2 生产检验；检验员为其岗位所负责物料分类、工序的指令检验）
    /// </summary>
    public class bllQuality
    {
        #region 质检站分配

        /// <summary>
        /// 岗位（质检站）树，节点属性 P_ID
        /// </summary>
        public void InitTree(NodeCollection root)
        {
            // The top node has the fixed ID "100000" and is expanded; each position becomes a leaf
            // under it, ordered by SEQ_NO and then by name.
            Node top = new Node { NodeID = "100000", Text = "质检站", Expanded = true };
            foreach (DataRow row in DbHelper.Query("select P_ID, POSITION_NAME from WELVALIA_POSITION order by SEQ_NO, POSITION_NAME").Rows)
            {
                Node node = new Node { NodeID = row["P_ID"].ToString(), Text = row["POSITION_NAME"].ToString(), Leaf = true };
                // The position key travels with the node both as its NodeID and as a P_ID
                // attribute.
                node.CustomAttributes.Add(new ConfigItem("P_ID", row["P_ID"].ToString(), ParameterMode.Value));
                top.Children.Add(node);
            }
            root.Add(top);
        }

        /// <summary>
        /// 岗位负责的物料分类（MATERIAL_SORT 分类ID，MATERIAL_SORT_DSCR 分类名称）
        /// </summary>
        public List<BOM_MATERIAL> GetMaterialByPosition(string positionPId)
        {
            // Sort columns are aliased to BOM_MATERIAL property names so ToList can fill them: the
            // sort ID goes into MATERIAL_SORT, the name into MATERIAL_SORT_DSCR and the
            // description into MATERIAL_DSCR.
            return DbHelper.ToList<BOM_MATERIAL>(DbHelper.Query("select s.SORT_ID MATERIAL_SORT, s.SORT_NAME MATERIAL_SORT_DSCR, s.SORT_DSCR MATERIAL_DSCR from WELVALIA_POSITION_MATERIAL_SORT p"
                + " join BOM_MATERIAL_SORT s on s.SORT_ID=p.MATERIAL_SORT where p.POSITION_ID=@ID order by s.SORT_ID", new { ID = positionPId }));
        }

        /// <summary>
        /// 岗位未负责的物料分类
        /// </summary>
        public object GetMaterialSortByUnAllotPosition(string positionId)
        {
            // Lists every sort not yet linked to the position, except the sort with ID '100000'.
            // The columns match GetMaterialByPosition, so both lists share one layout.
            return DbHelper.Query("select s.SORT_ID MATERIAL_SORT, s.SORT_NAME MATERIAL_SORT_DSCR, s.SORT_DSCR MATERIAL_DSCR from BOM_MATERIAL_SORT s where s.SORT_ID<>'100000'"
                + " and s.SORT_ID not in (select MATERIAL_SORT from WELVALIA_POSITION_MATERIAL_SORT where POSITION_ID=@ID) order by s.SORT_ID", new { ID = positionId });
        }

        public int AddPostionMaterialSort(WELVALIA_POSITION_MATERIAL_SORT model)
        {
            return DbHelper.Insert("WELVALIA_POSITION_MATERIAL_SORT", model);
        }

        public bool DeletePositionMaterialSort(List<string> sortIds, string positionId)
        {
            int count = 0;
            foreach (string id in sortIds)
            {
                // Each sort is removed only from the given position. The result is true if at
                // least one link was deleted, and false for an empty list or for IDs that were not
                // linked.
                count += DbHelper.Execute("delete from WELVALIA_POSITION_MATERIAL_SORT where POSITION_ID=@POSITION_ID and MATERIAL_SORT=@ID", new { POSITION_ID = positionId, ID = id });
            }
            return count > 0;
        }

        /// <summary>
        /// 岗位负责的工序
        /// </summary>
        public object GetProcessByPosition(string positionPId)
        {
            // Links hold BOM_PROCESS IDs; the joined name is what the production queries later
            // compare against.
            return DbHelper.Query("select b.PROCESS_ID, b.PROCESS_NAME, b.PROCESS_DSCR, b.dept_name from WELVALIA_POSITION_PROCESS p join BOM_PROCESS b on b.PROCESS_ID=p.PROCESS_ID"
                + " where p.POSITION_ID=@ID order by b.PROCESS_ID", new { ID = positionPId });
        }

        /// <summary>
        /// 岗位未负责的工序
        /// </summary>
        public object GetProcessByUnAllotPosition(string positionId)
        {
            // Same column layout as GetProcessByPosition, listing processes not linked to this
            // position.
            return DbHelper.Query("select b.PROCESS_ID, b.PROCESS_NAME, b.PROCESS_DSCR, b.dept_name from BOM_PROCESS b"
                + " where b.PROCESS_ID not in (select PROCESS_ID from WELVALIA_POSITION_PROCESS where POSITION_ID=@ID) order by b.PROCESS_ID", new { ID = positionId });
        }

        public int AddPostionProcess(WELVALIA_POSITION_PROCESS model)
        {
            return DbHelper.Insert("WELVALIA_POSITION_PROCESS", model);
        }

        public bool DeletePositionProcess(List<string> processIds, string positionId)
        {
            int count = 0;
            foreach (string id in processIds)
            {
                // Same rule as for material sorts: true only when at least one link was removed.
                count += DbHelper.Execute("delete from WELVALIA_POSITION_PROCESS where POSITION_ID=@POSITION_ID and PROCESS_ID=@ID", new { POSITION_ID = positionId, ID = id });
            }
            return count > 0;
        }

        #endregion

        #region 到货检验

        /// <summary>
        /// {0} takes the result columns that differ between the pending and the done list, and {1}
        /// takes extra joins. Only arrival instructions (ORDER_TYPE 1) at the given STATUS are
        /// returned, and only when the material's sort is assigned to a position the user holds.
        /// Quantities and SEQ_NO are cast to signed integers.
        /// </summary>
        private const string ArrivalSql = "select i.P_ID, i.ORDER_ID, i.ITEM_ID, i.MATERIAL_ID, i.MATERIAL_NAME, i.SPEC_DSCR, i.TEXTURE_DSCR, cast(i.MATERIAL_NUM as signed) MATERIAL_NUM, cast(i.TEST_NUM as signed) TEST_NUM, cast(i.SEQ_NO as signed) SEQ_NO, "
            + "{0} from QMS_INSTRUCTION i join BOM_MATERIAL m on m.MATERIAL_ID=i.MATERIAL_ID {1} where i.ORDER_TYPE=1 and i.STATUS=@STATUS and m.MATERIAL_SORT in "
            + "(select s.MATERIAL_SORT from WELVALIA_POSITION_MATERIAL_SORT s join WELVALIA_USER_POSITION u on u.POSITION_ID=s.POSITION_ID where u.USER_ID=@USER_ID) order by i.ORDER_ID, i.SEQ_NO";

        /// <summary>
        /// 检验员待检验的到货
        /// </summary>
        public object GetArrivalUnQuality(string userId)
        {
            // Pending rows are prefilled for entry: the qualified quantity defaults to the test
            // quantity, the unqualified quantity to 0, and the reason and remark are empty.
            return DbHelper.Query(string.Format(ArrivalSql, "cast(i.TEST_NUM as signed) QUALIFIED_NUM, 0 UNQUALIFIED_NUM, '' UNQUALIFIED_REASON, '' REMARK", ""), new { STATUS = 0, USER_ID = userId });
        }

        /// <summary>
        /// 检验员已检验的到货
        /// </summary>
        public object GetArrivalAlreadyQuality(string userId)
        {
            // The inner join to the record means an instruction at STATUS 1 without a record under
            // its P_ID is not listed. The storage order is optional; a missing one gives a
            // qualified count of 0.
            return DbHelper.Query(string.Format(ArrivalSql, "cast(ifnull(o.STORAGE_NUM,0) as signed) QUALIFIED_NUM, r.UNQUALIFIED_NUM, r.UNQUALIFIED_REASON, o.REMARK",
                "join QMS_UNQUALIFIED_RECORD r on r.P_ID=i.P_ID left join WMS_STORAGE_ORDER o on o.P_ID=i.P_ID"), new { STATUS = 1, USER_ID = userId });
        }

        #endregion

        #region 生产检验

        /// <summary>
        /// The instruction's ITEM_ID holds the task process P_ID in MMS_ORDER_PROCESS, and its
        /// ORDER_ID is the production task. Visibility is by PROCESS_NAME, so any task process
        /// sharing a name with a process assigned to the user's positions matches. Both the row's
        /// P_ID and its PROCESS_ID carry the task process P_ID.
        /// </summary>
        private const string ManufactureSql = "select p.P_ID, i.P_ID INSTRUCTION_P_ID, i.ITEM_ID, i.ORDER_ID, i.MATERIAL_ID INSTRUCTION_MATERIAL_ID, i.MATERIAL_NAME INSTRUCTION_MATERIAL_NAME, "
            + "cast(i.MATERIAL_NUM as signed) INSTRUCTION_MATERIAL_NUM, '' INSTRUCTION_REMARK, cast(i.SEQ_NO as signed) INSTRUCTION_SEQ_NO, cast(p.SEQ_NO as signed) SEQ_NO, p.P_ID PROCESS_ID, p.PROCESS_NAME, o.BILL_ID, o.MATERIAL_ID, o.MATERIAL_NAME, "
            + "{0} from QMS_INSTRUCTION i join MMS_ORDER_PROCESS p on p.P_ID=i.ITEM_ID join MMS_ORDER o on o.ORDER_ID=i.ORDER_ID {1} "
            + "where i.ORDER_TYPE=2 and i.STATUS=@STATUS and p.PROCESS_NAME in (select b.PROCESS_NAME from WELVALIA_POSITION_PROCESS s join BOM_PROCESS b on b.PROCESS_ID=s.PROCESS_ID "
            + "join WELVALIA_USER_POSITION u on u.POSITION_ID=s.POSITION_ID where u.USER_ID=@USER_ID) order by i.ORDER_ID, p.SEQ_NO";

        /// <summary>
        /// 检验员待检验的工序（行 P_ID、PROCESS_ID 为任务工序ID）
        /// </summary>
        public object GetManufactureUnQuality(string userId)
        {
            // Pending rows start with no unqualified quantity and with NUM set to the
            // instruction's test quantity.
            return DbHelper.Query(string.Format(ManufactureSql, "0 UNQUALIFIED_NUM, '' UNQUALIFIED_REASON, cast(i.TEST_NUM as signed) NUM", ""), new { STATUS = 0, USER_ID = userId });
        }

        /// <summary>
        /// 检验员已判定的工序
        /// </summary>
        public object GetManufactureQuality(string userId)
        {
            // The record is found by task and process with ORDER_TYPE 2. NUM comes from the
            // recorded test quantity rather than from the instruction.
            return DbHelper.Query(string.Format(ManufactureSql, "r.UNQUALIFIED_NUM, r.UNQUALIFIED_REASON, r.TEST_NUM NUM",
                "join QMS_UNQUALIFIED_RECORD r on r.ORDER_ID=i.ORDER_ID and r.ITEM_ID=p.P_ID and r.ORDER_TYPE=2"), new { STATUS = 1, USER_ID = userId });
        }

        /// <summary>
        /// 任务的批次号（列 BATCH_CODE）
        /// </summary>
        public DataTable GetBatchCodeByOrderId(string orderId)
        {
            return DbHelper.Query("select BATCH_CODE from MMS_ORDER where ORDER_ID=@ID", new { ID = orderId });
        }

        /// <summary>
        /// 该工序所在任务需判定的工序数（列 NUM）；传入任务工序ID
        /// </summary>
        public DataTable GetMmsOrderProcessNumByProcessId(string processPId)
        {
            // Counts all processes of the task that owns the given process; an unknown process ID
            // gives 0. GetQmsUnqualifiedRecordNumByProcessId counts the production records of a
            // task, and comparing the two counts shows whether every process has a record.
            return DbHelper.Query("select count(*) NUM from MMS_ORDER_PROCESS where ORDER_ID=(select ORDER_ID from MMS_ORDER_PROCESS where P_ID=@ID)", new { ID = processPId });
        }

        /// <summary>
        /// 任务已判定的工序记录数（列 NUM）；传入任务号
        /// </summary>
        public DataTable GetQmsUnqualifiedRecordNumByProcessId(string orderId)
        {
            return DbHelper.Query("select count(*) NUM from QMS_UNQUALIFIED_RECORD where ORDER_ID=@ID and ORDER_TYPE=2", new { ID = orderId });
        }

        public void DelUnqualifiedRecordByOrderIdAndProcessId(string orderId, string processId)
        {
            // Removes the production record of one process of the task; arrival records (type 1)
            // with the same keys are kept.
            DbHelper.Execute("delete from QMS_UNQUALIFIED_RECORD where ORDER_ID=@ORDER_ID and ITEM_ID=@ITEM_ID and ORDER_TYPE=2", new { ORDER_ID = orderId, ITEM_ID = processId });
        }

        /// <summary>
        /// 删除任务的入库单
        /// </summary>
        public void DelStorageOrder(string orderId)
        {
            // Removes every production (type 2) stock-in order of the task, not just the one for a
            // single process.
            DbHelper.Execute("delete from WMS_STORAGE_ORDER where ORDER_ID=@ID and ORDER_TYPE=2", new { ID = orderId });
        }

        #endregion

        #region 检验指令、不合格记录、入库单

        /// <summary>
        /// 检验指令标为已检验
        /// </summary>
        public void UpdateInstruction(string instructionPId)
        {
            // STATUS 1 moves the instruction from the pending lists to the done lists in the
            // inspection queries.
            DbHelper.Execute("update QMS_INSTRUCTION set STATUS=1 where P_ID=@ID", new { ID = instructionPId });
        }

        /// <summary>
        /// 检验指令恢复为未检验
        /// </summary>
        public void RecoverInstruction(string instructionPId)
        {
            // STATUS 0 returns it to the pending lists; its record and storage order are removed
            // by their own delete methods.
            DbHelper.Execute("update QMS_INSTRUCTION set STATUS=0 where P_ID=@ID", new { ID = instructionPId });
        }

        /// <summary>
        /// 检验记录（type 1 到货：itemId 为订单行；2 生产：itemId 为工序）
        /// </summary>
        public void AddUnqualifiedRecord(string pId, string orderId, string itemId, int orderNum, int testNum, int unqualifiedNum, string reason, string userId, int seqNo, int type)
        {
            // CREATE_DATE comes from the database clock via now(). For arrival rows, pId must
            // equal the instruction's P_ID for the done list to find the record.
            DbHelper.Execute("insert into QMS_UNQUALIFIED_RECORD (P_ID,ORDER_ID,ITEM_ID,ORDER_NUM,TEST_NUM,UNQUALIFIED_NUM,UNQUALIFIED_REASON,REASON_USER,SEQ_NO,ORDER_TYPE,CREATE_DATE)"
                + " values (@P_ID,@ORDER_ID,@ITEM_ID,@ORDER_NUM,@TEST_NUM,@UNQUALIFIED_NUM,@UNQUALIFIED_REASON,@REASON_USER,@SEQ_NO,@ORDER_TYPE,now())",
                new { P_ID = pId, ORDER_ID = orderId, ITEM_ID = itemId, ORDER_NUM = orderNum, TEST_NUM = testNum, UNQUALIFIED_NUM = unqualifiedNum, UNQUALIFIED_REASON = reason, REASON_USER = userId, SEQ_NO = seqNo, ORDER_TYPE = type });
        }

        public void DelUnqualifiedRecord(string pId)
        {
            DbHelper.Execute("delete from QMS_UNQUALIFIED_RECORD where P_ID=@ID", new { ID = pId });
        }

        /// <summary>
        /// 合格品入库单（type 1 到货：itemId 为订单行；2 生产：itemId 为批次号），STATUS 0 待入库
        /// </summary>
        public void AddStorageOrder(string pId, string orderId, string itemId, int type, string materialId, string materialName, int orderNum, int qualifiedNum, string userId, string remark, int seqNo)
        {
            // STATUS is always inserted as 0, meaning waiting for stock-in; STORAGE_NUM takes
            // qualifiedNum and CREATE_DATE comes from now().
            DbHelper.Execute("insert into WMS_STORAGE_ORDER (P_ID,ORDER_ID,ITEM_ID,ORDER_TYPE,MATERIAL_ID,MATERIAL_NAME,ORDER_NUM,STORAGE_NUM,CREATE_USER,CREATE_DATE,REMARK,SEQ_NO,STATUS)"
                + " values (@P_ID,@ORDER_ID,@ITEM_ID,@ORDER_TYPE,@MATERIAL_ID,@MATERIAL_NAME,@ORDER_NUM,@STORAGE_NUM,@CREATE_USER,now(),@REMARK,@SEQ_NO,0)",
                new { P_ID = pId, ORDER_ID = orderId, ITEM_ID = itemId, ORDER_TYPE = type, MATERIAL_ID = materialId, MATERIAL_NAME = materialName, ORDER_NUM = orderNum, STORAGE_NUM = qualifiedNum, CREATE_USER = userId, REMARK = remark, SEQ_NO = seqNo });
        }

        /// <summary>
        /// 检验指令的入库单（列 STATUS：0 未入库 1 已入库）
        /// </summary>
        public DataTable ExistStorageOrderByInstructionPId(string pId)
        {
            // Storage orders share the instruction's P_ID. No row means none was made; otherwise
            // STATUS tells whether stock-in has happened.
            return DbHelper.Query("select STATUS from WMS_STORAGE_ORDER where P_ID=@ID", new { ID = pId });
        }

        public void DelStorageOrderByPId(string pId)
        {
            // Deletes the storage order stored under the instruction's P_ID.
            DbHelper.Execute("delete from WMS_STORAGE_ORDER where P_ID=@ID", new { ID = pId });
        }

        #endregion

        #region 不合格品处理

        public void AddQMSUnqualifiedDealRecord(QMS_UNQUALIFIED_DEAL_RECORD record)
        {
            DbHelper.Insert("QMS_UNQUALIFIED_DEAL_RECORD", record);
        }

        public void AddUnqualifiedRecordDeal(PMS_UNQUALIFIED_RECORD_DEAL record)
        {
            DbHelper.Insert("PMS_UNQUALIFIED_RECORD_DEAL", record);
        }

        public DataTable GetPMSUnqualifiedRecordDealStatusByPId(string pId)
        {
            return DbHelper.Query("select STATUS from PMS_UNQUALIFIED_RECORD_DEAL where P_ID=@ID", new { ID = pId });
        }

        public DataTable GetQMSUnqualifiedRecordDealStatusByPId(string pId)
        {
            return DbHelper.Query("select STATUS from QMS_UNQUALIFIED_DEAL_RECORD where P_ID=@ID", new { ID = pId });
        }

        public void DelUnqualifiedRecordDeal(string pId)
        {
            DbHelper.Execute("delete from PMS_UNQUALIFIED_RECORD_DEAL where P_ID=@ID", new { ID = pId });
        }

        public void DelQMSUnqualifiedDealRecordByPId(string pId)
        {
            DbHelper.Execute("delete from QMS_UNQUALIFIED_DEAL_RECORD where P_ID=@ID", new { ID = pId });
        }

        private static DataTable GetDealRecord(int orderType, bool dealt)
        {
            // (STATUS=0) evaluates to 1 or 0 and is compared with the flag as 1 or 0. dealt=false
            // keeps STATUS 0 rows, and dealt=true keeps any other status; a row with a null STATUS
            // matches neither. DEAL_DATE comes back as year-month-day text, and rows are ordered
            // newest first.
            return DbHelper.Query("select P_ID, ORDER_ID, ITEM_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, ORDER_NUM, TEST_NUM, UNQUALIFIED_NUM, UNQUALIFIED_REASON, SEQ_NO, STATUS, REMARK, "
                + "PROCESS_ID, PROCESS_NAME, BILL_ID, ORDER_TYPE, date_format(DEAL_DATE,'%Y-%m-%d') DEAL_DATE, DEAL_CONDITION, CREATE_USER from QMS_UNQUALIFIED_DEAL_RECORD "
                + "where ORDER_TYPE=@TYPE and (STATUS=0)<>@DEALT order by CREATE_DATE desc", new { TYPE = orderType, DEALT = dealt });
        }

        /// <summary>
        /// ORDER_TYPE 1 is arrival and 2 is production, as in the instruction queries.
        /// </summary>
        public object GetArrivalUnDeal() { return GetDealRecord(1, false); }

        public object GetArrivalDeal() { return GetDealRecord(1, true); }

        public object GetManufactureUnDeal() { return GetDealRecord(2, false); }

        public object GetManufactureDeal() { return GetDealRecord(2, true); }

        /// <summary>
        /// 保存处理结果；-1 为失败
        /// </summary>
        public int UpdateUnQualifiedDealRecord(QMS_UNQUALIFIED_DEAL_RECORD record)
        {
            // A null STATUS is saved as 0, which keeps the record in the undealt lists. The
            // handler is taken from the record's CREATE_USER and MODIFY_DATE from its CREATE_DATE.
            int count = DbHelper.Execute("update QMS_UNQUALIFIED_DEAL_RECORD set STATUS=@STATUS, DEAL_DATE=@DEAL_DATE, DEAL_CONDITION=@DEAL_CONDITION, REMARK=@REMARK, "
                + "DEAL_USER=@CREATE_USER, MODIFY_DATE=@CREATE_DATE where P_ID=@P_ID",
                new { STATUS = record.STATUS ?? 0, record.DEAL_DATE, record.DEAL_CONDITION, record.REMARK, record.CREATE_USER, record.CREATE_DATE, record.P_ID });
            // When no row matched, -1 is returned instead of 0.
            return count > 0 ? count : -1;
        }

        #endregion

        #region 不合格上料要求

        public DataTable ExistMaterialRequireByOrderIdAndProcessId(string orderId, string processId)
        {
            // An empty table means no requirement exists yet for that task process.
            return DbHelper.Query("select P_ID from QMS_MATERIAL_REQUIRE where ORDER_ID=@ORDER_ID and PROCESS_ID=@PROCESS_ID", new { ORDER_ID = orderId, PROCESS_ID = processId });
        }

        public int DelMaterialRequireByOrderIdAndProcessId(string orderId, string processId)
        {
            // Returns the number of rows deleted, which can be more than one if several
            // requirements exist for the pair.
            return DbHelper.Execute("delete from QMS_MATERIAL_REQUIRE where ORDER_ID=@ORDER_ID and PROCESS_ID=@PROCESS_ID", new { ORDER_ID = orderId, PROCESS_ID = processId });
        }

        public int AddMaterialRequire(string pId, string orderId, string processId, string bomId, string materialId, string materialName, int requireNum, string userId, string remark, int seqNo)
        {
            // CREATE_DATE comes from now(); returns the affected row count.
            return DbHelper.Execute("insert into QMS_MATERIAL_REQUIRE (P_ID,ORDER_ID,PROCESS_ID,BOM_ID,MATERIAL_ID,MATERIAL_NAME,MATERIAL_REQUIRE_NUM,CREATE_USER,CREATE_DATE,REMARK,SEQ_NO)"
                + " values (@P_ID,@ORDER_ID,@PROCESS_ID,@BOM_ID,@MATERIAL_ID,@MATERIAL_NAME,@NUM,@CREATE_USER,now(),@REMARK,@SEQ_NO)",
                new { P_ID = pId, ORDER_ID = orderId, PROCESS_ID = processId, BOM_ID = bomId, MATERIAL_ID = materialId, MATERIAL_NAME = materialName, NUM = requireNum, CREATE_USER = userId, REMARK = remark, SEQ_NO = seqNo });
        }

        #endregion
    }
}
