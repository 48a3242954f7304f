/*
 * Moves spare parts into and out of stock. Storage writes entry rows and adds to INVENTORY.
 * PurchaseStorage does the same for a purchase list, marks the list received and turns its demand
 * lines into outbound demands. Outbound later fills those demands and links them by P_ID. Outbound
 * checks every part's stock before writing anything, so a shortfall leaves all rows unchanged.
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
    /// 备件入库、出库：库存（EAM_ATTACHMENT_INFO.INVENTORY）随入库增加、随出库减少
    /// </summary>
    public partial class bllSparePart
    {
        private const string RecordColumns = "a.ATTACHMENT_NO, a.ATTACHMENT_NAME, a.SPEC, a.INVENTORY";

        /// <summary>
        /// 入库：写入库记录并增加库存
        /// </summary>
        public bool Storage(List<EAM_ATTACHMENT_STORAGE> list)
        {
            foreach (EAM_ATTACHMENT_STORAGE model in list)
            {
                DbHelper.Insert("EAM_ATTACHMENT_STORAGE", model);
                // coalesce treats a null INVENTORY as 0, so the first entry for a part sets a
                // number instead of leaving it null.
                DbHelper.Execute("update EAM_ATTACHMENT_INFO set INVENTORY=coalesce(INVENTORY, 0)+@STORAGE_NUM where ATTACHMENT_ID=@ATTACHMENT_ID", new { model.STORAGE_NUM, model.ATTACHMENT_ID });
            }
            // Reports only whether the list had rows; insert and update results are not checked.
            return list.Count > 0;
        }

        /// <summary>
        /// 按采购清单入库，清单随之为已入库；清单所含的采购需求明细成为待出库的出库需求（来源为需求单号）
        /// </summary>
        public bool PurchaseStorage(List<EAM_ATTACHMENT_STORAGE> list, string purchaseNo)
        {
            bool done = Storage(list);
            // The list is marked received (2) whatever Storage returned.
            DbHelper.Execute("update EAM_PURCHASE_LIST set STATUS=2 where PURCHASE_NO=@purchaseNo", new { purchaseNo });
            // Each demand line on the list becomes an outbound demand with the same P_ID, with its
            // demand number as SOURCE_ID. insert ignore skips any row that would break a unique
            // key instead of failing the statement.
            DbHelper.Execute("insert ignore into EAM_ATTACHMENT_OUTDEMAND (P_ID, SOURCE_ID, ATTACHMENT_ID, ATTACHMENT_NUM, CREATE_DATE) select P_ID, DEMAND_ID, ATTACHMENT_ID, DEMAND_NUM, now() from EAM_ATTACHMENT_PUR_DETAIL where PURCHASE_NO=@purchaseNo", new { purchaseNo });
            return done;
        }

        /// <summary>
        /// 清单仍待入库（未撤销、未入库）
        /// </summary>
        public bool CheckPurchaseListCanOperate(string purchaseNo)
        {
            // Only STATUS 1 (awaiting entry) passes; cancelled (0), received (2) or unknown
            // numbers return false.
            return DbHelper.Scalar("select PURCHASE_NO from EAM_PURCHASE_LIST where PURCHASE_NO=@purchaseNo and STATUS=1", new { purchaseNo }) != null;
        }

        public DataTable GetPurchaseListForStorage()
        {
            return DbHelper.Query("select * from EAM_PURCHASE_LIST where STATUS=1 order by CREATE_DATE desc");
        }

        public DataTable GetPurchaseListDetailsByPurchaseNo(string purchaseNo)
        {
            return DbHelper.Query("select d.*, a.ATTACHMENT_NO, a.ATTACHMENT_NAME, a.SPEC, a.ASSET_ID, a.TEXTURE from EAM_PURCHASE_LIST_DETAIL d join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=d.ATTACHMENT_ID where d.PURCHASE_NO=@purchaseNo order by a.ATTACHMENT_NO", new { purchaseNo });
        }

        /// <summary>
        /// 期间（yyyy-MM-dd，含结束日）的入库记录
        /// </summary>
        public DataTable GetStorageRecordList(string start, string end)
        {
            // The end bound is the day after @end and is exclusive, so entries at any time on the
            // end day are included.
            return DbHelper.Query("select s.*, " + RecordColumns + " from EAM_ATTACHMENT_STORAGE s join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=s.ATTACHMENT_ID where s.STORAGE_DATE>=@start and s.STORAGE_DATE<date_add(@end, interval 1 day) order by s.STORAGE_DATE desc", new { start, end });
        }

        /// <summary>
        /// 期间（yyyy-MM-dd，含结束日）的出库记录
        /// </summary>
        public DataTable GetOutboundRecordList(string start, string end)
        {
            return DbHelper.Query("select o.*, " + RecordColumns + " from EAM_ATTACHMENT_OUTBOUND o join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=o.ATTACHMENT_ID where o.OUTBOUND_DATE>=@start and o.OUTBOUND_DATE<date_add(@end, interval 1 day) order by o.OUTBOUND_DATE desc", new { start, end });
        }

        /// <summary>
        /// 未出库的出库需求
        /// </summary>
        public DataTable GetOutboundDemand()
        {
            return DbHelper.Query("select d.*, " + RecordColumns + " from EAM_ATTACHMENT_OUTDEMAND d join EAM_ATTACHMENT_INFO a on a.ATTACHMENT_ID=d.ATTACHMENT_ID where d.OUTBOUND_ID is null order by d.CREATE_DATE");
        }

        /// <summary>
        /// 需求都在且都未出库
        /// </summary>
        public bool CheckOutboundDemandCanOperate(List<string> demandIds)
        {
            return demandIds.All(id => DbHelper.Scalar("select P_ID from EAM_ATTACHMENT_OUTDEMAND where P_ID=@id and OUTBOUND_ID is null", new { id }) != null);
        }

        /// <summary>
        /// 出库：库存不足时返回 0（errMsg 为不足的备件），否则写出库记录、减少库存、回填出库需求，返回出库行数
        /// </summary>
        public int Outbound(List<EAM_ATTACHMENT_OUTBOUND> list, out string errMsg)
        {
            errMsg = "";
            // Quantities are summed per part before comparing, so two rows of one part for 4 and 3
            // against an INVENTORY of 6 fail (7 > 6), although each row alone would fit. Every
            // short part is appended to errMsg before returning, and a null stock or quantity
            // counts as 0.
            foreach (var part in list.GroupBy(o => o.ATTACHMENT_ID))
            {
                EAM_ATTACHMENT_INFO info = GetOneByID(part.Key);
                // An unknown part ends the check at once with -1, and nothing is written.
                if (info == null) return -1;
                if ((info.INVENTORY ?? 0) < part.Sum(o => o.OUTBOUND_NUM ?? 0)) errMsg += info.ATTACHMENT_NAME + "（" + info.ATTACHMENT_NO + "）";
            }
            if (errMsg != "") return 0;
            foreach (EAM_ATTACHMENT_OUTBOUND model in list)
            {
                DbHelper.Insert("EAM_ATTACHMENT_OUTBOUND", model);
                // Stock is lowered without coalesce, after the check above has confirmed there is
                // enough of each part.
                DbHelper.Execute("update EAM_ATTACHMENT_INFO set INVENTORY=INVENTORY-@OUTBOUND_NUM where ATTACHMENT_ID=@ATTACHMENT_ID", new { model.OUTBOUND_NUM, model.ATTACHMENT_ID });
                // For OPERATE_TYPE 1, the outbound row's P_ID is also used as the outbound
                // demand's P_ID, so such a row must carry the id of the demand it fills.
                // OUTBOUND_ID is set to that same id, which removes the demand from
                // GetOutboundDemand.
                if (model.OPERATE_TYPE == 1)
                    DbHelper.Execute("update EAM_ATTACHMENT_OUTDEMAND set OUTBOUND_ID=@P_ID where P_ID=@P_ID", new { model.P_ID });
            }
            return list.Count;
        }
    }
}
