/*
 * Reports output per workshop for a date range and exports it to .xls. On first load it fills the
 * workshop combo from first-level organizations and defaults the range to the last twenty days.
 * GetDatabydep turns the two dates and the chosen workshop into the Getworkyieldbydep query. The
 * grid's store read and the Excel handler both call it, so the grid and the file show the same
 * rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using System.Data;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;

namespace ALSAREL.Site.WIS_report
{
    public partial class Workyieldbydep : PageBase
    {
        /// <summary>
        /// Created once per page instance and shared by the load and export paths.
        /// </summary>
        readonly bllOrganization _bllorganization = new bllOrganization();
        readonly bllpgdbg _bllpgdbg = new bllpgdbg();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The combo and the default dates are set only on the first full load, not on Ajax
            // store reads.
            if (!X.IsAjaxRequest)
            {
                // The defaults apply only when dfStart1 is unset, covering twenty days ago through
                // today.
                if (dfStart1.Text == "0001-01-01" || dfStart1.Text == "")
                {
                    dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-20));
                    dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
                DataTable dt = _bllorganization.GetOrganizition_1();//一级车间
                cbxorganization.GetStore().DataSource = dt;
                cbxorganization.GetStore().DataBind();
            }
        }
        /// <summary>
        /// Store read handler that rebinds the grid with the current filter on every read.
        /// </summary>
        protected void GetworYieldbydep(object sender, StoreReadDataEventArgs e)
        {
            DataTable list = GetDatabydep();

            Ext.Net.Store store = gpTask.GetStore();
            store.DataSource = list;
            store.DataBind();
        }

        private DataTable GetDatabydep()
        {
            // Dates come from the field text through DateTime.Parse, so an empty or unparseable
            // field throws; the 0001-01-01 check only catches text that parses to
            // DateTime.MinValue.
            DateTime startTime = DateTime.Parse(dfStart1.Text);
            string dStart1 = startTime.ToString("yyyy-MM-dd");

            if (dStart1 == "0001-01-01")
            {
                dStart1 = "";
            }
            DateTime endTime = DateTime.Parse(dfStart2.Text);
            string dStart2 = endTime.ToString("yyyy-MM-dd");

            if (dStart2 == "0001-01-01")
            {
                dStart2 = "";
            }
            // The selected workshop value is passed as text alongside the two dates.
            string dep = cbxorganization.Value.ToString();
            DataTable dt = _bllpgdbg.Getworkyieldbydep(dStart1, dStart2, dep);
            return dt;
        }

        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = GetDatabydep();
            // Builds one sheet with fourteen header cells in row 0 and one text row per result
            // from row 1.
            HSSFWorkbook workBook = new HSSFWorkbook();
            ISheet sheet = workBook.CreateSheet("车间产量");
            IRow headerrow = sheet.CreateRow(0);
            ICell cell = headerrow.CreateCell(0);
            cell.SetCellValue("加工车间");
            cell = headerrow.CreateCell(1);
            cell.SetCellValue("零件编号");
            cell = headerrow.CreateCell(2);
            cell.SetCellValue("零件名称");
            cell = headerrow.CreateCell(3);
            cell.SetCellValue("计划单号");
            cell = headerrow.CreateCell(4);
            cell.SetCellValue("工序号");
            cell = headerrow.CreateCell(5);
            cell.SetCellValue("工序名称");
            cell = headerrow.CreateCell(6);
            cell.SetCellValue("产量");
            cell = headerrow.CreateCell(7);
            cell.SetCellValue("合格数");
            cell = headerrow.CreateCell(8);
            cell.SetCellValue("工废数");
            cell = headerrow.CreateCell(9);
            cell.SetCellValue("料废数");
            cell = headerrow.CreateCell(10);
            cell.SetCellValue("合格率");
            cell = headerrow.CreateCell(11);
            cell.SetCellValue("不合格率");
            cell = headerrow.CreateCell(12);
            cell.SetCellValue("料废率");
            cell = headerrow.CreateCell(13);
            cell.SetCellValue("工废率");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                IRow r = sheet.CreateRow(i + 1);
                cell = r.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                cell = r.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());
                cell = r.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                cell = r.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                cell = r.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["process_code"].ToString());
                cell = r.CreateCell(5);
                // Process name and output keep only the text before the first space, as the plan
                // export does with its date columns.
                cell.SetCellValue(dt.Rows[i]["process_name"].ToString().Split(' ')[0]);
                cell = r.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["complete_num"].ToString().Split(' ')[0]);
                cell = r.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["good_num"].ToString());
                cell = r.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["process_dust"].ToString());
                cell = r.CreateCell(9);
                cell.SetCellValue(dt.Rows[i]["material_dust"].ToString());
                // The four rate columns are copied exactly as the query returns them, with no
                // formatting here.
                cell = r.CreateCell(10);
                cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());
                cell = r.CreateCell(11);
                cell.SetCellValue(dt.Rows[i]["bad_rate"].ToString());
                cell = r.CreateCell(12);
                cell.SetCellValue(dt.Rows[i]["material_dust_rate"].ToString());
                cell = r.CreateCell(13);
                cell.SetCellValue(dt.Rows[i]["process_dust_rate"].ToString());
            }
            MemoryStream ms = new MemoryStream();
            workBook.Write(ms);
            // The title plus today's date is UTF-8 URL-encoded for the header; then the workbook
            // bytes are written and Response.End ends the response.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls",
    HttpUtility.UrlEncode("车间产量报表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            workBook = null;
            ms.Close();
            ms.Dispose();
        }

    }
}
