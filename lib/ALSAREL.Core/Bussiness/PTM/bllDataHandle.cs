/*
 * Serves the after-sales task screens: listing, reading, numbering, saving, updating and deleting
 * PTM_TASK rows. It also provides the lookups a task form uses to pick a customer, sales order,
 * batch and produced material. New task IDs are built by the caller from getAllCount, which reads
 * the highest sequence already issued under today's prefix. Deleting a task also clears its cost
 * and spare-part rows, which reference it by TASK_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PTM
{
    /// <summary>
    /// 售后任务单（PTM_TASK）及其选用的客户、销售订单、生产任务
    /// </summary>
    public class bllDataHandle
    {
        #region 售后任务单

        public DataTable GetAfterSalesList()
        {
            // Newest creation date first; TASK_ID descending breaks ties within the same date.
            return DbHelper.Query("select * from PTM_TASK order by CREATE_DATE desc, TASK_ID desc");
        }

        public DataTable getAfterSalesOne(string taskID)
        {
            return DbHelper.Query("select * from PTM_TASK where TASK_ID=@taskID", new { taskID });
        }

        public DataTable GetOne(string taskID)
        {
            return DbHelper.Query("select TASK_ID, MATERIAL_NAME, BATCH_CODE, ORDER_ID, PROBLEM_DSCR, REASON from PTM_TASK where TASK_ID=@taskID", new { taskID });
        }

        /// <summary>
        /// 某阶段的任务单：状态大于 b 且小于 a 的一半（(4,0) 已申请维修，待添加备件；(6,0) 至备件已提交，待放行；已放行的不在其中）
        /// </summary>
        public DataTable getAfterSalesLess(int a, int b)
        {
            // With integer statuses, (4,0) keeps only status 1, since 2*1 is below 4 and 2*2 is
            // not; (6,0) keeps statuses 1 and 2.
            return DbHelper.Query("select * from PTM_TASK where TASK_STATUS*2<@a and TASK_STATUS>@b order by CREATE_DATE desc", new { a, b });
        }

        /// <summary>
        /// 当天任务单的最大序号（任务单号 HYPTM + yyyyMMdd + 5 位序号，新单取其加 1）
        /// </summary>
        public int getAllCount()
        {
            // The prefix is 13 characters ("HYPTM" plus eight date digits), so substring from
            // position 14 is the sequence. A task ending in 00007 gives 7, and the next ID would
            // use 8. The date comes from DateTime.Now on the application side.
            object max = DbHelper.Scalar("select max(cast(substring(TASK_ID, 14) as unsigned)) from PTM_TASK where substring(TASK_ID, 1, 13)=@prefix",
                new { prefix = "HYPTM" + DateTime.Now.ToString("yyyyMMdd") });
            // A null result, when no task has today's prefix, gives 0, so the first sequence of
            // the day is 1.
            return max == null ? 0 : Convert.ToInt32(max);
        }

        public int SaveAfterSales(PTM_TASK model)
        {
            return DbHelper.Insert("PTM_TASK", model);
        }

        /// <summary>
        /// 修改任务单（创建人、创建时间不变）
        /// </summary>
        public int UpdateAfterSales(PTM_TASK model)
        {
            // MATERIAL_ID and MATERIAL_NAME keep their stored values when the model passes null
            // for them; every other listed column is overwritten, null included. Creator and
            // creation date are not in the statement.
            return DbHelper.Execute("update PTM_TASK set BODY_CODE=@BODY_CODE, CUSTOM_ID=@CUSTOM_ID, CUSTOM_CONTACTOR=@CUSTOM_CONTACTOR, CUSTOM_TELPHONE=@CUSTOM_TELPHONE, "
                + "MATERIAL_ID=coalesce(@MATERIAL_ID, MATERIAL_ID), MATERIAL_NAME=coalesce(@MATERIAL_NAME, MATERIAL_NAME), BATCH_CODE=@BATCH_CODE, ORDER_ID=@ORDER_ID, "
                + "PROBLEM_DSCR=@PROBLEM_DSCR, REASON=@REASON, HANDLE_METHOD=@HANDLE_METHOD, HANDLE_RESULT=@HANDLE_RESULT, CUSTOMER_EVALUATION=@CUSTOMER_EVALUATION, "
                + "HANDLE_PERSON=@HANDLE_PERSON, HANDLE_DATE=@HANDLE_DATE, TASK_STATUS=@TASK_STATUS, SATISFACTION_TYPE=@SATISFACTION_TYPE, GUARANTEE_FLAG=@GUARANTEE_FLAG where TASK_ID=@TASK_ID",
                new { model.BODY_CODE, model.CUSTOM_ID, model.CUSTOM_CONTACTOR, model.CUSTOM_TELPHONE, model.MATERIAL_ID, model.MATERIAL_NAME, model.BATCH_CODE, model.ORDER_ID,
                    model.PROBLEM_DSCR, model.REASON, model.HANDLE_METHOD, model.HANDLE_RESULT, model.CUSTOMER_EVALUATION, model.HANDLE_PERSON, model.HANDLE_DATE,
                    model.TASK_STATUS, model.SATISFACTION_TYPE, model.GUARANTEE_FLAG, model.TASK_ID });
        }

        /// <summary>
        /// 删除任务单及其费用、备件
        /// </summary>
        public int DelPtmTask(List<string> taskIDs)
        {
            int n = 0;
            foreach (string id in taskIDs)
            {
                // Cost and spare-part rows are deleted before the task row. n counts only deleted
                // task rows, so an ID with no task adds 0.
                DbHelper.Execute("delete from PTM_TASK_COST where TASK_ID=@id", new { id });
                DbHelper.Execute("delete from PTM_MATERIAL_BILL where TASK_ID=@id", new { id });
                n += DbHelper.Execute("delete from PTM_TASK where TASK_ID=@id", new { id });
            }
            return n;
        }

        #endregion

        #region 客户、订单、生产任务

        /// <summary>
        /// 全部订单的批号、订单号、客户（按列序使用）
        /// </summary>
        public DataTable GetAllMKM_ORDER()
        {
            // Orders without a batch code are left out; the newest order ID comes first.
            return DbHelper.Query("select BATCH_CODE, ORDER_ID, CUSTOMER from MKM_ORDER where BATCH_CODE is not null order by ORDER_ID desc");
        }

        public DataTable GetMKM_ORDERBYBATCH_CODE(string batchCode)
        {
            return DbHelper.Query("select ORDER_ID, BATCH_CODE from MKM_ORDER where BATCH_CODE=@batchCode", new { batchCode });
        }

        public DataTable GetMKM_ORDER(string orderID)
        {
            return DbHelper.Query("select ORDER_ID, BATCH_CODE, PROJECT_NAME, ORDER_AMOUNT, PACKING_TYPE, TRANSPORT_TYPE, CONTRACT_ID, INVOICE_FLAG, DESIGN_USER, "
                + "CUSTOMER, CONTACTOR, TELPHONE from MKM_ORDER where ORDER_ID=@orderID", new { orderID });
        }

        /// <summary>
        /// 有订单的客户
        /// </summary>
        public DataTable GetMKM_ORDERCOMNAME()
        {
            return DbHelper.Query("select distinct CUSTOMER from MKM_ORDER where CUSTOMER is not null order by CUSTOMER");
        }

        public DataTable GetMKM_ORDERbyCUSTOMER(string customer)
        {
            return DbHelper.Query("select ORDER_ID, BATCH_CODE, PROJECT_NAME from MKM_ORDER where CUSTOMER=@customer order by ORDER_ID desc", new { customer });
        }

        /// <summary>
        /// 批次的生产产品（值为物料编号）
        /// </summary>
        public DataTable GetMMS_ORDERbyBATCHCODE(string batchCode)
        {
            return DbHelper.Query("select distinct MATERIAL_ID, MATERIAL_NAME from MMS_ORDER where BATCH_CODE=@batchCode", new { batchCode });
        }

        /// <summary>
        /// 订单行的生产任务（物料编号、清单行）
        /// </summary>
        public DataTable GetMMS_ORDER(string orderLinePID)
        {
            // The parameter is matched against MMS_ORDER_BILL.ORDER_ID, and production tasks are
            // found through their BILL_ID pointing at that bill row.
            return DbHelper.Query("select o.ORDER_ID, o.MATERIAL_ID, o.MATERIAL_NAME, o.BILL_ID from MMS_ORDER o join MMS_ORDER_BILL b on b.P_ID=o.BILL_ID where b.ORDER_ID=@orderLinePID",
                new { orderLinePID });
        }

        public DataTable GetCustomer(string customID)
        {
            // The same value is compared with both the customer ID and the Chinese name, so a
            // caller can pass either.
            return DbHelper.Query("select CUSTOMER_CH_NAME, CUSTOMER_CONTACTOR, CUSTOMER_ZIPCODE, CUSTOMER_TEL, CUSTOMER_ADDRESS from MKM_CUSTOMER where CUSTOM_ID=@customID or CUSTOMER_CH_NAME=@customID",
                new { customID });
        }

        #endregion
    }
}
