/*
 * Handles purchase inquiries: a header in PMS_INQUIRY_RECORD and price lines in
 * PMS_INQUIRY_RECORD_DETAIL_1 linked by INQUIRY_ID, with candidate materials drawn from PMS_DEMAND
 * and grouped by batch code. A header is created as a draft, STATUS 0, either by InsertPriceQuery
 * or on the first save through SaveHeader. PriceQuerySubmit moves it to 1 only from 0. Every save
 * first upserts the header name and then replaces each passed line by its own P_ID, so lines that
 * are not passed are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Component.Data;
using ALSAREL.Core.Model;

namespace ALSAREL.Core.Bussiness.PMS
{
    /// <summary>
    /// 采购询价单（PMS_INQUIRY_RECORD，STATUS 0 暂存，1 已提交）及其明细（PMS_INQUIRY_RECORD_DETAIL_1）
    /// </summary>
    public class bllPriceQueryManage
    {
        /// <summary>
        /// Shared select for both lists; the dates are returned as formatted text.
        /// </summary>
        private const string InquirySql = "select P_ID, DSCR, date_format(INQUIRY_DATE,'%Y-%m-%d') INQUIRY_DATE, INQUIRY_TYPE, NOTE, STATUS, BATCH_CODE, "
            + "CREATE_USER, date_format(CREATE_DATE,'%Y-%m-%d %H:%i:%s') CREATE_DATE from PMS_INQUIRY_RECORD";

        /// <summary>
        /// 未提交的询价单
        /// </summary>
        public DataSet InitgpPriceQuery()
        {
            return DbHelper.QuerySet(InquirySql + " where STATUS=0 order by CREATE_DATE desc");
        }

        /// <summary>
        /// 已提交、询价日期在 [start, end) 的询价单
        /// </summary>
        public DataSet InitgpPriceQuerySubmit(string start, string end)
        {
            // The range is half-open, so end is excluded; a start of one day and an end of the
            // next day give that one day's inquiries.
            return DbHelper.QuerySet(InquirySql + " where STATUS=1 and INQUIRY_DATE>=@START and INQUIRY_DATE<@END order by INQUIRY_DATE desc",
                new { START = start, END = end });
        }

        /// <summary>
        /// 删除询价单及其明细
        /// </summary>
        public bool Delete(string inquiryId)
        {
            // Lines are deleted before the header, and the result reflects only the header delete.
            DbHelper.Execute("delete from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@P_ID", new { P_ID = inquiryId });
            return DbHelper.Execute("delete from PMS_INQUIRY_RECORD where P_ID=@P_ID", new { P_ID = inquiryId }) > 0;
        }

        /// <summary>
        /// 新增询价单（名称为“采购询价”+日期）
        /// </summary>
        public bool InsertPriceQuery(string pId, string date, string type, string note)
        {
            // DSCR joins the fixed prefix to the date string as passed. BATCH_CODE and CREATE_USER
            // are left unset here, unlike a header created by SaveHeader.
            return DbHelper.Execute("insert into PMS_INQUIRY_RECORD (P_ID, DSCR, INQUIRY_DATE, INQUIRY_TYPE, NOTE, STATUS, CREATE_DATE) values (@P_ID, @DSCR, @DATE, @TYPE, @NOTE, 0, now())",
                new { P_ID = pId, DSCR = "采购询价" + date, DATE = date, TYPE = type, NOTE = note }) > 0;
        }

        /// <summary>
        /// 采购需求的计划批次号
        /// </summary>
        public DataSet GetBatchCode()
        {
            // Rows with a null batch code are left out.
            return DbHelper.QuerySet("select distinct BATCH_CODE from PMS_DEMAND where BATCH_CODE is not null order by BATCH_CODE");
        }

        /// <summary>
        /// 批次的需求物料
        /// </summary>
        public DataSet GetMaterialNeed(string batchCode)
        {
            return DbHelper.QuerySet("select distinct MATERIAL_ID, MATERIAL_NAME from PMS_DEMAND where BATCH_CODE=@BATCH_CODE order by MATERIAL_ID", new { BATCH_CODE = batchCode });
        }

        /// <summary>
        /// 批次中某物料的规格（spec_id 规格型号，spec_name 材质）
        /// </summary>
        public DataSet GetMaterialNeedInfo(string batchCode, string materialId)
        {
            // limit 1 returns the spec and texture of the first matching demand row only, under
            // the aliases spec_id and spec_name that callers read.
            return DbHelper.QuerySet("select SPEC_DSCR spec_id, TEXTURE_DSCR spec_name from PMS_DEMAND where BATCH_CODE=@BATCH_CODE and MATERIAL_ID=@MATERIAL_ID limit 1",
                new { BATCH_CODE = batchCode, MATERIAL_ID = materialId });
        }

        /// <summary>
        /// 询价单明细；批次号不为空时只取该批次的
        /// </summary>
        public DataSet InitgpPriceQueryDetail(string batchCode, string inquiryId)
        {
            // A null or empty batchCode makes @BATCH_CODE='' true, which turns the filter off;
            // otherwise lines must have SOURCE_ID equal to the batch.
            return DbHelper.QuerySet("select P_ID, DEMAND_ID, SOURCE_ID, MATERIAL_ID, MATERIAL_NAME, SPEC_DSCR, TEXTURE_DSCR, SUPPLIER_ID, SUPPLIER_NAME, SUPPLIER_ID_SELECT, "
                + "PRICE, ARRIVAL_DAY, REMARK from PMS_INQUIRY_RECORD_DETAIL_1 where INQUIRY_ID=@INQUIRY_ID and (@BATCH_CODE='' or SOURCE_ID=@BATCH_CODE) order by SEQ_NO, MATERIAL_ID",
                new { INQUIRY_ID = inquiryId, BATCH_CODE = batchCode ?? "" });
        }

        /// <summary>
        /// 可加入询价的采购需求；批次号为空时为全部
        /// </summary>
        public DataSet InitgpPriceQuerySelect(string batchCode)
        {
            // SOURCE_ID carries the batch code under the same column name that the detail lines
            // use.
            return DbHelper.QuerySet("select DEMAND_ID, MATERIAL_ID, MATERIAL_NAME, BATCH_CODE SOURCE_ID, SPEC_DSCR, TEXTURE_DSCR, REMARK from PMS_DEMAND "
                + "where (@BATCH_CODE='' or BATCH_CODE=@BATCH_CODE) order by DEMAND_ID", new { BATCH_CODE = batchCode ?? "" });
        }

        /// <summary>
        /// 保存询价单：没有时新建（暂存），改名称，明细按 P_ID 替换
        /// </summary>
        public bool SavePriceQuery(string batchCode, string inquiryId, string inquiryName, List<PMS_INQUIRY_RECORD_DETAIL_1> lines)
        {
            // batchCode is stored only if the header is being created now, and no creating user is
            // recorded on this path.
            SaveHeader(batchCode, inquiryId, inquiryName, null);
            SaveLines(lines);
            return true;
        }

        /// <summary>
        /// 审批时调整报价：改名称，明细按 P_ID 替换
        /// </summary>
        public bool SavePriceQueryCheck(string batchCode, string inquiryId, string inquiryName, List<PMS_INQUIRY_RECORD_DETAIL_1> lines)
        {
            // Same steps as SavePriceQuery, including creating a missing header; the inquiry's
            // status is not checked.
            return SavePriceQuery(batchCode, inquiryId, inquiryName, lines);
        }

        /// <summary>
        /// 选入采购需求：没有询价单时新建，加入明细
        /// </summary>
        public bool SavePriceQuerySelect(string inquiryId, string inquiryName, string userId, List<PMS_INQUIRY_RECORD_DETAIL_1> lines)
        {
            // On this path the header is created with no batch code but with the given user ID.
            SaveHeader(null, inquiryId, inquiryName, userId);
            SaveLines(lines);
            return true;
        }

        private static void SaveHeader(string batchCode, string inquiryId, string inquiryName, string userId)
        {
            // The insert happens only when the update touched nothing and the count confirms no
            // header has this P_ID; a new header gets today's date as INQUIRY_DATE.
            if (DbHelper.Execute("update PMS_INQUIRY_RECORD set DSCR=@DSCR where P_ID=@P_ID", new { P_ID = inquiryId, DSCR = inquiryName }) == 0
                && DbHelper.Scalar("select count(*) from PMS_INQUIRY_RECORD where P_ID=@P_ID", new { P_ID = inquiryId }).ToString() == "0")
            {
                DbHelper.Execute("insert into PMS_INQUIRY_RECORD (P_ID, DSCR, INQUIRY_DATE, STATUS, BATCH_CODE, CREATE_USER, CREATE_DATE) values (@P_ID, @DSCR, curdate(), 0, @BATCH_CODE, @CREATE_USER, now())",
                    new { P_ID = inquiryId, DSCR = inquiryName, BATCH_CODE = batchCode, CREATE_USER = userId });
            }
        }

        private static void SaveLines(List<PMS_INQUIRY_RECORD_DETAIL_1> lines)
        {
            foreach (PMS_INQUIRY_RECORD_DETAIL_1 line in lines)
            {
                // Each line is deleted by P_ID and then reinserted, so a P_ID already held by
                // another inquiry is replaced with the INQUIRY_ID carried on the passed object.
                DbHelper.Execute("delete from PMS_INQUIRY_RECORD_DETAIL_1 where P_ID=@P_ID", new { line.P_ID });
                DbHelper.Insert("PMS_INQUIRY_RECORD_DETAIL_1", line);
            }
        }

        /// <summary>
        /// 删除询价单的一行明细
        /// </summary>
        public bool DeletePriceQueryDetail(string pId, string inquiryId)
        {
            // Both keys must match, so a line ID from another inquiry deletes nothing and returns
            // false.
            return DbHelper.Execute("delete from PMS_INQUIRY_RECORD_DETAIL_1 where P_ID=@P_ID and INQUIRY_ID=@INQUIRY_ID", new { P_ID = pId, INQUIRY_ID = inquiryId }) > 0;
        }

        /// <summary>
        /// 提交询价单
        /// </summary>
        public bool PriceQuerySubmit(string inquiryId)
        {
            // Only drafts move to 1; false means the inquiry is missing or already submitted.
            return DbHelper.Execute("update PMS_INQUIRY_RECORD set STATUS=1 where P_ID=@P_ID and STATUS=0", new { P_ID = inquiryId }) > 0;
        }

        /// <summary>
        /// 供应需求物料品类的供应商，及其到货率、合格率
        /// </summary>
        public DataSet GetAddPriceSelect(string demandId)
        {
            // PRDCT_SORT holds sort IDs in square brackets, and the match includes the brackets,
            // so sort 1 matches "[1]" but not "[12]". Null rates come back as ''.
            return DbHelper.QuerySet("select s.SUPPLIER_ID, s.SUPPLIER_NAME, ifnull(s.ARRIVAL_RATE,'') ARRIVAL_RATE, ifnull(s.QUALIFIED_RATE,'') QUALIFIED_RATE "
                + "from PMS_DEMAND d join PMS_SUPPLIER s on s.PRDCT_SORT like concat('%[', d.SORT_ID, ']%') where d.DEMAND_ID=@DEMAND_ID order by s.SUPPLIER_ID",
                new { DEMAND_ID = demandId });
        }

        /// <summary>
        /// 询价单名称
        /// </summary>
        public string initInquiryName(string inquiryId)
        {
            // Convert.ToString turns a missing row or a null name into an empty string rather than
            // null.
            return Convert.ToString(DbHelper.Scalar("select DSCR from PMS_INQUIRY_RECORD where P_ID=@P_ID", new { P_ID = inquiryId }));
        }

        /// <summary>
        /// 审批用的询价单明细
        /// </summary>
        public DataSet InitgpPriceQueryCheck(string batchCode, string inquiryId)
        {
            // Same query as the detail list, including the rule that an empty batch code turns the
            // filter off.
            return InitgpPriceQueryDetail(batchCode, inquiryId);
        }
    }
}
