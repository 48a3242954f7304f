/*
 * Backs a two-tab scrap-statistics report and its Excel download. Both grids share one filter made
 * of four date fields. GetloadDatabf_1 and GetloadDatabf_2 each turn those fields into yyyy-MM-dd
 * strings, then call Getwisbf_1 (by production plan) or Getwisbf_2 (by dispatch order) on the
 * page's shared _bllpgdbg instance. The gpTask and gpTaskSubmit store read handlers bind those
 * results. Excel reruns the query chosen by the status hidden field, writes the matching column
 * layout into an .xls workbook and sends it as an attachment.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.Data;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.IO;

namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class Wisbfquery : System.Web.UI.Page
    {
        /// <summary>
        /// One business object is created for each page instance. ASP.NET builds a new page object
        /// for each request, so this object is used by only one request.
        /// </summary>
        bllpgdbg _bllpgdbg = new bllpgdbg();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every full page load resets the end-date pair without checking what it held. The
            // start-date fields are not set here.
            if (!X.IsAjaxRequest)
            {
                // The upper end bound becomes today.
                dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                // The format writes a literal 01 as the day, so the lower end bound is always the
                // first day of the current month.
                dfEnd1.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
            }
        }
        /// <summary>
        /// Read handler for the per-plan grid gpTask. It rebuilds the whole table on each read and
        /// replaces the store's data.
        /// </summary>
        protected void getwisbf_1(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatabf_1();

                Store store = this.gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Parses dfStart1, dfStart2, dfEnd1 and dfEnd2 and passes them to Getwisbf_1 by position
        /// in that order. All four are strings, so swapping two of them still compiles and quietly
        /// changes the filter.
        /// </summary>
        private DataTable GetloadDatabf_1()
        {
            // DateTime.Parse throws on text that is not a date. Page_Load fills in only the end
            // fields, so the start fields must already hold parseable dates.
            DateTime dtsrart1 = DateTime.Parse(this.dfStart1.Text);
            string startdate1 = dtsrart1.ToString("yyyy-MM-dd");
            // The 0001-01-01 minimum date is sent as "", the same as for each of the other three
            // bounds.
            if (startdate1 == "0001-01-01")
            {
                startdate1 = "";
            }
            DateTime dtsrart2 = DateTime.Parse(this.dfStart2.Text);
            string startdate2 = dtsrart2.ToString("yyyy-MM-dd");
            if (startdate2 == "0001-01-01")
            {
                startdate2 = "";
            }

            DateTime dtend1 = DateTime.Parse(this.dfEnd1.Text);
            string enddate1 = dtend1.ToString("yyyy-MM-dd");
            if (enddate1 == "0001-01-01")
            {
                enddate1 = "";
            }
            DateTime dtend2 = DateTime.Parse(this.dfEnd2.Text);
            string enddate2 = dtend2.ToString("yyyy-MM-dd");
            if (enddate2 == "0001-01-01")
            {
                enddate2 = "";
            }
            // The order of the arguments here is what ties each field to its place in the query.
            DataTable dt = _bllpgdbg.Getwisbf_1(startdate1, startdate2, enddate1, enddate2);
            return dt;
        }

        /// <summary>
        /// Read handler for the per-dispatch-order grid gpTaskSubmit. It follows the same
        /// rebuild-and-bind steps as getwisbf_1.
        /// </summary>
        protected void getwisbf_2(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatabf_2();

                Store store = this.gpTaskSubmit.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Uses the same four-date filter as GetloadDatabf_1 and changes only the business call.
        /// Any edit to the date handling belongs in both methods.
        /// </summary>
        private DataTable GetloadDatabf_2()
        {
            DateTime dtsrart1 = DateTime.Parse(this.dfStart1.Text);
            string startdate1 = dtsrart1.ToString("yyyy-MM-dd");
            if (startdate1 == "0001-01-01")
            {
                startdate1 = "";
            }
            DateTime dtsrart2 = DateTime.Parse(this.dfStart2.Text);
            string startdate2 = dtsrart2.ToString("yyyy-MM-dd");
            if (startdate2 == "0001-01-01")
            {
                startdate2 = "";
            }

            DateTime dtend1 = DateTime.Parse(this.dfEnd1.Text);
            string enddate1 = dtend1.ToString("yyyy-MM-dd");
            if (enddate1 == "0001-01-01")
            {
                enddate1 = "";
            }
            DateTime dtend2 = DateTime.Parse(this.dfEnd2.Text);
            string enddate2 = dtend2.ToString("yyyy-MM-dd");
            if (enddate2 == "0001-01-01")
            {
                enddate2 = "";
            }
            DataTable dt = _bllpgdbg.Getwisbf_2(startdate1, startdate2, enddate1, enddate2);
            return dt;
        }
        //导出
        public void Excel(object sender, EventArgs e)
        {
            DataTable dataList = new DataTable();
            // status chooses which query and layout are exported. A value that matches neither
            // case gives a file with only an empty row 0 and the base name.
            string status = this.status.Value.ToString();
            string name = "报废统计表";
            NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            // The sheet name stays the same even when the per-dispatch-order layout is exported.
            NPOI.SS.UserModel.ISheet sheet = hssfworkbook.CreateSheet("返工统计按生产计划");
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            switch (status)
            {
                // Per-plan layout with 13 columns. After the plan, order and product fields come
                // the dispatched and reported quantities, then the total scrap count and rate,
                // then the process-scrap and material-scrap counts with their share of total
                // scrap, all as the query returns them.
                case "gpTask":
                    dataList = GetloadDatabf_1();
                    name += "-按生产计划单";
                    headerRow.CreateCell(0).SetCellValue("计划单号");
                    headerRow.CreateCell(1).SetCellValue("订单编号");
                    headerRow.CreateCell(2).SetCellValue("产品编号");
                    headerRow.CreateCell(3).SetCellValue("产品名称");
                    headerRow.CreateCell(4).SetCellValue("计划数量");
                    headerRow.CreateCell(5).SetCellValue("工序总派工数量");
                    headerRow.CreateCell(6).SetCellValue("总报工数量");
                    headerRow.CreateCell(7).SetCellValue("总报废数");
                    headerRow.CreateCell(8).SetCellValue("总报废率");
                    headerRow.CreateCell(9).SetCellValue("工废数");
                    headerRow.CreateCell(10).SetCellValue("工废总报废比");
                    headerRow.CreateCell(11).SetCellValue("料废数");
                    headerRow.CreateCell(12).SetCellValue("料废占总报废比");
                    // Data rows start at index 1 and each cell index matches its header cell.
                    // Every column read here, such as bfs, bfl, gfs, gfl, lfs and lfl, must exist
                    // in the result, or the DataRow indexer throws.
                    for (int i = 0; i < dataList.Rows.Count; i++)
                    {
                        headerRow = sheet.CreateRow(i + 1);
                        headerRow.CreateCell(0).SetCellValue(dataList.Rows[i]["pplan_code"].ToString());
                        headerRow.CreateCell(1).SetCellValue(dataList.Rows[i]["xs_code"].ToString());
                        headerRow.CreateCell(2).SetCellValue(dataList.Rows[i]["jh_material_id"].ToString());
                        headerRow.CreateCell(3).SetCellValue(dataList.Rows[i]["jh_material_name"].ToString());
                        headerRow.CreateCell(4).SetCellValue(dataList.Rows[i]["pplan_num"].ToString());
                        headerRow.CreateCell(5).SetCellValue(dataList.Rows[i]["pg_num"].ToString());
                        headerRow.CreateCell(6).SetCellValue(dataList.Rows[i]["bg_num"].ToString());
                        headerRow.CreateCell(7).SetCellValue(dataList.Rows[i]["bfs"].ToString());
                        headerRow.CreateCell(8).SetCellValue(dataList.Rows[i]["bfl"].ToString());
                        headerRow.CreateCell(9).SetCellValue(dataList.Rows[i]["gfs"].ToString());
                        headerRow.CreateCell(10).SetCellValue(dataList.Rows[i]["gfl"].ToString());
                        headerRow.CreateCell(11).SetCellValue(dataList.Rows[i]["lfs"].ToString());
                        headerRow.CreateCell(12).SetCellValue(dataList.Rows[i]["lfl"].ToString());
                    }
                    break;
                // Per-dispatch-order layout with 19 columns. It adds the dispatch code, the source
                // (pg_typeid, written as is), and the part and process fields before the same
                // scrap counts and ratios.
                case "gpTaskSubmit":
                    dataList = GetloadDatabf_2();
                    name += "-按派工单";
                    headerRow.CreateCell(0).SetCellValue("派工单号");
                    headerRow.CreateCell(1).SetCellValue("来源");
                    headerRow.CreateCell(2).SetCellValue("计划单号");
                    headerRow.CreateCell(3).SetCellValue("订单编号");
                    headerRow.CreateCell(4).SetCellValue("产品编号");
                    headerRow.CreateCell(5).SetCellValue("产品名称");
                    headerRow.CreateCell(6).SetCellValue("计划数量");
                    headerRow.CreateCell(7).SetCellValue("零件编号");
                    headerRow.CreateCell(8).SetCellValue("零件名称");
                    headerRow.CreateCell(9).SetCellValue("工序号");
                    headerRow.CreateCell(10).SetCellValue("工序名称");
                    headerRow.CreateCell(11).SetCellValue("派工数量");
                    headerRow.CreateCell(12).SetCellValue("报工数量");
                    headerRow.CreateCell(13).SetCellValue("报废数");
                    headerRow.CreateCell(14).SetCellValue("报废率");
                    headerRow.CreateCell(15).SetCellValue("工废数");
                    headerRow.CreateCell(16).SetCellValue("工废总报废比");
                    headerRow.CreateCell(17).SetCellValue("料废数");
                    headerRow.CreateCell(18).SetCellValue("料废占总报废比");
                    // Writes one sheet row for each DataTable row, all as text. DBNull values
                    // become empty strings.
                    for (int i = 0; i < dataList.Rows.Count; i++)
                    {
                        headerRow = sheet.CreateRow(i + 1);
                        headerRow.CreateCell(0).SetCellValue(dataList.Rows[i]["pg_code"].ToString());
                        headerRow.CreateCell(1).SetCellValue(dataList.Rows[i]["pg_typeid"].ToString());
                        headerRow.CreateCell(2).SetCellValue(dataList.Rows[i]["pplan_code"].ToString());
                        headerRow.CreateCell(3).SetCellValue(dataList.Rows[i]["xs_code"].ToString());
                        headerRow.CreateCell(4).SetCellValue(dataList.Rows[i]["jh_material_id"].ToString());
                        headerRow.CreateCell(5).SetCellValue(dataList.Rows[i]["jh_material_name"].ToString());
                        headerRow.CreateCell(6).SetCellValue(dataList.Rows[i]["pplan_num"].ToString());
                        headerRow.CreateCell(7).SetCellValue(dataList.Rows[i]["pg_material_id"].ToString());
                        headerRow.CreateCell(8).SetCellValue(dataList.Rows[i]["pg_material_name"].ToString());
                        headerRow.CreateCell(9).SetCellValue(dataList.Rows[i]["process_code"].ToString());
                        headerRow.CreateCell(10).SetCellValue(dataList.Rows[i]["process_name"].ToString());
                        headerRow.CreateCell(11).SetCellValue(dataList.Rows[i]["pg_num"].ToString());
                        headerRow.CreateCell(12).SetCellValue(dataList.Rows[i]["bg_num"].ToString());
                        headerRow.CreateCell(13).SetCellValue(dataList.Rows[i]["bfs"].ToString());
                        headerRow.CreateCell(14).SetCellValue(dataList.Rows[i]["bfl"].ToString());
                        headerRow.CreateCell(15).SetCellValue(dataList.Rows[i]["gfs"].ToString());
                        headerRow.CreateCell(16).SetCellValue(dataList.Rows[i]["gfl"].ToString());
                        headerRow.CreateCell(17).SetCellValue(dataList.Rows[i]["lfs"].ToString());
                        headerRow.CreateCell(18).SetCellValue(dataList.Rows[i]["lfl"].ToString());
                    }
                    break;
            }
            // The workbook is written to memory, and then the whole buffer is copied into the
            // response as one byte array.
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // The name, with its suffix and today's date, is URL-encoded as UTF-8 so the Chinese
            // characters survive in the header. The .xls extension is added after encoding.
            Response.AddHeader("Content-Disposition",
                string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(name + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
