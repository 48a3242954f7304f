/*
 * Shows plan progress filtered by two date ranges and exports the same rows to an .xls file.
 * GetloadData reads the four date fields, turns unset ones into empty strings and passes them to
 * Getwisplanquery. The grid's store read and the Excel handler both call it, so the grid and the
 * export use the same filter.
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
    public partial class Wisplandetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Only when the dfEnd pair is unset does it default to the past month, from one
                // month ago to today; the dfStart pair stays empty.
                if (dfEnd1.Text == "0001-01-01" || dfEnd1.Text == "")
                {
                    dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                    dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }

        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {
            // Any exception while loading is caught and discarded, so the store is not rebound on
            // that read.
            try
            {
                Ext.Net.Store store = pgdinfo.GetStore();
                DataTable dt = GetloadData();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        private DataTable GetloadData()
        {
            // An unset DateField yields DateTime.MinValue, which formats as 0001-01-01, and such
            // values are sent as empty strings. The values go to the query in the order dfStart1,
            // dfStart2, dfEnd1, dfEnd2.
            DateTime startTime = dfStart1.SelectedDate;
            string dStart1 = startTime.ToString("yyyy-MM-dd");
            if (dStart1 == "0001-01-01")
            {
                dStart1 = "";
            }
            DateTime endTime = dfStart2.SelectedDate;
            string dStart2 = endTime.ToString("yyyy-MM-dd");
            if (dStart2 == "0001-01-01")
            {
                dStart2 = "";
            }
            DateTime startydTime = dfEnd1.SelectedDate;
            string dEnd1 = startydTime.ToString("yyyy-MM-dd");
            if (dEnd1 == "0001-01-01")
            {
                dEnd1 = "";
            }
            DateTime endtydTime = dfEnd2.SelectedDate;
            string dEnd2 = endtydTime.ToString("yyyy-MM-dd");
            if (dEnd2 == "0001-01-01")
            {
                dEnd2 = "";
            }
            bllpgdbg obj = new bllpgdbg();
            // The export below reads the columns pplan_code through complete_rate from this table.
            DataTable dt = obj.Getwisplanquery(dStart1, dStart2, dEnd1, dEnd2);
            return dt;
        }

        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = GetloadData();
            // Builds one sheet with a twelve-column header in row 0 and one row per result
            // starting at row 1, with every cell written as text.
            HSSFWorkbook workBook = new HSSFWorkbook();
            ISheet sheet = workBook.CreateSheet("加工进度");
            IRow headerrow = sheet.CreateRow(0);
            ICell cell = headerrow.CreateCell(0);
            cell.SetCellValue("计划单号");
            cell = headerrow.CreateCell(1);
            cell.SetCellValue("订单编号");
            cell = headerrow.CreateCell(2);
            cell.SetCellValue("产品编号");
            cell = headerrow.CreateCell(3);
            cell.SetCellValue("产品名称");
            cell = headerrow.CreateCell(4);
            cell.SetCellValue("计划数量");
            cell = headerrow.CreateCell(5);
            cell.SetCellValue("计划完工");
            cell = headerrow.CreateCell(6);
            cell.SetCellValue("下达日期");
            cell = headerrow.CreateCell(7);
            cell.SetCellValue("下达人员");
            cell = headerrow.CreateCell(8);
            cell.SetCellValue("总派工数");
            cell = headerrow.CreateCell(9);
            cell.SetCellValue("完工数");
            cell = headerrow.CreateCell(10);
            cell.SetCellValue("未完工");
            cell = headerrow.CreateCell(11);
            cell.SetCellValue("完工率");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                IRow r = sheet.CreateRow(i + 1);
                cell = r.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                cell = r.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["xs_code"].ToString());
                cell = r.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["jh_material_id"].ToString());
                cell = r.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["jh_material_name"].ToString());
                cell = r.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["pplan_num"].ToString());
                cell = r.CreateCell(5);
                // Keeps only the text before the first space, dropping the time part of the date
                // string; releasedate below is cut the same way.
                cell.SetCellValue(dt.Rows[i]["pp_complete"].ToString().Split(' ')[0]);
                cell = r.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["releasedate"].ToString().Split(' ')[0]);

                cell = r.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["releaseusername"].ToString());
                cell = r.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cell = r.CreateCell(9);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cell = r.CreateCell(10);
                cell.SetCellValue(dt.Rows[i]["to_done_num"].ToString());
                cell = r.CreateCell(11);
                cell.SetCellValue(dt.Rows[i]["complete_rate"].ToString());
            }
            // The file name is UTF-8 URL-encoded so that the non-ASCII title with today's date
            // survives in the header; Response.End stops the page after the bytes are written.
            MemoryStream ms = new MemoryStream();
            workBook.Write(ms);
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls",
    HttpUtility.UrlEncode("加工进度表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            workBook = null;
            ms.Close();
            ms.Dispose();
        }

    }
}
