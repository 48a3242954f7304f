/*
 * Manages manufacturing tasks (MMS_ORDER) and their process steps (MMS_ORDER_PROCESS): creation
 * with copied design-time steps, Gantt scheduling, step registration, material reservation and
 * bill confirmation. Tasks are tied to workflow instances by using the task or order ID as the
 * record key, and state is read from the newest instance (highest ID) for a process GUID.
 * Reservations live in two places that must stay in step: MMS_ORDER_APPOINT holds each reserved
 * quantity, and WMS_INVENTORY.DISTRIBUTE_NUM carries the same amount. For that reason every save
 * first returns any earlier reservation through CancelAppoint before adding the new one.
 * Working-day arithmetic reads the work calendar once for each day it checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;
using PeltaroWf.Engine.Core.Result;
using PeltaroWf.Engine.Service;

namespace ALSAREL.Core.Bussiness.MMS
{
    /// <summary>
    /// 生产业务类：生产任务、排产、工序登记、物料预约
    /// </summary>
    public partial class bllManufacture
    {
        #region 生产任务

        /// <summary>
        /// 某状态的任务（删除的任务已不在表中，flag 两种取值结果相同）
        /// </summary>
        public List<MMS_ORDER> GetAllTaskByStatus(string status, bool flag)
        {
            return DbHelper.ToList<MMS_ORDER>(DbHelper.Query("select * from MMS_ORDER where STATUS=@STATUS order by ORDER_ID", new { STATUS = status }));
        }

        /// <summary>
        /// 按任务号取任务；没有时返回 null
        /// </summary>
        public MMS_ORDER GetTaskById(string orderID)
        {
            return DbHelper.First<MMS_ORDER>(DbHelper.Query("select * from MMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID }));
        }

        /// <summary>
        /// 工段名称
        /// </summary>
        public string GetSectionNameById(string sectionID)
        {
            // Convert.ToString turns a missing row into an empty string rather than null.
            return Convert.ToString(DbHelper.Scalar("select SECTION_NAME from BOM_SECTION where SECTION_ID=@SECTION_ID", new { SECTION_ID = sectionID }));
        }

        /// <summary>
        /// 工段工期：工段各工序工时之和（h）
        /// </summary>
        public decimal? CalSectionDuration(string sectionID)
        {
            // Returns null only when the scalar itself is null; the hours are summed as stored.
            object o = DbHelper.Scalar("select sum(HOUR) from BOM_SECTION_PROCESS where SECTION_ID=@SECTION_ID", new { SECTION_ID = sectionID });
            return o == null ? (decimal?)null : Convert.ToDecimal(o);
        }

        /// <summary>
        /// 新任务号的数字部分：当天日期 + 三位序号（任务号首位为类别字母）
        /// </summary>
        public string GetTaskNo()
        {
            // A task ID is a category letter, then the eight-digit day starting at the second
            // character, then the sequence starting at the tenth; substring is 1-based. The
            // maximum is taken over all letters for the day, so categories share one sequence. If
            // any task today ends in 007, the result is the day followed by 008, and the letter is
            // added in front by the caller.
            string day = DateTime.Now.ToString("yyyyMMdd");
            object max = DbHelper.Scalar("select max(cast(substring(ORDER_ID, 10) as unsigned)) from MMS_ORDER where substring(ORDER_ID, 2, 8)=@DAY", new { DAY = day });
            return day + ((max == null ? 0 : Convert.ToInt32(max)) + 1).ToString("000");
        }

        /// <summary>
        /// 新增任务：复制其物料清单行设计的工序（设计时的工序挂在订单行上），并启动生产流程（进入拆分排产）
        /// </summary>
        /// <returns>新增的行数</returns>
        public int AddNewTask(MMS_ORDER order)
        {
            // Steps are copied and the flow is started only after the task row is in, so a failed
            // insert leaves nothing else behind. The return value counts only the task row.
            int count = DbHelper.Insert("MMS_ORDER", order);
            if (count > 0)
            {
                // Template steps are those with this bill row and an ORDER_ID that is not a task,
                // so steps already copied into other tasks are excluded. Each copy gets a new
                // uuid() key, the new task's ID and STATUS 0.
                DbHelper.Execute("insert into MMS_ORDER_PROCESS (P_ID,ORDER_ID,BILL_P_ID,SECTION_NAME,PROCESS_NAME,SEQ_NO,HOUR,HOUR_COST,REMARK,STATUS)"
                    + " select uuid(),@ORDER_ID,p.BILL_P_ID,p.SECTION_NAME,p.PROCESS_NAME,p.SEQ_NO,p.HOUR,p.HOUR_COST,p.REMARK,0"
                    + " from MMS_ORDER_PROCESS p where p.BILL_P_ID=@BILL_ID and p.ORDER_ID not in (select ORDER_ID from MMS_ORDER)",
                    new { order.ORDER_ID, order.BILL_ID });
                int userNum;
                // A user number that is not an integer leaves userNum at 0, and the flow is still
                // started.
                int.TryParse(Component.Tools.DotNetUser.GetUser().UserNum, out userNum);
                new bllManufactureProcess().StartManufactureProcess(order.ORDER_ID, userNum);
            }
            return count;
        }

        /// <summary>
        /// 删除任务及其工序，撤销其生产流程
        /// </summary>
        public int DeleteTask(string orderID)
        {
            // Steps are deleted first. Then the task's instance in the manufacturing flow is given
            // the passed state value through the workflow helper, and only the count of deleted
            // task rows is returned.
            DbHelper.Execute("delete from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID });
            new PeltaroWf.Helper.DeveloperPackage().UpdateProcessState(7, orderID, new bllManufactureProcess().ManufactrueProcessId);
            return DbHelper.Execute("delete from MMS_ORDER where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID });
        }

        /// <summary>
        /// 记录任务实际开工时间
        /// </summary>
        public int UpdateTaskStartDate(string orderID, DateTime startDate)
        {
            return DbHelper.Execute("update MMS_ORDER set ACTUAL_START_DATE=@DATE where ORDER_ID=@ORDER_ID", new { DATE = startDate, ORDER_ID = orderID });
        }

        #endregion

        #region 排产

        /// <summary>
        /// 甘特图的任务行：流程停在 status 的任务（orderIDsInList 为空时全部，否则为带引号的任务号列表 'a','b'），
        /// 每个任务后跟其工序（level 1）。日期为 JS 毫秒数，工期为天。
        /// </summary>
        public DataTable GetScheduleTask(string orderIDsInList, string processID, string status)
        {
            // Only the newest instance per task is used, and only while it is running
            // (ProcessState 1) and stands at activity status.
            Dictionary<string, object> p = new Dictionary<string, object> { { "PROCESS", processID }, { "STATUS", status } };
            string sql = "select o.* from MMS_ORDER o join WfProcessInstance w on w.RecordGUID=o.ORDER_ID and w.ProcessGUID=@PROCESS and w.ProcessState=1"
                + " and w.ID=(select max(ID) from WfProcessInstance where RecordGUID=o.ORDER_ID and ProcessGUID=@PROCESS) where w.ActivityCode=@STATUS";
            if (!string.IsNullOrEmpty(orderIDsInList))
            {
                // Each quoted ID is trimmed, stripped of its quotes and has doubled quotes
                // collapsed, then bound as @ID0, @ID1 and so on rather than pasted into the SQL.
                // For example, "'T1', 'T2'" becomes @ID0=T1 and @ID1=T2, with the filter
                // o.ORDER_ID in (@ID0,@ID1).
                string[] ids = orderIDsInList.Split(',').Select(x => x.Trim().Trim('\'').Replace("''", "'")).ToArray();
                for (int i = 0; i < ids.Length; i++) p["ID" + i] = ids[i];
                sql += " and o.ORDER_ID in (" + string.Join(",", ids.Select((x, i) => "@ID" + i)) + ")";
            }
            DataTable dt = new DataTable();
            foreach (string c in new[] { "id", "name", "code", "level", "status", "canwrite", "start", "duration", "end", "startIsMilestone", "endIsMilestone", "collapsed", "hasChild", "depends", "type" })
            {
                // level, start, duration and end are longs; canwrite, the two milestone flags,
                // collapsed and hasChild are booleans; the rest are text. Values passed to
                // Rows.Add must follow this column order.
                dt.Columns.Add(c, c == "level" || c == "start" || c == "duration" || c == "end" ? typeof(long) : c == "canwrite" || c.EndsWith("Milestone") || c == "collapsed" || c == "hasChild" ? typeof(bool) : typeof(string));
            }
            foreach (DataRow o in DbHelper.Query(sql + " order by o.ORDER_ID", p).Rows)
            {
                DataTable processes = DbHelper.Query("select * from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID order by SEQ_NO", new { ORDER_ID = o["ORDER_ID"] });
                // A task row has level 0, type "0" and its own ID as code. Its steps follow at
                // level 1 with type "1" and the task ID as code, so rows stay grouped under their
                // task. Each task costs one extra query for its steps.
                AddGanttRow(dt, o["ORDER_ID"].ToString(), o["MATERIAL_NAME"] + " " + o["MATERIAL_NUM"], o["ORDER_ID"].ToString(), 0, o["PLAN_START_DATE"], o["PLAN_END_DATE"], o["DEPENDS"], processes.Rows.Count > 0, "0");
                foreach (DataRow r in processes.Rows)
                {
                    AddGanttRow(dt, r["P_ID"].ToString(), r["SECTION_NAME"] + " " + r["PROCESS_NAME"], o["ORDER_ID"].ToString(), 1, r["PLAN_START_DATE"], r["PLAN_END_DATE"], r["DEPENDS"], false, "1");
                }
            }
            return dt;
        }

        private static void AddGanttRow(DataTable dt, string id, string name, string code, int level, object start, object end, object depends, bool hasChild, string type)
        {
            // A missing start falls back to today and a missing end to the start, giving a one-day
            // bar. Duration counts calendar days including both ends: a start on the 3rd and an
            // end on the 5th give 2 + 1 = 3. Time of day is ignored for duration but kept in the
            // millisecond values.
            DateTime s = start == DBNull.Value ? DateTime.Today : (DateTime)start;
            DateTime e = end == DBNull.Value ? s : (DateTime)end;
            dt.Rows.Add(id, name, code, level, "STATUS_ACTIVE", true, JsTime(s), (long)(e.Date - s.Date).TotalDays + 1, JsTime(e), false, false, false, hasChild,
                depends == DBNull.Value ? "" : depends.ToString(), type);
        }

        private static long JsTime(DateTime d)
        {
            // This is a plain tick difference from the Unix epoch with no time-zone conversion, so
            // a local date-time is sent as if it were UTC.
            return (long)(d - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }

        /// <summary>
        /// 批次的采购情况：批次（带引号的批次号列表 'a','b'）的采购需求，及其采购订单与审批流程所在步骤
        /// </summary>
        public DataTable GetPurchaseOrdeByBatchCode(string orderIDsInList, string procureProcessID)
        {
            Dictionary<string, object> p = new Dictionary<string, object> { { "PROCESS", procureProcessID } };
            // Uses the same quote stripping and @IDn binding as GetScheduleTask. An empty string
            // still splits into one item, so it binds a single empty batch code.
            string[] ids = orderIDsInList.Split(',').Select(x => x.Trim().Trim('\'').Replace("''", "'")).ToArray();
            for (int i = 0; i < ids.Length; i++) p["ID" + i] = ids[i];
            // Left joins keep demands that have no purchase order, with null order, supplier and
            // step columns. A demand linked to several order details yields one row per detail.
            // The step comes from the newest instance of the purchase flow for that order.
            return DbHelper.Query("select d.BATCH_CODE, d.MATERIAL_ID, d.MATERIAL_NAME, d.SPEC_DSCR, d.TEXTURE_DSCR, d.DEMAND_NUM, d.PLAN_ARRIVAL_DATE,"
                + " o.ORDER_ID, o.SUPPLIER_NAME, od.MATERIAL_NUM, w.ActivityName PROCESS_STATUS"
                + " from PMS_DEMAND d left join PMS_ORDER_DEMAND_RELATION r on r.DEMAND_ID=d.DEMAND_ID left join PMS_ORDER_DETAIL od on od.P_ID=r.P_ID"
                + " left join PMS_ORDER o on o.ORDER_ID=od.ORDER_ID"
                + " left join WfProcessInstance w on w.ID=(select max(ID) from WfProcessInstance where ProcessGUID=@PROCESS and RecordGUID=o.ORDER_ID)"
                + " where d.BATCH_CODE in (" + string.Join(",", ids.Select((x, i) => "@ID" + i)) + ") order by d.BATCH_CODE, d.MATERIAL_ID", p);
        }

        /// <summary>
        /// 保存任务的计划起止日期与前置任务
        /// </summary>
        public int UpdateTaskDate(string orderID, DateTime start, DateTime end, string depends)
        {
            // SCHEDULE_DATE is stamped with the database clock on every save.
            return DbHelper.Execute("update MMS_ORDER set PLAN_START_DATE=@START,PLAN_END_DATE=@END,DEPENDS=@DEPENDS,SCHEDULE_DATE=now() where ORDER_ID=@ID",
                new { START = start, END = end, DEPENDS = depends, ID = orderID });
        }

        /// <summary>
        /// 保存工序的计划起止日期与前置工序
        /// </summary>
        public int UpdateProcessDate(string id, DateTime start, DateTime end, string depends)
        {
            return DbHelper.Execute("update MMS_ORDER_PROCESS set PLAN_START_DATE=@START,PLAN_END_DATE=@END,DEPENDS=@DEPENDS where P_ID=@ID",
                new { START = start, END = end, DEPENDS = depends, ID = id });
        }

        /// <summary>
        /// 是否工作日：工作日历中有该日时按其标志（0 正常上班），否则周一至周五
        /// </summary>
        public bool IsWorkDay(DateTime date)
        {
            object flag = DbHelper.Scalar("select FLAG from WELVALIA_CALENDAR where CALENDAR_DATE=@DATE", new { DATE = date.Date });
            // A calendar row always wins: a Saturday with FLAG 0 is a working day, and a weekday
            // with any other FLAG is not. Without a row, only Saturday and Sunday are off.
            return flag == null ? date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday : Convert.ToInt32(flag) == 0;
        }

        /// <summary>
        /// 截止日期：自开始日起，数满 duration/everyDayHour 个工作日的那一天
        /// </summary>
        public DateTime GetEndDate(DateTime start, decimal everyDayHour, decimal duration)
        {
            DateTime day = start.Date;
            // Hours become whole days, rounded up; an everyDayHour of zero throws on the decimal
            // division. Example with 8 h per day and a duration of 20: ceil(2.5) = 3. Starting on
            // a Friday with the weekend off, Friday is day 1, Monday day 2 and Tuesday day 3, so
            // Tuesday is returned.
            decimal days = Math.Ceiling(duration / everyDayHour);
            while (!IsWorkDay(day)) day = day.AddDays(1);
            // The first working day on or after start already counts as day 1, so for a duration
            // of one day or less that day itself is returned.
            for (decimal i = 1; i < days; )
            {
                day = day.AddDays(1);
                if (IsWorkDay(day)) i++;
            }
            return day;
        }

        /// <summary>
        /// 两日期间（含首尾）的工作日数 × 每日工时
        /// </summary>
        public decimal GetDateDuration(DateTime start, DateTime end, decimal everyDayHour)
        {
            decimal days = 0;
            // Both ends are included and times are dropped; an end before the start gives 0.
            // Friday to Tuesday with the weekend off counts 3 days, and times 8 that gives 24.
            for (DateTime day = start.Date; day <= end.Date; day = day.AddDays(1))
            {
                if (IsWorkDay(day)) days++;
            }
            return days * everyDayHour;
        }

        #endregion

        #region 工序登记

        /// <summary>
        /// 任务各工序的完成状态（STATUS 0 未完成）与登记工时 HOUR
        /// </summary>
        public DataTable GetTaskProcessStatus(string orderID)
        {
            // REGISTER_HOUR is returned under the name HOUR.
            return DbHelper.Query("select P_ID, STATUS, REGISTER_HOUR HOUR from MMS_ORDER_PROCESS where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID });
        }

        /// <summary>
        /// 记录任务总工时
        /// </summary>
        public int UpdateTaskHour(string orderID, decimal hours)
        {
            // Also stamps ACTUAL_END_DATE with the database clock, so recording the hours also
            // records when the task finished.
            return DbHelper.Execute("update MMS_ORDER set TASK_HOUR=@HOUR, ACTUAL_END_DATE=now() where ORDER_ID=@ORDER_ID", new { HOUR = hours, ORDER_ID = orderID });
        }

        /// <summary>
        /// 工序的登记记录
        /// </summary>
        public DataTable GetProcessRegisterData(string processPID)
        {
            return DbHelper.Query("select * from MMS_ORDER_PROCESS_REGISTER where PROCESS_P_ID=@ID order by REGISTER_DATE", new { ID = processPID });
        }

        /// <summary>
        /// 工序的完成登记；未完成时返回 null
        /// </summary>
        public object GetProcessRegisterComplete(string processPID)
        {
            // STATUS 1 marks a completion entry; the P_ID of such an entry is returned.
            return DbHelper.Scalar("select P_ID from MMS_ORDER_PROCESS_REGISTER where PROCESS_P_ID=@ID and STATUS=1", new { ID = processPID });
        }

        public int AddProcessRegisterData(MMS_ORDER_PROCESS_REGISTER register)
        {
            return DbHelper.Insert("MMS_ORDER_PROCESS_REGISTER", register);
        }

        /// <summary>
        /// 工序状态与登记工时
        /// </summary>
        public int UpdateProcessStatus(string processPID, decimal status, decimal hours)
        {
            return DbHelper.Execute("update MMS_ORDER_PROCESS set STATUS=@STATUS, REGISTER_HOUR=@HOUR where P_ID=@ID", new { STATUS = status, HOUR = hours, ID = processPID });
        }

        /// <summary>
        /// 工序所属的任务
        /// </summary>
        public MMS_ORDER GetTaskByProcessId(string processPID)
        {
            return DbHelper.First<MMS_ORDER>(DbHelper.Query("select o.* from MMS_ORDER o join MMS_ORDER_PROCESS p on p.ORDER_ID=o.ORDER_ID where p.P_ID=@ID", new { ID = processPID }));
        }

        /// <summary>
        /// 删除该工序的检验指令
        /// </summary>
        public int DeleteQmsInstruction(QMS_INSTRUCTION instruction)
        {
            return DbHelper.Execute("delete from QMS_INSTRUCTION where ITEM_ID=@ITEM_ID and ORDER_ID=@ORDER_ID", new { instruction.ITEM_ID, instruction.ORDER_ID });
        }

        public int AddQmsInstruction(QMS_INSTRUCTION instruction)
        {
            return DbHelper.Insert("QMS_INSTRUCTION", instruction);
        }

        /// <summary>
        /// 删除一条登记；删除完成登记时工序回到未完成
        /// </summary>
        public int DeleteProcessRegister(string id)
        {
            // Must run before the delete, because the join needs the register row. Only a
            // completion entry (STATUS 1) resets the step to 0; other entries are just removed.
            DbHelper.Execute("update MMS_ORDER_PROCESS p join MMS_ORDER_PROCESS_REGISTER r on r.PROCESS_P_ID=p.P_ID set p.STATUS=0 where r.P_ID=@ID and r.STATUS=1", new { ID = id });
            return DbHelper.Execute("delete from MMS_ORDER_PROCESS_REGISTER where P_ID=@ID", new { ID = id });
        }

        #endregion

        #region 物料预约

        /// <summary>
        /// 任务的预约记录
        /// </summary>
        public List<MMS_ORDER_APPOINT> GetAppointDataById(string orderID)
        {
            return DbHelper.ToList<MMS_ORDER_APPOINT>(DbHelper.Query("select * from MMS_ORDER_APPOINT where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID }));
        }

        /// <summary>
        /// 返还预约量：预约计入物料的一行库存，返还时从该物料已分配量最多的一行减去 DISTRIBUTE_NUM
        /// </summary>
        /// <returns>更新的行数</returns>
        public int UpdateInventoryAppointData(List<WMS_INVENTORY> list)
        {
            int count = 0;
            foreach (WMS_INVENTORY i in list)
            {
                // An update with order by and limit 1 changes only the single inventory row of
                // this material with the largest allocation, and greatest keeps it from going
                // below zero. For example, rows at 5 and 2 with 7 returned end at 0 and 2, not 0
                // and 0. A null DISTRIBUTE_NUM on the input is treated as 0.
                count += DbHelper.Execute("update WMS_INVENTORY set DISTRIBUTE_NUM=greatest(DISTRIBUTE_NUM-@NUM,0) where MATERIAL_ID=@MATERIAL_ID order by DISTRIBUTE_NUM desc limit 1",
                    new { NUM = i.DISTRIBUTE_NUM ?? 0, i.MATERIAL_ID });
            }
            return count;
        }

        public int DeleteOrderAppoint(string orderID)
        {
            return DbHelper.Execute("delete from MMS_ORDER_APPOINT where ORDER_ID=@ORDER_ID", new { ORDER_ID = orderID });
        }

        /// <summary>
        /// 预约明细：各任务（"a|b|"）料单中的投入物料一行一条；已暂存的取预约记录，否则按料单计算
        /// （需求 = 每件用量 × 任务数量，预约 = 需求与可用库存（库存 − 已分配）中的小者，其余为缺件）
        /// </summary>
        public DataTable GetAppointMaterial(string ids)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "P_ID", "ORDER_ID", "MATERIAL_ID", "MATERIAL_NAME", "SPEC_DSCR", "TEXTURE_DSCR", "UNIT", "BATCH_CODE", "REMARK", "APPOINT_FLAG" }) dt.Columns.Add(c);
            foreach (string c in new[] { "SUM_NUM", "MATERIAL_NUM", "APPOINT_NUM", "LACK_NUM" }) dt.Columns.Add(c, typeof(double));
            // Null or empty ids give an empty table with the full column set; unknown task IDs are
            // skipped.
            foreach (string id in (ids ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MMS_ORDER order = GetTaskById(id);
                if (order == null) continue;
                List<MMS_ORDER_APPOINT> saved = GetAppointDataById(id);
                // Bill lines come from bllMaterialProduce for the task's bill, keeping only
                // ACTIVE_FLAG 1 lines and leaving out the task's own product.
                foreach (BomMaterialBill line in new bllMaterialProduce(order.BILL_ID, true, true).GetProduceBillConfirm(null).Where(x => x.ACTIVE_FLAG == 1 && x.MATERIAL_ID != order.MATERIAL_ID))
                {
                    MMS_ORDER_APPOINT a = saved.FirstOrDefault(x => x.P_ID == line.P_ID);
                    double need = (line.Amount ?? 0) * (order.MATERIAL_NUM ?? 0);
                    // A saved reservation is taken as stored. Otherwise the reservation is capped
                    // by free stock and is never negative. Example: Amount 2 and task quantity 5
                    // give a need of 10; with 12 in inventory and 5 allocated, 7 is free, so 7 is
                    // reserved and 3 is short.
                    double appoint = a != null ? a.APPOINT_NUM : Math.Max(0, Math.Min(need, (line.INVENTORY_NUM ?? 0) - (line.DISTRIBUTE_NUM ?? 0)));
                    // SUM_NUM and MATERIAL_NUM both carry the need; LACK_NUM comes from the saved
                    // record when there is one.
                    dt.Rows.Add(line.P_ID, id, line.MATERIAL_ID, line.MATERIAL_NAME, line.SPEC_DSCR, line.TEXTURE_DSCR, line.UNIT, order.BATCH_CODE, line.REMARK,
                        a != null ? "已暂存" : "未暂存", need, need, appoint, a != null ? a.LACK_NUM : need - appoint);
                }
            }
            return dt;
        }

        /// <summary>
        /// 暂存预约：写入（或改写）任务的预约记录，预约量计入库存的已分配量（改写时先返还原预约量）
        /// </summary>
        public int UpdateOrderAppointFlagAndSEQ(List<MMS_ORDER_APPOINT> list)
        {
            int count = 0;
            foreach (MMS_ORDER_APPOINT a in list)
            {
                // Returning the earlier reservation first keeps the allocation from being counted
                // twice when a row is saved again. Its result is ignored, so a first save simply
                // has nothing to return.
                CancelAppoint(a);
                count += DbHelper.Insert("MMS_ORDER_APPOINT", a);
                // The new amount is added to the row of this material with the most free stock
                // (AMOUNT − DISTRIBUTE_NUM), while returns take from the row with the largest
                // allocation, so amounts can end up on different rows of the same material. The
                // count returned covers only the inserted reservation rows.
                DbHelper.Execute("update WMS_INVENTORY set DISTRIBUTE_NUM=DISTRIBUTE_NUM+@NUM where MATERIAL_ID=@MATERIAL_ID order by AMOUNT-DISTRIBUTE_NUM desc limit 1", new { NUM = a.APPOINT_NUM, a.MATERIAL_ID });
            }
            return count;
        }

        /// <summary>
        /// 撤销暂存：删除预约记录并返还其预约量
        /// </summary>
        /// <returns>全部撤销为空，否则为没有暂存记录的行（任务号:物料,）</returns>
        public string UpdateOrderAppointFlagAndSEQCancel(List<MMS_ORDER_APPOINT> list)
        {
            string failed = "";
            foreach (MMS_ORDER_APPOINT a in list)
            {
                // Each failure appends "task:material,", so a non-empty result ends with a comma.
                if (!CancelAppoint(a)) failed += a.ORDER_ID + ":" + a.MATERIAL_ID + ",";
            }
            return failed;
        }

        private bool CancelAppoint(MMS_ORDER_APPOINT a)
        {
            // The stored record, not the passed one, decides which material and quantity are
            // returned, so a changed APPOINT_NUM on the input has no effect here.
            MMS_ORDER_APPOINT old = GetAppointDataById(a.ORDER_ID).FirstOrDefault(x => x.P_ID == a.P_ID);
            if (old == null) return false;
            // Stock is given back before the record is deleted; the result reports only whether
            // the delete removed a row.
            UpdateInventoryAppointData(new List<WMS_INVENTORY> { new WMS_INVENTORY { MATERIAL_ID = old.MATERIAL_ID, DISTRIBUTE_NUM = old.APPOINT_NUM } });
            return DbHelper.Execute("delete from MMS_ORDER_APPOINT where P_ID=@P_ID and ORDER_ID=@ORDER_ID", new { old.P_ID, old.ORDER_ID }) > 0;
        }

        /// <summary>
        /// 删除任务未出库的生产出库单
        /// </summary>
        public int DeleteOutBoundOrder(string orderID)
        {
            // Only type 0 rows with STATUS 0 are removed; the task's other outbound orders stay.
            return DbHelper.Execute("delete from WMS_OUTBOUND_ORDER where ORDER_ID=@ORDER_ID and ORDER_TYPE=0 and STATUS=0", new { ORDER_ID = orderID });
        }

        #endregion

        #region 工艺设计与料单确认

        /// <summary>
        /// 记录（如订单行）的某一附加属性值；没有时为 null
        /// </summary>
        public WELVALIA_APPENDPROPERTY_INSTANCE GetProperty(string key, string propertyID)
        {
            return DbHelper.First<WELVALIA_APPENDPROPERTY_INSTANCE>(DbHelper.Query("select * from WELVALIA_APPENDPROPERTY_INSTANCE where PROPERTYINSTANCE_KEY=@KEY and PROPERTY_ID=@PROPERTY_ID",
                new { KEY = key, PROPERTY_ID = propertyID }));
        }

        /// <summary>
        /// 订单的各订单行及订单信息
        /// </summary>
        public DataTable GetOrderInfoById(string orderID)
        {
            return DbHelper.Query("select d.P_ID, o.BATCH_CODE, o.ORDER_ID, o.PROJECT_NAME, o.PLAN_DELIVERY_DATE, o.CUSTOMER, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_NUM"
                + " from MKM_ORDER_DETAIL d join MKM_ORDER o on o.ORDER_ID=d.ORDER_ID where o.ORDER_ID=@ORDER_ID order by d.CREATE_DATE, d.P_ID", new { ORDER_ID = orderID });
        }

        /// <summary>
        /// 设计批次（“订单行ID#提交时间”）的订单行：清单根行 BILL_ID、产品、数量、批次号、订单号
        /// </summary>
        public DataTable GetOrderInfoByDesignBatch(string designBatchID)
        {
            // The design batch key is the line P_ID followed by # and a timestamp, and only the
            // part before # is used. BILL_ID is the line's root bill row (PARENT_ID null or
            // empty), or null when there is none; an unknown line gives an empty table.
            return DbHelper.Query("select (select b.P_ID from MMS_ORDER_BILL b where b.ORDER_ID=d.P_ID and ifnull(b.PARENT_ID,'')='' limit 1) BILL_ID,"
                + " d.MATERIAL_ID, d.MATERIAL_NUM, o.BATCH_CODE, o.ORDER_ID from MKM_ORDER_DETAIL d join MKM_ORDER o on o.ORDER_ID=d.ORDER_ID where d.P_ID=@LINE",
                new { LINE = designBatchID.Split('#')[0] });
        }

        public MKM_ORDER GetMkmOrder(string orderID)
        {
            return new MKM.bllMarketOrder().GetOne(orderID);
        }

        /// <summary>
        /// 料单确认流程停在 status 的设计批次及其订单行
        /// </summary>
        public List<MKM_ORDER_DETAIL_CUSTOM> GetMKMOrderConfirmByStatus(string status)
        {
            // Every bill-confirm instance at that activity is listed, not just the newest per
            // line, so each submission appears as its own batch. The line is found from the part
            // of RecordGUID before #, and the left join keeps a line whose order row is gone. The
            // newest instances come first.
            return DbHelper.ToList<MKM_ORDER_DETAIL_CUSTOM>(DbHelper.Query("select p.RecordGUID DESIGN_BATCH_ID, p.ID PROCESSINSTANCEID, p.ActivityGUID ACTIVITY_GUID, p.CreatedDateTime CREATE_DATE,"
                + " d.P_ID, d.ORDER_ID, o.BATCH_CODE, o.PROJECT_NAME, d.MATERIAL_ID, d.MATERIAL_NAME, d.MATERIAL_NUM from WfProcessInstance p"
                + " join MKM_ORDER_DETAIL d on d.P_ID=substring_index(p.RecordGUID, '#', 1) left join MKM_ORDER o on o.ORDER_ID=d.ORDER_ID"
                + " where p.ProcessGUID=@GUID and p.ActivityCode=@STATUS order by p.ID desc", new { GUID = new WFS.bllBillConfirmProcess().BillConfirmProcessId, STATUS = status }));
        }

        /// <summary>
        /// 保存料单确认结果（库存状态、采购量、图号、确认标志、备注）
        /// </summary>
        /// <returns>更新的行数</returns>
        public int UpdateOrderBill(List<MMS_ORDER_BILL> bills)
        {
            int count = 0;
            foreach (MMS_ORDER_BILL b in bills)
            {
                // Only these five columns change; rows whose P_ID is not found add nothing to the
                // count.
                count += DbHelper.Execute("update MMS_ORDER_BILL set INVENTORY_STATUS=@INVENTORY_STATUS, PURCHASE_NUM=@PURCHASE_NUM, FIGURE_NUMBER=@FIGURE_NUMBER, BILL_CONFIRM_FLAG=@BILL_CONFIRM_FLAG, REMARK=@REMARK where P_ID=@P_ID",
                    new { b.INVENTORY_STATUS, b.PURCHASE_NUM, b.FIGURE_NUMBER, b.BILL_CONFIRM_FLAG, b.REMARK, b.P_ID });
            }
            return count;
        }

        /// <summary>
        /// 提交订单行的设计：启动料单确认流程（设计批次“订单行ID#提交时间”），订单主流程离开工艺设计
        /// </summary>
        public WfExecutedResult StartBillConfirmProcess(string orderID, string linePID, string materialID, string batchCode, string materialName, string allUsers)
        {
            // The record key is the line P_ID, then #, then the time to the second, so each
            // submission starts a separate batch. The title joins a fixed label, the batch code
            // and the material name.
            WfExecutedResult result = new WFS.bllBillConfirmProcess().StartBillConfirmProcess(linePID + "#" + DateTime.Now.ToString("yyyyMMddHHmmss"), null, null, "料单确认 " + batchCode + " " + materialName, allUsers);
            // The main flow is moved on only when the start succeeded and the order's main
            // instance stands at G. A missing instance makes ?. yield null, which skips the move.
            // The value returned is the bill-confirm start result, whatever happens to the main
            // flow.
            if (result.Status == WfExecutedStatus.Success && new WorkflowService().GetProcessInstance(Guid.Parse(WFS.bllMainProcess.ProcessId), orderID)?.ActivityCode == "G")
            {
                int userNum;
                // An unparsable user number leaves 0.
                int.TryParse(Component.Tools.DotNetUser.GetUser().UserNum, out userNum);
                new WFS.bllMainProcess().RunMainProcess(orderID, userNum, "G");
            }
            return result;
        }

        #endregion
    }
}
