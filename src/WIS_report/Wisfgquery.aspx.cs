/*
 * Serves a rework statistics page with two grids: totals per production plan and figures per
 * dispatch order. Both grids and the Excel export share one filter of four date fields, two start
 * bounds and two end bounds. The loaders read these as selected dates and pass them to the
 * business object held in a field. Page_Load seeds the end-date range on full loads, and the store
 * read handlers bind the loaded DataTables. The Excel handler reloads the rows for the grid named
 * in the status hidden field and streams them as an .xls download.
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
    public partial class Wisfgquery : PageBase
    {
        /// <summary>
        /// One business object per page instance, since ASP.NET creates a page per request; both
        /// loaders share it.
        /// </summary>
        bllpgdbg _bllpgdbg = new bllpgdbg();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (X.IsAjaxRequest == false)//真：重新加载界面 假：调 用Ajax后台方法
            {
                // This runs on every full load, not only when the fields are empty, so an end
                // range entered before a non-Ajax postback is reset. The format string holds a
                // literal 01 as the day: on day 17 of a month, dfEnd1 becomes day 01 of that month
                // and dfEnd2 stays today. The start fields are left as they are.
                dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                dfEnd1.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
            }
        }

        /// <summary>
        /// Store read handler for gpTask, binding per-plan rework totals. An exception from the
        /// loader or the business layer is caught, and the store is not rebound.
        /// </summary>
        protected void getpplan_1(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapplan_1();
                Store store = gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Store read handler for gpTaskSubmit, binding per-dispatch-order rows from
        /// GetloadDatapg_1, with the same catch-all behaviour.
        /// </summary>
        protected void getpg_1(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapg_1();
                Store store = gpTaskSubmit.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds four date bounds, two start dates and two end dates. Each unset field, which
        /// formats as "0001-01-01", is passed as an empty string.
        /// </summary>
        private DataTable GetloadDatapplan_1()
        {
            // SelectedDate is read directly instead of parsing the field text, so no parse step
            // runs before the 0001-01-01 check.
            DateTime dt = this.dfStart1.SelectedDate;
            string dfStart1 = dt.ToString("yyyy-MM-dd");
            if (dfStart1 == "0001-01-01")
            {
                dfStart1 = "";
            }
            DateTime dt1 = this.dfStart2.SelectedDate;
            string dfStart2 = dt1.ToString("yyyy-MM-dd");
            if (dfStart2 == "0001-01-01")
            {
                dfStart2 = "";
            }
            DateTime dt2 = this.dfEnd1.SelectedDate;
            string dfEnd1 = dt2.ToString("yyyy-MM-dd");
            if (dfEnd1 == "0001-01-01")
            {
                dfEnd1 = "";
            }
            DateTime dt3 = this.dfEnd2.SelectedDate;
            string dfEnd2 = dt3.ToString("yyyy-MM-dd");
            if (dfEnd2 == "0001-01-01")
            {
                dfEnd2 = "";
            }
            // Arguments go in the order dfStart1, dfStart2, dfEnd1, dfEnd2, and that order must
            // match the parameters of Getwispplan_1.
            DataTable dtt = _bllpgdbg.Getwispplan_1(dfStart1, dfStart2, dfEnd1, dfEnd2);
            return dtt;
        }

        /// <summary>
        /// Same four-bound filter as GetloadDatapplan_1, sent to Getwispg_2. Keeping both loaders
        /// identical keeps the two tabs and their exports on one filter.
        /// </summary>
        private DataTable GetloadDatapg_1()
        {
            DateTime dt = this.dfStart1.SelectedDate;
            string dfStart1 = dt.ToString("yyyy-MM-dd");
            if (dfStart1 == "0001-01-01")
            {
                dfStart1 = "";
            }
            DateTime dt1 = this.dfStart2.SelectedDate;
            string dfStart2 = dt1.ToString("yyyy-MM-dd");
            if (dfStart2 == "0001-01-01")
            {
                dfStart2 = "";
            }
            DateTime dt2 = this.dfEnd1.SelectedDate;
            string dfEnd1 = dt2.ToString("yyyy-MM-dd");
            if (dfEnd1 == "0001-01-01")
            {
                dfEnd1 = "";
            }
            DateTime dt3 = this.dfEnd2.SelectedDate;
            string dfEnd2 = dt3.ToString("yyyy-MM-dd");
            if (dfEnd2 == "0001-01-01")
            {
                dfEnd2 = "";
            }
            DataTable dtt = _bllpgdbg.Getwispg_2(dfStart1, dfStart2, dfEnd1, dfEnd2);
            return dtt;
        }

        /// <summary>
        /// Export handler. Status selects the grid, and rows are queried again with the current
        /// date fields. Any value other than gpTask or gpTaskSubmit yields a workbook with only an
        /// empty header row and the bare file name.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dtt = new DataTable();
            string url = this.status.Value.ToString();
            string filename = "返工统计表";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("返工统计按生产计划");
            IRow row = sheet1.CreateRow(0);
            MemoryStream ms = new MemoryStream();
            ICell cell = null;
            switch (url)
            {
                case ("gpTask"):
                    {
                        dtt = GetloadDatapplan_1();
                        filename = filename + "-按生产计划";
                        // Plan view: nine header cells in row 0, matching the nine data columns
                        // written in the loop.
                        cell = row.CreateCell(0);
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
                        // Rows start at index 1. Each value is written as text through ToString,
                        // so the counts and the fgl rate are not numeric cells, and DBNull becomes
                        // empty. A column missing from the DataTable makes the indexer throw.
                        for (int i = 0; i < dtt.Rows.Count; i++)
                        {
                            row = sheet1.CreateRow(i + 1);
                            cell = row.CreateCell(0);
                            cell.SetCellValue(dtt.Rows[i]["pplan_code"].ToString());
                            cell = row.CreateCell(1);
                            cell.SetCellValue(dtt.Rows[i]["xs_code"].ToString());
                            cell = row.CreateCell(2);
                            cell.SetCellValue(dtt.Rows[i]["jh_material_id"].ToString());
                            cell = row.CreateCell(3);
                            cell.SetCellValue(dtt.Rows[i]["jh_material_name"].ToString());
                            cell = row.CreateCell(4);
                            cell.SetCellValue(dtt.Rows[i]["pplan_num"].ToString());
                            cell = row.CreateCell(5);
                            cell.SetCellValue(dtt.Rows[i]["pg_num"].ToString());
                            cell = row.CreateCell(6);
                            cell.SetCellValue(dtt.Rows[i]["bg_num"].ToString());
                            cell = row.CreateCell(7);
                            cell.SetCellValue(dtt.Rows[i]["fgs"].ToString());
                            cell = row.CreateCell(8);
                            cell.SetCellValue(dtt.Rows[i]["fgl"].ToString());
                        }
                        break;
                    }
                case ("gpTaskSubmit"):
                    {
                        dtt = GetloadDatapg_1();
                        filename = filename + "-按派工单";
                        // Dispatch view: fifteen columns, covering the plan fields plus the part,
                        // process, dispatch, report and rework figures.
                        cell = row.CreateCell(0);
                        cell.SetCellValue("派工单号");
                        cell = row.CreateCell(1);
                        cell.SetCellValue("来源");
                        cell = row.CreateCell(2);
                        cell.SetCellValue("计划单号");
                        cell = row.CreateCell(3);
                        cell.SetCellValue("订单编号");
                        cell = row.CreateCell(4);
                        cell.SetCellValue("产品编号");
                        cell = row.CreateCell(5);
                        cell.SetCellValue("产品名称");
                        cell = row.CreateCell(6);
                        cell.SetCellValue("计划数量");
                        cell = row.CreateCell(7);
                        cell.SetCellValue("零件编号");
                        cell = row.CreateCell(8);
                        cell.SetCellValue("零件名称");
                        cell = row.CreateCell(9);
                        cell.SetCellValue("工序号");
                        cell = row.CreateCell(10);
                        cell.SetCellValue("工序名称");
                        cell = row.CreateCell(11);
                        cell.SetCellValue("派工数量");
                        cell = row.CreateCell(12);
                        cell.SetCellValue("报工数量");
                        cell = row.CreateCell(13);
                        cell.SetCellValue("返工数");
                        cell = row.CreateCell(14);
                        cell.SetCellValue("返工率");
                        for (int i = 0; i < dtt.Rows.Count; i++)
                        {
                            row = sheet1.CreateRow(i + 1);
                            cell = row.CreateCell(0);
                            cell.SetCellValue(dtt.Rows[i]["pg_code"].ToString());
                            cell = row.CreateCell(1);
                            // pg_typeid is written under the 来源 header exactly as stored, without
                            // any lookup.
                            cell.SetCellValue(dtt.Rows[i]["pg_typeid"].ToString());
                            cell = row.CreateCell(2);
                            cell.SetCellValue(dtt.Rows[i]["pplan_code"].ToString());
                            cell = row.CreateCell(3);
                            cell.SetCellValue(dtt.Rows[i]["xs_code"].ToString());
                            cell = row.CreateCell(4);
                            cell.SetCellValue(dtt.Rows[i]["jh_material_id"].ToString());
                            cell = row.CreateCell(5);
                            cell.SetCellValue(dtt.Rows[i]["jh_material_name"].ToString());
                            cell = row.CreateCell(6);
                            cell.SetCellValue(dtt.Rows[i]["pplan_num"].ToString());
                            cell = row.CreateCell(7);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_id"].ToString());
                            cell = row.CreateCell(8);
                            cell.SetCellValue(dtt.Rows[i]["pg_material_name"].ToString());
                            cell = row.CreateCell(9);
                            cell.SetCellValue(dtt.Rows[i]["process_code"].ToString());
                            cell = row.CreateCell(10);
                            cell.SetCellValue(dtt.Rows[i]["process_name"].ToString());
                            cell = row.CreateCell(11);
                            cell.SetCellValue(dtt.Rows[i]["pg_num"].ToString());
                            cell = row.CreateCell(12);
                            cell.SetCellValue(dtt.Rows[i]["bg_num"].ToString());
                            cell = row.CreateCell(13);
                            cell.SetCellValue(dtt.Rows[i]["fgs"].ToString());
                            cell = row.CreateCell(14);
                            cell.SetCellValue(dtt.Rows[i]["fgl"].ToString());
                        }
                        break;
                    }
            }
            // The workbook is written once to a new stream and sent as a whole.
            ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // UTF-8 URL encoding keeps the Chinese file name intact in the header; the suffix and
            // today's date are joined on, as in 返工统计表-按派工单_yyyy-MM-dd.xls.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(filename + "_" + DateTime.Now.ToString("yyyy-MM-dd"), Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Response.End ends the request after the bytes are sent, so no page markup is
            // appended to the file.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
