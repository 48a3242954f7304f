/*
 * Serves a rework report with two grids, one summarised per production plan (gpTask) and one per
 * dispatch order (gpTaskSubmit), filtered by four date fields. The Ext.Net store read handlers and
 * the Excel export all go through the same two loader methods, so a grid and its export use the
 * filter values currently in the fields. Each loader turns the field texts into yyyy-MM-dd strings
 * and hands them to the shared bllpgdbg instance. The export picks its loader from the hidden
 * status field, builds an .xls workbook with NPOI and sends it as a download.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using NPOI.HPSF;
using System.Security.Cryptography;
namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class Wisfgquery : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer object shared by both loaders; a new one is created with each page
        /// instance, that is, with each request.
        /// </summary>
        bllpgdbg _bllpgdbg = new bllpgdbg();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Defaults are set only on a full page load, not on Ext.Net Ajax calls such as store
            // reads, so those calls do not overwrite the dates the user sent.
            if (!X.IsAjaxRequest)
            {
                // The end range defaults to the first day of the current month through today; on
                // the 17th of a month, for example, dfEnd1 gets day 01 and dfEnd2 day 17 of that
                // month. The start fields get no default here.
                this.dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                this.dfEnd1.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
            }
        }
        #region 按生产计划
        /// <summary>
        /// Read handler for the plan grid: loads with the current field values and rebinds the
        /// gpTask store. Any exception, including a FormatException from an unparseable date, is
        /// caught and discarded, and the store is then not rebound.
        /// </summary>
        protected void getpplan_1(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapplan_1();
                Store store = this.gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region 按派工单
        /// <summary>
        /// Same flow as getpplan_1 for the dispatch-order grid gpTaskSubmit, with the same catch
        /// that drops any exception.
        /// </summary>
        protected void getpg_1(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapg_1();
                Store store = this.gpTaskSubmit.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        /// <summary>
        /// Converts each of the four date fields to a yyyy-MM-dd string and queries per-plan rows.
        /// DateTime.Parse throws if a field's text is not a date; the grid handler swallows that
        /// exception, while Excel lets it propagate.
        /// </summary>
        private DataTable GetloadDatapplan_1()
        {
            DateTime dtm_bDate = DateTime.Parse(this.dfStart1.Text.ToString());
            string start1 = dtm_bDate.ToString("yyyy-MM-dd");
            // A value that parses to DateTime.MinValue formats as 0001-01-01 and is sent as an
            // empty string instead of a date; the same check follows each parse below.
            if (start1 == "0001-01-01")
            {
                start1 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfStart2.Text.ToString());
            string start2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (start2 == "0001-01-01")
            {
                start2 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfEnd1.Text.ToString());
            string end1 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end1 == "0001-01-01")
            {
                end1 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfEnd2.Text.ToString());
            string end2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end2 == "0001-01-01")
            {
                end2 = "";
            }
            // Arguments go in the order start1, start2, end1, end2; reordering them would swap
            // which field feeds which filter.
            DataTable table1 = _bllpgdbg.Getwispplan_1(start1, start2, end1, end2);
            return table1;
        }

        /// <summary>
        /// Same date handling as GetloadDatapplan_1, but queries per-dispatch-order rows through
        /// Getwispg_2.
        /// </summary>
        private DataTable GetloadDatapg_1()
        {
            DateTime dtm_bDate = DateTime.Parse(this.dfStart1.Text.ToString());
            string start1 = dtm_bDate.ToString("yyyy-MM-dd");
            if (start1 == "0001-01-01")
            {
                start1 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfStart2.Text.ToString());
            string start2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (start2 == "0001-01-01")
            {
                start2 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfEnd1.Text.ToString());
            string end1 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end1 == "0001-01-01")
            {
                end1 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfEnd2.Text.ToString());
            string end2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end2 == "0001-01-01")
            {
                end2 = "";
            }
            DataTable table1 = _bllpgdbg.Getwispg_2(start1, start2, end1, end2);
            return table1;
        }
        /// <summary>
        /// Builds the export for whichever grid the hidden status field names, "gpTask" or
        /// "gpTaskSubmit". Any other value leaves dt empty, so the download holds only an empty
        /// first row and is named 返工统计表 without a suffix.
        /// </summary>
        public void Excel(object sender, System.EventArgs e)
        {

            DataTable dt = new DataTable();
            string fileName = status.Value.ToString();
            string fileName1 = "返工统计表";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet("返工统计按生产计划");
            // Row 0 is created before the switch and filled with headers by each case; data rows
            // start at index 1, so sheet row i+1 holds DataTable row i.
            IRow row = sheet.CreateRow(0);
            switch (fileName)
            {
                case "gpTask":
                    dt = GetloadDatapplan_1();
                    fileName1 = fileName1 + "-按生产计划";
                    // Nine header cells; their order must stay aligned with the column names read
                    // in the loop below.
                    ICell cell = row.CreateCell(0);
                    cell.SetCellValue("计划单号");
                    cell = row.CreateCell(1);
                    cell.SetCellValue("订单编号");
                    cell = row.CreateCell(2);
                    cell.SetCellValue("产品编号");
                    cell = row.CreateCell(3);
                    cell.SetCellValue("产品名称");
                    cell = row.CreateCell(4);
                    cell.SetCellValue("计划数量");
                    cell = row.CreateCell(5);
                    cell.SetCellValue("工序总派工数量");
                    cell = row.CreateCell(6);
                    cell.SetCellValue("总报工数量");
                    cell = row.CreateCell(7);
                    cell.SetCellValue("总返工数");
                    cell = row.CreateCell(8);
                    cell.SetCellValue("总返工率");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        row = sheet.CreateRow(i + 1);
                        cell = row.CreateCell(0);
                        // Every value is written through ToString, so counts and rates land in the
                        // sheet as text. The DataRow indexer throws if the query result lacks a
                        // named column.
                        cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                        cell = row.CreateCell(1);
                        cell.SetCellValue(dt.Rows[i]["xs_code"].ToString());
                        cell = row.CreateCell(2);
                        cell.SetCellValue(dt.Rows[i]["jh_material_id"].ToString());
                        cell = row.CreateCell(3);
                        cell.SetCellValue(dt.Rows[i]["jh_material_name"].ToString());
                        cell = row.CreateCell(4);
                        cell.SetCellValue(dt.Rows[i]["pplan_num"].ToString());
                        cell = row.CreateCell(5);
                        cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                        cell = row.CreateCell(6);
                        cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                        cell = row.CreateCell(7);
                        cell.SetCellValue(dt.Rows[i]["fgs"].ToString());
                        cell = row.CreateCell(8);
                        cell.SetCellValue(dt.Rows[i]["fgl"].ToString());
                    }
                    break;
                case "gpTaskSubmit":
                    dt = GetloadDatapg_1();
                    fileName1 = fileName1 + "-按派工单";
                    // Fifteen header cells, matched by position to the columns written in the loop
                    // below.
                    ICell cell1 = row.CreateCell(0);
                    cell1.SetCellValue("派工单号");
                    cell1 = row.CreateCell(1);
                    cell1.SetCellValue("来源");
                    cell1 = row.CreateCell(2);
                    cell1.SetCellValue("计划单号");
                    cell1 = row.CreateCell(3);
                    cell1.SetCellValue("订单编号");
                    cell1 = row.CreateCell(4);
                    cell1.SetCellValue("产品编号");
                    cell1 = row.CreateCell(5);
                    cell1.SetCellValue("产品名称");
                    cell1 = row.CreateCell(6);
                    cell1.SetCellValue("计划数量");
                    cell1 = row.CreateCell(7);
                    cell1.SetCellValue("零件编号");
                    cell1 = row.CreateCell(8);
                    cell1.SetCellValue("零件名称");
                    cell1 = row.CreateCell(9);
                    cell1.SetCellValue("工序号");
                    cell1 = row.CreateCell(10);
                    cell1.SetCellValue("工序名称");
                    cell1 = row.CreateCell(11);
                    cell1.SetCellValue("派工数量");
                    cell1 = row.CreateCell(12);
                    cell1.SetCellValue("报工数量");
                    cell1 = row.CreateCell(13);
                    cell1.SetCellValue("返工数");
                    cell1 = row.CreateCell(14);
                    cell1.SetCellValue("返工率");
                    for (int j = 0; j < dt.Rows.Count; j++)
                    {
                        row = sheet.CreateRow(j + 1);
                        cell1 = row.CreateCell(0);
                        cell1.SetCellValue(dt.Rows[j]["pg_code"].ToString());
                        cell1 = row.CreateCell(1);
                        cell1.SetCellValue(dt.Rows[j]["pg_typeid"].ToString());
                        cell1 = row.CreateCell(2);
                        cell1.SetCellValue(dt.Rows[j]["pplan_code"].ToString());
                        cell1 = row.CreateCell(3);
                        cell1.SetCellValue(dt.Rows[j]["xs_code"].ToString());
                        cell1 = row.CreateCell(4);
                        cell1.SetCellValue(dt.Rows[j]["jh_material_id"].ToString());
                        cell1 = row.CreateCell(5);
                        cell1.SetCellValue(dt.Rows[j]["jh_material_name"].ToString());
                        cell1 = row.CreateCell(6);
                        cell1.SetCellValue(dt.Rows[j]["pplan_num"].ToString());
                        cell1 = row.CreateCell(7);
                        cell1.SetCellValue(dt.Rows[j]["pg_material_id"].ToString());
                        cell1 = row.CreateCell(8);
                        cell1.SetCellValue(dt.Rows[j]["pg_material_name"].ToString());
                        cell1 = row.CreateCell(9);
                        cell1.SetCellValue(dt.Rows[j]["process_code"].ToString());
                        cell1 = row.CreateCell(10);
                        cell1.SetCellValue(dt.Rows[j]["process_name"].ToString());
                        cell1 = row.CreateCell(11);
                        cell1.SetCellValue(dt.Rows[j]["pg_num"].ToString());
                        cell1 = row.CreateCell(12);
                        cell1.SetCellValue(dt.Rows[j]["bg_num"].ToString());
                        cell1 = row.CreateCell(13);
                        cell1.SetCellValue(dt.Rows[j]["fgs"].ToString());
                        cell1 = row.CreateCell(14);
                        cell1.SetCellValue(dt.Rows[j]["fgl"].ToString());
                    }
                    break;
            }
            // NPOI writes the whole workbook into memory first, and the bytes are then sent in one
            // block.
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // The file name is the report name, an underscore and today's date, URL-encoded as
            // UTF-8 so the Chinese characters survive in the header, with .xls appended to match
            // the HSSF format.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode(fileName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Ending the response here keeps the page's own markup from being written after the
            // workbook bytes.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    
    }
        
}
