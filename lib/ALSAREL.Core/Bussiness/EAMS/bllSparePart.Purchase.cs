/*
 * Takes spare-part purchasing from demand to purchase list. A demand, numbered by NewNo with
 * prefix XQ, holds detail lines that start at STATUS 0. AddPurchaseList, using a CG number, stamps
 * chosen lines with STATUS 1 and its PURCHASE_NO and writes per-part totals; CancelPurchaseList
 * reverses that. Several writes include STATUS=0 in their where clause, so lines already on a list
 * stay unchanged and the method reports false. The Check methods are separate reads that the
 * writes themselves do not call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.EAMS
{
    /// <summary>
    /// 备件采购需求（EAM_ATTACHMENT_PUR_DEMAND，明细 EAM_ATTACHMENT_PUR_DETAIL：STATUS 0 待采购 1 已列入采购清单）
    /// 与采购清单（EAM_PURCHASE_LIST：STATUS 0 已撤销 1 待入库 2 已入库，明细按备件汇总需求数量）
    /// </summary>
    public partial class bllSparePart
    {
        /// <summary>
        /// Ends with a space so a where clause can follow. The left join keeps lines whose part no
        /// longer exists.
        /// </summary>
        private const string DetailColumns = "select p.*, a.ATTACHMENT_NO, a.ATTACHMENT_NAME, a.SPEC from EAM_ATTACHMENT_PUR_DETAIL p left join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=p.ATTACHMENT_ID ";

        /// <summary>
        /// 单号：前缀 + 年月日 + 当天三位流水
        /// </summary>
        private static string NewNo(string prefix, string table, string column)
        {
            // The number is the prefix, today's yyyyMMdd and a three-digit sequence. The like
            // pattern adds three "_" wildcards, so only values with exactly three characters after
            // today's prefix are considered. If max is prefix+"007", Substring after the prefix
            // gives "007", which parses to 7; adding 1 gives 8, formatted as "008". When Scalar
            // returns null the sequence starts at "001".
            prefix += DateTime.Today.ToString("yyyyMMdd");
            object max = DbHelper.Scalar("select max(" + column + ") from " + table + " where " + column + " like @P", new { P = prefix + "___" });
            return prefix + (max == null ? 1 : int.Parse(max.ToString().Substring(prefix.Length)) + 1).ToString("000");
        }

        /// <summary>
        /// 期间（yyyy-MM-dd，含结束日）内的全部采购需求
        /// </summary>
        public DataTable GetPurchaseDemands(string start, string end)
        {
            // start and end arrive as strings and are compared with date(CREATE_DATE). between is
            // inclusive, so demands from the whole end day are included.
            return DbHelper.Query("select d.*, u.USER_NAME from EAM_ATTACHMENT_PUR_DEMAND d left join WELVALIA_USERINFO u on u.USER_ID=d.CREATE_USER where date(d.CREATE_DATE) between @start and @end order by d.CREATE_DATE desc", new { start, end });
        }

        /// <summary>
        /// 用户在期间（含结束日）内提出的采购需求
        /// </summary>
        public DataTable GetUserPurchaseDemands(string userId, DateTime start, DateTime end)
        {
            // The time of day is dropped from both bounds, so the comparison with
            // date(CREATE_DATE) covers whole days.
            return DbHelper.Query("select * from EAM_ATTACHMENT_PUR_DEMAND where CREATE_USER=@userId and date(CREATE_DATE) between @start and @end order by CREATE_DATE desc", new { userId, start = start.Date, end = end.Date });
        }

        public DataTable GetPurchaseDemandDetails(string demandId)
        {
            return DbHelper.Query(DetailColumns + "where p.DEMAND_ID=@demandId order by p.CREATE_DATE", new { demandId });
        }

        /// <summary>
        /// 需求的明细都还待采购
        /// </summary>
        public bool CheckPurchaseDemandCanDelete(string demandId)
        {
            // True when no line of the demand has a STATUS other than 0, which includes a demand
            // with no lines at all.
            return DbHelper.Scalar("select P_ID from EAM_ATTACHMENT_PUR_DETAIL where DEMAND_ID=@demandId and STATUS<>0", new { demandId }) == null;
        }

        public bool DeletePurchaseDemand(EAM_ATTACHMENT_PUR_DEMAND model)
        {
            // Lines are deleted before the header, whatever their status; only the header delete
            // decides the result.
            DbHelper.Execute("delete from EAM_ATTACHMENT_PUR_DETAIL where DEMAND_ID=@DEMAND_ID", new { model.DEMAND_ID });
            return DbHelper.Execute("delete from EAM_ATTACHMENT_PUR_DEMAND where DEMAND_ID=@DEMAND_ID", new { model.DEMAND_ID }) > 0;
        }

        public string GetNewPurchaseDemandID()
        {
            return NewNo("XQ", "EAM_ATTACHMENT_PUR_DEMAND", "DEMAND_ID");
        }

        public EAM_ATTACHMENT_PUR_DEMAND GetPurchaseDemand(string demandId)
        {
            return DbHelper.First<EAM_ATTACHMENT_PUR_DEMAND>(DbHelper.Query("select * from EAM_ATTACHMENT_PUR_DEMAND where DEMAND_ID=@demandId", new { demandId }));
        }

        public bool AddPurchaseDemand(EAM_ATTACHMENT_PUR_DEMAND model)
        {
            return DbHelper.Insert("EAM_ATTACHMENT_PUR_DEMAND", model) > 0;
        }

        public bool UpdatePurchaseDemand(EAM_ATTACHMENT_PUR_DEMAND model)
        {
            return DbHelper.Update("EAM_ATTACHMENT_PUR_DEMAND", model, "DEMAND_ID") > 0;
        }

        public EAM_ATTACHMENT_PUR_DETAIL GetPurchaseDemandDetail(string pid)
        {
            return DbHelper.First<EAM_ATTACHMENT_PUR_DETAIL>(DbHelper.Query("select * from EAM_ATTACHMENT_PUR_DETAIL where P_ID=@pid", new { pid }));
        }

        public bool AddPurchaseDemandDetail(EAM_ATTACHMENT_PUR_DETAIL model)
        {
            return DbHelper.Insert("EAM_ATTACHMENT_PUR_DETAIL", model) > 0;
        }

        /// <summary>
        /// 修改待采购的明细（已列入采购清单的不变）
        /// </summary>
        public bool UpdatePurchaseDemandDetail(EAM_ATTACHMENT_PUR_DETAIL model)
        {
            // coalesce keeps the stored ATTACHMENT_ID when the model's value is null, while the
            // other columns are overwritten even with nulls. The STATUS=0 condition turns this
            // into a no-op returning false for a line already on a list.
            return DbHelper.Execute("update EAM_ATTACHMENT_PUR_DETAIL set ATTACHMENT_ID=coalesce(@ATTACHMENT_ID, ATTACHMENT_ID), DEVICE_TAG=@DEVICE_TAG, DEMAND_NUM=@DEMAND_NUM, CREATE_USER=@CREATE_USER, CREATE_DATE=@CREATE_DATE where P_ID=@P_ID and STATUS=0",
                new { model.ATTACHMENT_ID, model.DEVICE_TAG, model.DEMAND_NUM, model.CREATE_USER, model.CREATE_DATE, model.P_ID }) > 0;
        }

        /// <summary>
        /// 删除待采购的明细（已列入采购清单的不删）
        /// </summary>
        public bool DeletePurchaseDemandDetail(EAM_ATTACHMENT_PUR_DETAIL model)
        {
            return DbHelper.Execute("delete from EAM_ATTACHMENT_PUR_DETAIL where P_ID=@P_ID and STATUS=0", new { model.P_ID }) > 0;
        }

        /// <summary>
        /// 该状态的需求明细（含需求说明、期望日期）
        /// </summary>
        public DataTable GetPurchaseDemandDetailsByStatus(string status)
        {
            return DbHelper.Query("select p.*, a.ATTACHMENT_NO, a.ATTACHMENT_NAME, a.SPEC, d.DEMAND_DSCR, d.EXPECT_DATE from EAM_ATTACHMENT_PUR_DETAIL p join EAM_ATTACHMENT_PUR_DEMAND d on d.DEMAND_ID=p.DEMAND_ID "
                + "left join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=p.ATTACHMENT_ID where p.STATUS=@status order by a.ATTACHMENT_NO, d.EXPECT_DATE", new { status });
        }

        /// <summary>
        /// 期间（yyyy-MM-dd，含结束日）内建立的采购清单
        /// </summary>
        public DataTable GetPurchaseList(string start, string end)
        {
            return DbHelper.Query("select * from EAM_PURCHASE_LIST where date(CREATE_DATE) between @start and @end order by CREATE_DATE desc", new { start, end });
        }

        /// <summary>
        /// 清单中某备件来自的需求明细（设备位号、数量）
        /// </summary>
        public DataTable GetPurchaseListDetailsDetails(string purchaseNo, string attachmentId)
        {
            return DbHelper.Query("select DEVICE_TAG, DEMAND_NUM from EAM_ATTACHMENT_PUR_DETAIL where PURCHASE_NO=@purchaseNo and ATTACHMENT_ID=@attachmentId order by CREATE_DATE", new { purchaseNo, attachmentId });
        }

        /// <summary>
        /// 撤销清单：其需求明细恢复待采购
        /// </summary>
        public bool CancelPurchaseList(string purchaseNo)
        {
            // Lines are first released back to STATUS 0 with no PURCHASE_NO, then the list header
            // is marked cancelled. The list's own detail rows stay in place.
            DbHelper.Execute("update EAM_ATTACHMENT_PUR_DETAIL set STATUS=0, PURCHASE_NO=null where PURCHASE_NO=@purchaseNo", new { purchaseNo });
            return DbHelper.Execute("update EAM_PURCHASE_LIST set STATUS=0 where PURCHASE_NO=@purchaseNo", new { purchaseNo }) > 0;
        }

        /// <summary>
        /// 这些需求明细都在且都为该状态
        /// </summary>
        public bool CheckPurchaseDemandDetailsStatus(List<string> detailIds, int status)
        {
            // Runs one query per id. An id that is missing or has another status fails the whole
            // check, and an empty list returns true.
            return detailIds.All(id => DbHelper.Scalar("select P_ID from EAM_ATTACHMENT_PUR_DETAIL where P_ID=@id and STATUS=@status", new { id, status }) != null);
        }

        public string GetNewPurchaseNo()
        {
            return NewNo("CG", "EAM_PURCHASE_LIST", "PURCHASE_NO");
        }

        /// <summary>
        /// 由待采购的需求明细建立采购清单：明细列入清单，清单明细为各备件的需求数量合计
        /// </summary>
        public bool AddPurchaseList(List<string> detailIds, EAM_ATTACHMENT_LIST model)
        {
            // An empty id list or a failed header insert stops the method before any line is
            // touched. model.PURCHASE_NO must already be set, since the updates and totals below
            // key on it.
            if (detailIds.Count == 0 || DbHelper.Insert("EAM_PURCHASE_LIST", model) == 0) return false;
            foreach (string id in detailIds)
            {
                // Only lines still at STATUS 0 are claimed, so a line already on another list
                // keeps its old PURCHASE_NO and is left out of these totals.
                DbHelper.Execute("update EAM_ATTACHMENT_PUR_DETAIL set STATUS=1, PURCHASE_NO=@PURCHASE_NO where P_ID=@id and STATUS=0", new { model.PURCHASE_NO, id });
            }
            // Totals come from the lines now carrying this PURCHASE_NO: two lines for one part
            // asking 3 and 2 become one list-detail row with PURCHASE_NUM 5.
            DbHelper.Execute("insert into EAM_PURCHASE_LIST_DETAIL (PURCHASE_NO, ATTACHMENT_ID, PURCHASE_NUM) select PURCHASE_NO, ATTACHMENT_ID, sum(DEMAND_NUM) from EAM_ATTACHMENT_PUR_DETAIL where PURCHASE_NO=@PURCHASE_NO group by PURCHASE_NO, ATTACHMENT_ID", new { model.PURCHASE_NO });
            // Returns true even when none of the given lines could be claimed.
            return true;
        }
    }
}
