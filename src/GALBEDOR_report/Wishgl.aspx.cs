/*
 * Serves a pass-rate report with two tabs: one grid per process (gpTask), filtered by a date
 * range, an organization and a process, and one per department (gpTaskSubmit), filtered by a
 * second date range and an organization. A full page load seeds both ranges to the last month and
 * fills both organization combos from one table. Store read handlers and the two Excel exports
 * call the same loader methods, which read the controls' current text and pass it to bllpgdbg. The
 * list handlers put a 全部 row at the top of each department or process store.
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
    public partial class Wishgl : System.Web.UI.Page
    {
        /// <summary>
        /// Shared business-layer object for the loaders and list handlers.
        /// </summary>
        bllpgdbg _bllpgdbg = new bllpgdbg();
        /// <summary>
        /// Used only in Page_Load to fetch the organization list.
        /// </summary>
        bllOrganization _bllorganization = new bllOrganization();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on Ext.Net Ajax calls, so store reads and list loads do not overwrite the
            // dates or rebind the organization combos.
            if (!X.IsAjaxRequest)
            {
                // Each range defaults to one month ago through today; AddMonths clamps to the
                // shorter month's last day, so on the 31st after a 30-day month the start is the
                // 30th.
                this.dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                this.dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                this.dfEnd3.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                this.dfEnd4.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                // One table feeds both combos; both stores are bound to the same DataTable object.
                DataTable dt = _bllorganization.GetOrganizition_1();
                this.cbxorganization.GetStore().DataSource = dt;
                this.cbxorganization.GetStore().DataBind();

                this.cbxorganization2.GetStore().DataSource = dt;
                this.cbxorganization2.GetStore().DataBind();
            }
        }
        #region 按工序
        /// <summary>
        /// Read handler for the per-process grid; any exception from loading, such as an
        /// unparseable date, is caught and dropped, and the store is then not rebound.
        /// </summary>
        protected void getprocess(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersonment();
                Store store = this.gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region 按部门
        /// <summary>
        /// Same pattern for the per-department grid and its store.
        /// </summary>
        protected void getdept(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersontotal();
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
        /// Builds the per-process query from dfEnd1/dfEnd2 and the organization and process combo
        /// texts. Dates that parse to DateTime.MinValue are passed as empty strings; the combo
        /// text, which may be the inserted 全部 entry, is passed unchanged.
        /// </summary>
        private DataTable GetloadDatapersonment()
        {
            DateTime dtm_bDate = DateTime.Parse(dfEnd1.Text.ToString());
            string end1 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end1 == "0001-01-01")
            {
                end1 = "";
            }
            dtm_bDate = DateTime.Parse(dfEnd2.Text.ToString());
            string end2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end2 == "0001-01-01")
            {
                end2 = "";
            }
            string orgname = this.cbxorganization.Text.ToString();
            string procname = cbxprocessinfo.Text.ToString();
            DataTable table1 = _bllpgdbg.Getprocesshgl(end1, end2, orgname, procname);
            return table1;
        }
        /// <summary>
        /// Per-department query from the second tab's own controls, dfEnd3/dfEnd4 and
        /// cbxorganization2, so the two tabs filter independently of each other.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {
            DateTime dtm_bDate = DateTime.Parse(this.dfEnd3.Text.ToString());
            string end1 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end1 == "0001-01-01")
            {
                end1 = "";
            }
            dtm_bDate = DateTime.Parse(this.dfEnd4.Text.ToString());
            string end2 = dtm_bDate.ToString("yyyy-MM-dd");
            if (end2 == "0001-01-01")
            {
                end2 = "";
            }
            bllpgdbg _bllpgdbg = new bllpgdbg();

            string deptname = this.cbxorganization2.Text.ToString();
            DataTable table1 = _bllpgdbg.Getdepthgl(end1, end2,deptname);
            return table1;
        }
        /// <summary>
        /// Fetches the department list and inserts a row with dept_name set to 全部 at index 0, so it
        /// is listed first, then binds the table to the deptinfo store. The result must have a
        /// dept_name column or the assignment throws.
        /// </summary>
        protected void deptload(object sender, EventArgs e)
        {

            DataTable dt = _bllpgdbg.Getdept();
            DataRow dr = dt.NewRow();
            dr["dept_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.deptinfo.DataSource = dt;
            this.deptinfo.DataBind();
        }
        /// <summary>
        /// Same as deptload for processes: a 全部 row in process_name goes first in the processinfo
        /// store.
        /// </summary>
        protected void processload(object sender, EventArgs e)
        {
            DataTable dt = _bllpgdbg.Getprocess();
            DataRow dr = dt.NewRow();
            dr["process_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.processinfo.DataSource = dt;
            this.processinfo.DataBind();
        }
        /// <summary>
        /// Same as deptload but fills deptinfo1, the second tab's store, with its own freshly
        /// fetched table.
        /// </summary>
        protected void deptload1(object sender, EventArgs e)
        {
            DataTable dt = _bllpgdbg.Getdept();
            DataRow dr = dt.NewRow();
            dr["dept_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.deptinfo1.DataSource = dt;
            this.deptinfo1.DataBind();
        }
        /// <summary>
        /// Exports the per-process result as an .xls with eight columns; header cells and the
        /// loop's column names must stay in the same order. Values are written as text via
        /// ToString, and data rows start at sheet row 1.
        /// </summary>
        public void Excel_1(object sender, System.EventArgs e)
        {

            DataTable dt = new DataTable();
           
            string fileName1 = "工序合格率";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet("工序合格率");
            IRow row = sheet.CreateRow(0);
            // Reads the same controls as the grid, so a date parse failure here escapes this
            // handler, unlike in getprocess.
            dt = GetloadDatapersonment();
            ICell cell = row.CreateCell(0);
            cell.SetCellValue("工序名称");
            cell = row.CreateCell(1);
            cell.SetCellValue("加工部门");
            cell = row.CreateCell(2);
            cell.SetCellValue("派工数");
            cell = row.CreateCell(3);
            cell.SetCellValue("完工数");
            cell = row.CreateCell(4);
            cell.SetCellValue("未检数量");
            cell = row.CreateCell(5);
            cell.SetCellValue("已检数量");
            cell = row.CreateCell(6);
            cell.SetCellValue("合格数量");
            cell = row.CreateCell(7);
            cell.SetCellValue("合格率");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row = sheet.CreateRow(i + 1);
                cell = row.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["process_name"].ToString());
                cell = row.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                cell = row.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cell = row.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cell = row.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["uncheck_num"].ToString());
                cell = row.CreateCell(5);
                cell.SetCellValue(dt.Rows[i]["check_num"].ToString());
                cell = row.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["good_num"].ToString());
                cell = row.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());
            }
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // Download name is 工序合格率, an underscore and today's date, UTF-8 URL-encoded for the
            // header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode(fileName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Ends the response so no page markup follows the workbook bytes.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// Per-department counterpart of Excel_1 with seven columns, reading the second tab's
        /// controls through GetloadDatapersontotal.
        /// </summary>
        public void Excel_2(object sender, System.EventArgs e)
        {

            DataTable dt = new DataTable();

            string fileName1 = "部门合格率";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet = hssfworkbook.CreateSheet("部门合格率");
            IRow row = sheet.CreateRow(0);
            // A date parse failure here propagates out of the export, unlike in getdept.
            dt = GetloadDatapersontotal();
            ICell cell = row.CreateCell(0);
            cell.SetCellValue("加工部门");
            cell = row.CreateCell(1);
            cell.SetCellValue("派工数");
            cell = row.CreateCell(2);
            cell.SetCellValue("完工数");
            cell = row.CreateCell(3);
            cell.SetCellValue("未检数量");
            cell = row.CreateCell(4);
            cell.SetCellValue("已检数量");
            cell = row.CreateCell(5);
            cell.SetCellValue("合格数量");
            cell = row.CreateCell(6);
            cell.SetCellValue("合格率");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row = sheet.CreateRow(i + 1);
                cell = row.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                cell = row.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cell = row.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cell = row.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["uncheck_num"].ToString());
                cell = row.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["check_num"].ToString());
                cell = row.CreateCell(5);
                cell.SetCellValue(dt.Rows[i]["good_num"].ToString());
                cell = row.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());
            }
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // Download name is 部门合格率, an underscore and today's date, encoded the same way as in
            // Excel_1.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode(fileName1 + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    
    }

}
