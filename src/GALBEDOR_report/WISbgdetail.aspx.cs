/*
 * Serves a work-report detail grid and its Excel download for one date range. Page_Load fills in
 * the two date fields on a full page load. Both the Store2 read handler and Excel call
 * GetloadData, which turns those fields into yyyy-MM-dd strings and asks bllpgdbg.Getwisbgquery
 * for a DataTable. Excel writes that table into an .xls workbook and sends it to the browser as an
 * attachment, so the grid and the file use the same filter.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Text;
using System.IO;
using Ext.Net;

namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class WISbgdetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only full page loads fill in defaults. Ajax calls, such as the store read, go
            // straight to their handlers with whatever the fields already hold.
            if (!X.IsAjaxRequest)
            {
                // Both empty text and the 0001-01-01 minimum date count as unset. In that case the
                // range becomes the ten days ending today.
                if (dfStart1.Text == "0001-01-01" || dfStart1.Text == "")
                {
                    dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));
                }
            }
        }
        /// <summary>
        /// Store read handler. It rebuilds the whole table on each read and binds it to Store2, and
        /// applies no paging or sorting here.
        /// </summary>
        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {
            System.Data.DataTable dtp = GetloadData();
            Store2.DataSource = dtp;
            Store2.DataBind();
        }
        private System.Data.DataTable GetloadData()
        {
            // DateTime.Parse throws if the field text is not a date, so the defaults from
            // Page_Load are what let a first read work when the field starts out empty.
            DateTime dtsrart = DateTime.Parse(this.dfStart1.Text);
            string startdate = dtsrart.ToString("yyyy-MM-dd");
            // The minimum date is sent on as an empty string, so the business call gets "" for an
            // unset bound instead of 0001-01-01.
            if (startdate == "0001-01-01")
            {
                startdate = "";
            }
            DateTime dtend = DateTime.Parse(this.dfStart2.Text);
            string enddate = dtend.ToString("yyyy-MM-dd");
            if (enddate == "0001-01-01")
            {
                enddate = "";
            }
            bllpgdbg blls = new bllpgdbg();
            // Both bounds reach Getwisbgquery as yyyy-MM-dd text or "".
            System.Data.DataTable dta = blls.Getwisbgquery(startdate, enddate);
            return dta;
        }
        //导出
        public void Excel(object sender, EventArgs e)
        {
            System.Data.DataTable dt = GetloadData();
            // HSSFWorkbook writes the binary .xls format, which matches the .xls extension in the
            // download name.
            NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = hssfworkbook.CreateSheet("报工明细");
            // Row 0 holds the 17 captions and data rows start at index 1. Each caption's cell
            // index must match the column written to the same index in the loop below.
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            headerRow.CreateCell(0).SetCellValue("报工单号");
            headerRow.CreateCell(1).SetCellValue("派工单号");
            headerRow.CreateCell(2).SetCellValue("工单批次号");
            headerRow.CreateCell(3).SetCellValue("计划单号");
            headerRow.CreateCell(4).SetCellValue("零件编号");
            headerRow.CreateCell(5).SetCellValue("零件名称");
            headerRow.CreateCell(6).SetCellValue("工序号");
            headerRow.CreateCell(7).SetCellValue("工序名称");
            headerRow.CreateCell(8).SetCellValue("加工人员");
            headerRow.CreateCell(9).SetCellValue("单件工时");
            headerRow.CreateCell(10).SetCellValue("工时单位");
            headerRow.CreateCell(11).SetCellValue("派工数量");
            headerRow.CreateCell(12).SetCellValue("报工数量");
            headerRow.CreateCell(13).SetCellValue("开始加工");
            headerRow.CreateCell(14).SetCellValue("完工时间");
            headerRow.CreateCell(15).SetCellValue("理论用时");
            headerRow.CreateCell(16).SetCellValue("实际用时");
            // Every value is written as text through ToString, so numbers and times reach Excel as
            // strings and DBNull becomes an empty string. Each column name must exist in the
            // result, or the DataRow indexer throws.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                headerRow = sheet.CreateRow(i + 1);
                headerRow.CreateCell(0).SetCellValue(dt.Rows[i]["bg_code"].ToString());
                headerRow.CreateCell(1).SetCellValue(dt.Rows[i]["pg_code"].ToString());
                headerRow.CreateCell(2).SetCellValue(dt.Rows[i]["batch_code"].ToString());
                headerRow.CreateCell(3).SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                headerRow.CreateCell(4).SetCellValue(dt.Rows[i]["pg_material_id"].ToString());
                headerRow.CreateCell(5).SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                headerRow.CreateCell(6).SetCellValue(dt.Rows[i]["process_code"].ToString());
                headerRow.CreateCell(7).SetCellValue(dt.Rows[i]["process_name"].ToString());
                headerRow.CreateCell(8).SetCellValue(dt.Rows[i]["bg_username"].ToString());
                headerRow.CreateCell(9).SetCellValue(dt.Rows[i]["hour"].ToString());
                headerRow.CreateCell(10).SetCellValue(dt.Rows[i]["hourunit"].ToString());
                headerRow.CreateCell(11).SetCellValue(dt.Rows[i]["pg_num"].ToString());
                headerRow.CreateCell(12).SetCellValue(dt.Rows[i]["bg_num"].ToString());
                headerRow.CreateCell(13).SetCellValue(dt.Rows[i]["bg_begin"].ToString());
                headerRow.CreateCell(14).SetCellValue(dt.Rows[i]["bg_end"].ToString());
                headerRow.CreateCell(15).SetCellValue(dt.Rows[i]["need_time"].ToString());
                headerRow.CreateCell(16).SetCellValue(dt.Rows[i]["use_time"].ToString());
            }
            // The workbook is first written to memory. ToArray then copies the whole buffer into
            // one byte array for BinaryWrite.
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // The name is the caption plus today's date in yyyy-MM-dd. It is URL-encoded as UTF-8
            // so its Chinese text survives in the header, and .xls is added after encoding.
            Response.AddHeader("Content-Disposition",
                string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode("报工明细表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
             Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
