/*
 * Serves a quality-check report page with two grids, one of inspection results and one of defect
 * details, both filtered by a date range and a user id from a hidden field. Each grid's store read
 * handler calls a loader. The loader turns the two date fields into yyyy-MM-dd strings, blanks the
 * minimum date, and asks the business layer for a DataTable. The Excel handler reuses the same
 * loaders, picks one by the status hidden field, and streams an NPOI-built .xls workbook as a
 * download. Page_Load seeds the date fields on full loads because both loaders parse their text
 * and throw on empty text.
 */
using ALSAREL.Core.Bussiness;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using FastReport;
using FastReport.Data;
using Ext.Net;
using FastReport.Utils;
using System.Drawing.Imaging;

namespace ALSAREL.Site.WIS_report
{
    public partial class WIScheck : PageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (X.IsAjaxRequest == false)//真：重新加载界面 假：调 用Ajax后台方法
            {
                // Both fields are reset only when the end date is blank or the minimum date, so a
                // range the user entered survives full reloads. For example, on day 20 of a month
                // the end becomes day 20 and the start day 10, a ten-day window ending today.
                if (dfStart2.Text == "0001-01-01" || dfStart2.Text == "")
                {
                    dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));
                }
            }
        }

        /// <summary>
        /// Store read handler for the gpTask grid, binding the inspection-result rows from
        /// GetloadDatapersonment. Any exception, such as date text that DateTime.Parse cannot read,
        /// is caught before DataBind, so the store gets no new data for that read.
        /// </summary>
        protected void getpersonment(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersonment();
                // GetStore returns the grid's store; assigning DataSource and then calling
                // DataBind replaces its records with the loaded rows.
                Store store = gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Store read handler for the gpTaskSubmit grid, binding defect detail rows from
        /// GetloadDatapersontotal, with the same catch-all behaviour as getpersonment.
        /// </summary>
        protected void getpersontotal(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersontotal();
                Store store = gpTaskSubmit.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the query arguments from the two date fields and the bg_user_id hidden field,
        /// then calls Getwischeck. DateTime.Parse throws FormatException on empty or unreadable
        /// text, so callers depend on Page_Load's defaults or on valid user input. Re-formatting
        /// with yyyy-MM-dd keeps only the date part of whatever the field held.
        /// </summary>
        private DataTable GetloadDatapersonment()
        {
            DateTime dt = DateTime.Parse(this.dfStart1.Text);
            string dfStart1 = dt.ToString("yyyy-MM-dd");
            // DateTime.MinValue formats as 0001-01-01; it is sent as an empty string instead of as
            // a date.
            if (dfStart1 == "0001-01-01")
            {
                dfStart1 = "";
            }
            DateTime dt1 = DateTime.Parse(this.dfStart2.Text);
            string dfStart2 = dt1.ToString("yyyy-MM-dd");
            if (dfStart2 == "0001-01-01")
            {
                dfStart2 = "";
            }
            // The user filter is the hidden field's text passed unchanged, including when it is
            // empty.
            string user = this.bg_user_id.Text;
            bllpgdbg bll = new bllpgdbg();
            DataTable dtt = bll.Getwischeck( dfStart1, dfStart2, user);
            return dtt;
        }

        /// <summary>
        /// Same argument building as GetloadDatapersonment, but it queries Getwischeckng for the
        /// defect detail rows. The two loaders must stay in step so both grids and both exports use
        /// the same filter.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {
            DateTime dt = DateTime.Parse(this.dfStart1.Text);
            string dfStart1 = dt.ToString("yyyy-MM-dd");
            if (dfStart1 == "0001-01-01")
            {
                dfStart1 = "";
            }
            DateTime dt1 = DateTime.Parse(this.dfStart2.Text);
            string dfStart2 = dt1.ToString("yyyy-MM-dd");
            if (dfStart2 == "0001-01-01")
            {
                dfStart2 = "";
            }
            string user = this.bg_user_id.Text;
            bllpgdbg bll = new bllpgdbg();
            DataTable dtt = bll.Getwischeckng( dfStart1, dfStart2, user);
            return dtt;
        }

        /// <summary>
        /// Export handler. The status hidden field names the grid to export: gpTask for inspection
        /// results, gpTaskSubmit for defect details. Rows are reloaded from the business layer with
        /// the current filter instead of being read from the grid. Any other status value writes a
        /// workbook whose only row is an empty header row, under the bare file name.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dtt = new DataTable();
            string url = this.status.Value.ToString();
            string filename = "质检结果表";
            // HSSFWorkbook writes the legacy binary .xls format, which limits a sheet to 65,536
            // rows including the header.
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("员工业绩");
            IRow row = sheet1.CreateRow(0);
            MemoryStream ms = new MemoryStream();
            ICell cell = null;
            switch (url)
            {
                case ("gpTask"):
                    {
                        //质检结果
                        dtt = GetloadDatapersonment();
                        // Header cells go in row 0; their column order must match the data cells
                        // written in the loop below.
                        cell = row.CreateCell(0);
                        cell.SetCellValue("报工单号");
                        cell = row.CreateCell(1);
                        cell.SetCellValue("质检人员");
                        cell = row.CreateCell(2);
                        cell.SetCellValue("质检时间");
                        cell = row.CreateCell(3);
                        cell.SetCellValue("零件编号");
                        cell = row.CreateCell(4);
                        cell.SetCellValue("零件名称");
                        cell = row.CreateCell(5);
                        cell.SetCellValue("计划单号");
                        cell = row.CreateCell(6);
                        cell.SetCellValue("工单批次号");
                        cell = row.CreateCell(7);
                        cell.SetCellValue("派工单号");
                        cell = row.CreateCell(8);
                        cell.SetCellValue("加工人员");
                        cell = row.CreateCell(9);
                        cell.SetCellValue("工序号");
                        cell = row.CreateCell(10);
                        cell.SetCellValue("工序名称");
                        cell = row.CreateCell(11);
                        cell.SetCellValue("报工数");
                        cell = row.CreateCell(12);
                        cell.SetCellValue("合格数");
                        cell = row.CreateCell(13);
                        cell.SetCellValue("合格率");
                        cell = row.CreateCell(14);
                        cell.SetCellValue("不合格率");
                        cell = row.CreateCell(15);
                        cell.SetCellValue("工废数");
                        cell = row.CreateCell(16);
                        cell.SetCellValue("工废率");
                        cell = row.CreateCell(17);
                        cell.SetCellValue("料废数");
                        cell = row.CreateCell(18);
                        cell.SetCellValue("料废率");
                        cell = row.CreateCell(19);
                        cell.SetCellValue("返修数");
                        cell = row.CreateCell(20);
                        cell.SetCellValue("返修率");
                        // Data rows start at index 1, below the header. Every value goes through
                        // ToString, so counts and rates become text cells and DBNull becomes an
                        // empty string. Each column name must exist in the DataTable, or the
                        // indexer throws ArgumentException.
                        for (int i = 0; i < dtt.Rows.Count; i++)
                        {
                            row = sheet1.CreateRow(i + 1);
                            cell = row.CreateCell(0);
                            cell.SetCellValue(dtt.Rows[i]["bg_code"].ToString());
                            cell = row.CreateCell(1);
                            cell.SetCellValue(dtt.Rows[i]["check_user_name"].ToString());
                            cell = row.CreateCell(2);
                            cell.SetCellValue(dtt.Rows[i]["check_time"].ToString());
                            cell = row.CreateCell(3);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_id"].ToString());
                            cell = row.CreateCell(4);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_name"].ToString());
                            cell = row.CreateCell(5);
                            cell.SetCellValue(dtt.Rows[i]["pplan_code"].ToString());
                            cell = row.CreateCell(6);
                            cell.SetCellValue(dtt.Rows[i]["batch_code"].ToString());
                            cell = row.CreateCell(7);
                            cell.SetCellValue(dtt.Rows[i]["pg_code"].ToString());
                            cell = row.CreateCell(8);
                            cell.SetCellValue(dtt.Rows[i]["bg_username"].ToString());
                            cell = row.CreateCell(9);
                            cell.SetCellValue(dtt.Rows[i]["process_code"].ToString());
                            cell = row.CreateCell(10);
                            cell.SetCellValue(dtt.Rows[i]["process_name"].ToString());
                            cell = row.CreateCell(11);
                            cell.SetCellValue(dtt.Rows[i]["bg_num"].ToString());
                            cell = row.CreateCell(12);
                            cell.SetCellValue(dtt.Rows[i]["good_num"].ToString());
                            cell = row.CreateCell(13);
                            // Rates are copied as the business layer returned them; nothing is
                            // calculated here.
                            cell.SetCellValue(dtt.Rows[i]["good_rate"].ToString());
                            cell = row.CreateCell(14);
                            cell.SetCellValue(dtt.Rows[i]["bad_rate"].ToString());
                            cell = row.CreateCell(15);
                            cell.SetCellValue(dtt.Rows[i]["process_dust"].ToString());
                            cell = row.CreateCell(16);
                            cell.SetCellValue(dtt.Rows[i]["process_dust_rate"].ToString());
                            cell = row.CreateCell(17);
                            cell.SetCellValue(dtt.Rows[i]["material_dust"].ToString());
                            cell = row.CreateCell(18);
                            cell.SetCellValue(dtt.Rows[i]["material_dust_rate"].ToString());
                            cell = row.CreateCell(19);
                            cell.SetCellValue(dtt.Rows[i]["fix_num"].ToString());
                            cell = row.CreateCell(20);
                            cell.SetCellValue(dtt.Rows[i]["fix_rate"].ToString());
                        }
                        break;
                    }
                case ("gpTaskSubmit"):
                    {
                        // Defect detail export. The file name gains a suffix. Columns 0 to 11
                        // repeat the result export, and columns 12 to 14 hold the defect type,
                        // reason and count.
                        dtt = GetloadDatapersontotal();
                        filename = filename + "-不良明细";
                        cell = row.CreateCell(0);
                        cell.SetCellValue("报工单号");
                        cell = row.CreateCell(1);
                        cell.SetCellValue("质检人员");
                        cell = row.CreateCell(2);
                        cell.SetCellValue("质检时间");
                        cell = row.CreateCell(3);
                        cell.SetCellValue("零件编号");
                        cell = row.CreateCell(4);
                        cell.SetCellValue("零件名称");
                        cell = row.CreateCell(5);
                        cell.SetCellValue("计划单号");
                        cell = row.CreateCell(6);
                        cell.SetCellValue("工单批次号");
                        cell = row.CreateCell(7);
                        cell.SetCellValue("派工单号");
                        cell = row.CreateCell(8);
                        cell.SetCellValue("加工人员");
                        cell = row.CreateCell(9);
                        cell.SetCellValue("工序号");
                        cell = row.CreateCell(10);
                        cell.SetCellValue("工序名称");
                        cell = row.CreateCell(11);
                        cell.SetCellValue("报工数");
                        cell = row.CreateCell(12);
                        cell.SetCellValue("不良类型");
                        cell = row.CreateCell(13);
                        cell.SetCellValue("不良原因");
                        cell = row.CreateCell(14);
                        cell.SetCellValue("不良数");
                        // Same text-cell writing as the result export: each DataTable row becomes
                        // sheet row i + 1.
                        for (int i = 0; i < dtt.Rows.Count; i++)
                        {
                            row = sheet1.CreateRow(i + 1);
                            cell = row.CreateCell(0);
                            cell.SetCellValue(dtt.Rows[i]["bg_code"].ToString());
                            cell = row.CreateCell(1);
                            cell.SetCellValue(dtt.Rows[i]["check_user_name"].ToString());
                            cell = row.CreateCell(2);
                            cell.SetCellValue(dtt.Rows[i]["check_time"].ToString());
                            cell = row.CreateCell(3);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_id"].ToString());
                            cell = row.CreateCell(4);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_name"].ToString());
                            cell = row.CreateCell(5);
                            cell.SetCellValue(dtt.Rows[i]["pplan_code"].ToString());
                            cell = row.CreateCell(6);
                            cell.SetCellValue(dtt.Rows[i]["batch_code"].ToString());
                            cell = row.CreateCell(7);
                            cell.SetCellValue(dtt.Rows[i]["pg_code"].ToString());
                            cell = row.CreateCell(8);
                            cell.SetCellValue(dtt.Rows[i]["bg_username"].ToString());
                            cell = row.CreateCell(9);
                            cell.SetCellValue(dtt.Rows[i]["process_code"].ToString());
                            cell = row.CreateCell(10);
                            cell.SetCellValue(dtt.Rows[i]["process_name"].ToString());
                            cell = row.CreateCell(11);
                            cell.SetCellValue(dtt.Rows[i]["bg_num"].ToString());
                            cell = row.CreateCell(12);
                            cell.SetCellValue(dtt.Rows[i]["ng_type_name"].ToString());
                            cell = row.CreateCell(13);
                            cell.SetCellValue(dtt.Rows[i]["ng_reason"].ToString());
                            cell = row.CreateCell(14);
                            cell.SetCellValue(dtt.Rows[i]["ng_num"].ToString());
                        }
                        break;
                    }
            }
            // The workbook is written to a new MemoryStream, and its bytes are sent in a single
            // BinaryWrite.
            ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // The name is URL-encoded as UTF-8 so its Chinese characters survive in the header,
            // and today's date is appended, giving name_yyyy-MM-dd.xls.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(filename + "_" + DateTime.Now.ToString("yyyy-MM-dd"), Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Response.End ends the request after the file bytes, so no page markup is added to
            // the download.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
