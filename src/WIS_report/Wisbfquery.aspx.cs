/*
 * Serves a scrap statistics page with two grids that share one set of four date fields. gpTask
 * lists scrap figures per production plan through Getwisbf_1, and gpTaskSubmit lists them per
 * dispatch order through Getwisbf_2. Each grid's store read handler calls its own loader, which
 * converts the four fields into yyyy-MM-dd strings and sends a cleared field as an empty string.
 * The Excel handler reads the hidden status field to pick the grid, reruns that grid's loader and
 * streams an .xls download. Both loaders use the single bllpgdbg object held by the page.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using Newtonsoft.Json;
using ALSAREL.Component.Data;
using System.Text;

using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.UserModel;
using NPOI.XWPF.UserModel;
using System.IO;
namespace ALSAREL.Site.WIS_report
{
    public partial class Wisbfquery : PageBase
    {
        /// <summary>
        /// There is one business object per page instance. ASP.NET builds a new page object for
        /// each request, so this object lives only for that request.
        /// </summary>
        bllpgdbg _bllpgdbg = new bllpgdbg();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first full page load seeds the end range; Ajax calls keep whatever the user
            // entered.
            if (!X.IsAjaxRequest)
            {
                //抓取日期默认tdate重新赋值          
                this.dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                // The format string has a literal 01 as the day, so this gives the first day of
                // the current month. With today as the end, the default range covers the month so
                // far. The dfStart fields are not seeded here, so they start empty.
                this.dfEnd1.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
            }
        }
        //绑定报废按计划单初始化页面数据       
        protected void getwisbf_1(object sender, StoreReadDataEventArgs e)
        {
            // A failed query is reported to the user; the grid keeps its old rows.
            try
            {
                DataTable dt = GetloadDatabf_1();
                Ext.Net.Store store;
                // The rows are bound to the store that belongs to gpTask, so a read for this grid
                // leaves gpTaskSubmit's data as it was.
                store = this.gpTask.GetStore();
                this.gpTask.GetStore().DataSource = dt;
                this.gpTask.GetStore().DataBind();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("提示", "查询失败：" + ex.Message).Show();
            }
        }
        /// <summary>
        /// Collects four bounds: two from the dfStart fields and two from the dfEnd fields. Each is
        /// read through SelectedDate rather than by parsing the field text.
        /// </summary>
        private DataTable GetloadDatabf_1()
        {

            //日期类型转换
            DateTime pstart1 = dfStart1.SelectedDate;
            string dtmpstart1 = pstart1.ToString("yyyy-MM-dd");
            // A field the user cleared can come back as DateTime.MinValue, which prints as
            // 0001-01-01. It is mapped to an empty string so the query can treat it as no limit.
            if (dtmpstart1 == "0001-01-01")
            {
                dtmpstart1 = "";
            }
            DateTime pstart2 = dfStart2.SelectedDate;
            string dtmpstart2 = pstart2.ToString("yyyy-MM-dd");
            if (dtmpstart2 == "0001-01-01")
            {
                dtmpstart2 = "";
            }
            DateTime pend1 = dfEnd1.SelectedDate;
            string dtmpend1 = pend1.ToString("yyyy-MM-dd");
            if (dtmpend1 == "0001-01-01")
            {
                dtmpend1 = "";
            }
            DateTime pend2 = dfEnd2.SelectedDate;
            string dtmpend2 = pend2.ToString("yyyy-MM-dd");
            if (dtmpend2 == "0001-01-01")
            {
                dtmpend2 = "";
            }

            // The four strings are passed in the order start1, start2, end1, end2, which must
            // match the parameter order of Getwisbf_1.
            DataTable dt = _bllpgdbg.Getwisbf_1(dtmpstart1, dtmpstart2, dtmpend1, dtmpend2);

            return dt;
        }
        //绑定报废按工单初始化页面数据
        protected void getwisbf_2(object sender, StoreReadDataEventArgs e)
        {
            // This handler follows the same pattern for the dispatch-order grid. A failed query
            // raises an alert, and gpTaskSubmit keeps the rows it had.
            try
            {
                DataTable dt = GetloadDatabf_2();
                Ext.Net.Store store;
                store = this.gpTaskSubmit.GetStore();
                this.gpTaskSubmit.GetStore().DataSource = dt;
                this.gpTaskSubmit.GetStore().DataBind();
            }
            catch (Exception ex)
            {
                X.Msg.Alert("提示", "查询失败：" + ex.Message).Show();
            }
        }
        /// <summary>
        /// Reads the same four fields as GetloadDatabf_1, so both grids filter on one shared range;
        /// only the query method called at the end differs.
        /// </summary>
        private DataTable GetloadDatabf_2()
        {

            //日期类型转换
            DateTime pstart1 = dfStart1.SelectedDate;
            string dtmpstart1 = pstart1.ToString("yyyy-MM-dd");
            if (dtmpstart1 == "0001-01-01")
            {
                dtmpstart1 = "";
            }
            DateTime pstart2 = dfStart2.SelectedDate;
            string dtmpstart2 = pstart2.ToString("yyyy-MM-dd");
            if (dtmpstart2 == "0001-01-01")
            {
                dtmpstart2 = "";
            }
            DateTime pend1 = dfEnd1.SelectedDate;
            string dtmpend1 = pend1.ToString("yyyy-MM-dd");
            if (dtmpend1 == "0001-01-01")
            {
                dtmpend1 = "";
            }
            DateTime pend2 = dfEnd2.SelectedDate;
            string dtmpend2 = pend2.ToString("yyyy-MM-dd");
            if (dtmpend2 == "0001-01-01")
            {
                dtmpend2 = "";
            }

            // Same argument order as the plan query: the start pair first, then the end pair.
            DataTable dt = _bllpgdbg.Getwisbf_2(dtmpstart1, dtmpstart2, dtmpend1, dtmpend2);

            return dt;
        }
        //导出报废到Excel
        public void Excel(object sender, EventArgs e)
        {
            // This empty table stays in place until a case assigns a query result. If status names
            // neither grid, no data row is written.
            DataTable dt = new DataTable();
            // The hidden field's value is compared below against the grid names gpTask and
            // gpTaskSubmit to choose what to export. It is read on the server, so it reflects
            // whatever the client last stored in it.
            string s = status.Value.ToString();

            string sheetname = "报废统计表";

            //创建工作簿及第一个sheet
            HSSFWorkbook workbook = new HSSFWorkbook();
            // The sheet tab name is fixed here for both cases. Only the download file name further
            // down changes with the chosen grid.
            NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("返工统计按生产计划");
            //创建sheet第一行
            NPOI.SS.UserModel.IRow headrow = sheet1.CreateRow(0);


            //根据触发事件，判断需要导出的表
            switch (s)
            {

                //根据计划单查询
                case "gpTask":
                    // Plan-level export. It reruns the plan query with the current fields and
                    // writes 13 columns, indices 0 to 12, with the plan code in the first column.
                    dt = GetloadDatabf_1();
                    sheetname += "-按生产计划单";
                    //表头      
                    NPOI.SS.UserModel.ICell cell0 = headrow.CreateCell(0);
                    cell0.SetCellValue("计划单号");
                    cell0 = headrow.CreateCell(1);
                    cell0.SetCellValue("订单编号");
                    cell0 = headrow.CreateCell(2);
                    cell0.SetCellValue("产品编号");
                    cell0 = headrow.CreateCell(3);
                    cell0.SetCellValue("产品名称");
                    cell0 = headrow.CreateCell(4);
                    cell0.SetCellValue("计划数量");
                    cell0 = headrow.CreateCell(5);
                    cell0.SetCellValue("工序总派工数量");
                    cell0 = headrow.CreateCell(6);
                    cell0.SetCellValue("总报工数量");
                    cell0 = headrow.CreateCell(7);
                    cell0.SetCellValue("总报废数");
                    cell0 = headrow.CreateCell(8);
                    cell0.SetCellValue("总报废率");
                    cell0 = headrow.CreateCell(9);
                    cell0.SetCellValue("工废数");
                    cell0 = headrow.CreateCell(10);
                    cell0.SetCellValue("工废总报废比");
                    cell0 = headrow.CreateCell(11);
                    cell0.SetCellValue("料废数");
                    cell0 = headrow.CreateCell(12);
                    cell0.SetCellValue("料废占总报废比");

                    // Row i of the table goes to sheet row i + 1, under the header. Every value is
                    // stored as text via ToString, so counts and rates arrive in Excel as strings
                    // and DBNull as blank. A column name missing from the result makes the indexer
                    // throw ArgumentException.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        NPOI.SS.UserModel.IRow hssfrow = sheet1.CreateRow(i + 1);
                        NPOI.SS.UserModel.ICell cell = hssfrow.CreateCell(0);
                        cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                        cell = hssfrow.CreateCell(1);
                        cell.SetCellValue(dt.Rows[i]["xs_code"].ToString());
                        cell = hssfrow.CreateCell(2);
                        cell.SetCellValue(dt.Rows[i]["jh_material_id"].ToString());
                        cell = hssfrow.CreateCell(3);
                        cell.SetCellValue(dt.Rows[i]["jh_material_name"].ToString());
                        cell = hssfrow.CreateCell(4);
                        cell.SetCellValue(dt.Rows[i]["pplan_num"].ToString());
                        cell = hssfrow.CreateCell(5);
                        cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                        cell = hssfrow.CreateCell(6);
                        cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                        cell = hssfrow.CreateCell(7);
                        cell.SetCellValue(dt.Rows[i]["bfs"].ToString());
                        cell = hssfrow.CreateCell(8);
                        cell.SetCellValue(dt.Rows[i]["bfl"].ToString());
                        cell = hssfrow.CreateCell(9);
                        cell.SetCellValue(dt.Rows[i]["gfs"].ToString());
                        cell = hssfrow.CreateCell(10);
                        cell.SetCellValue(dt.Rows[i]["gfl"].ToString());
                        cell = hssfrow.CreateCell(11);
                        cell.SetCellValue(dt.Rows[i]["lfs"].ToString());
                        cell = hssfrow.CreateCell(12);
                        cell.SetCellValue(dt.Rows[i]["lfl"].ToString());
                    }
                    break;

                case "gpTaskSubmit":
                    // Dispatch-level export with 19 columns, indices 0 to 18. Before the same
                    // scrap and rate figures as the plan export, it adds the dispatch code,
                    // source, part and process columns.
                    dt = GetloadDatabf_2();
                    sheetname += "-按派工单";

                    //表头      
                    NPOI.SS.UserModel.ICell cell1 = headrow.CreateCell(0);
                    cell1.SetCellValue("派工单号");
                    cell1 = headrow.CreateCell(1);
                    cell1.SetCellValue("来源");
                    cell1 = headrow.CreateCell(2);
                    cell1.SetCellValue("计划单号");
                    cell1 = headrow.CreateCell(3);
                    cell1.SetCellValue("订单编号");
                    cell1 = headrow.CreateCell(4);
                    cell1.SetCellValue("产品编号");
                    cell1 = headrow.CreateCell(5);
                    cell1.SetCellValue("产品名称");
                    cell1 = headrow.CreateCell(6);
                    cell1.SetCellValue("计划数量");
                    cell1 = headrow.CreateCell(7);
                    cell1.SetCellValue("零件编号");
                    cell1 = headrow.CreateCell(8);
                    cell1.SetCellValue("零件名称");
                    cell1 = headrow.CreateCell(9);
                    cell1.SetCellValue("工序号");
                    cell1 = headrow.CreateCell(10);
                    cell1.SetCellValue("工序名称");
                    cell1 = headrow.CreateCell(11);
                    cell1.SetCellValue("派工数量");
                    cell1 = headrow.CreateCell(12);
                    cell1.SetCellValue("报工数量");
                    cell1 = headrow.CreateCell(13);
                    cell1.SetCellValue("报废数");
                    cell1 = headrow.CreateCell(14);
                    cell1.SetCellValue("报废率");
                    cell1 = headrow.CreateCell(15);
                    cell1.SetCellValue("工废数");
                    cell1 = headrow.CreateCell(16);
                    cell1.SetCellValue("工废总报废比");
                    cell1 = headrow.CreateCell(17);
                    cell1.SetCellValue("料废数");
                    cell1 = headrow.CreateCell(18);
                    cell1.SetCellValue("料废占总报废比");

                    // Same row layout as the plan export. Every column name here must be present
                    // in the Getwisbf_2 result; otherwise the indexer throws ArgumentException and
                    // no file is sent.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        NPOI.SS.UserModel.IRow hssfrow = sheet1.CreateRow(i + 1);
                        NPOI.SS.UserModel.ICell cell = hssfrow.CreateCell(0);
                        cell.SetCellValue(dt.Rows[i]["pg_code"].ToString());
                        cell = hssfrow.CreateCell(1);
                        cell.SetCellValue(dt.Rows[i]["pg_typeid"].ToString());
                        cell = hssfrow.CreateCell(2);
                        cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                        cell = hssfrow.CreateCell(3);
                        cell.SetCellValue(dt.Rows[i]["xs_code"].ToString());
                        cell = hssfrow.CreateCell(4);
                        cell.SetCellValue(dt.Rows[i]["jh_material_id"].ToString());
                        cell = hssfrow.CreateCell(5);
                        cell.SetCellValue(dt.Rows[i]["jh_material_name"].ToString());
                        cell = hssfrow.CreateCell(6);
                        cell.SetCellValue(dt.Rows[i]["pplan_num"].ToString());
                        cell = hssfrow.CreateCell(7);
                        cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());
                        cell = hssfrow.CreateCell(8);
                        cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                        cell = hssfrow.CreateCell(9);
                        cell.SetCellValue(dt.Rows[i]["process_code"].ToString());
                        cell = hssfrow.CreateCell(10);
                        cell.SetCellValue(dt.Rows[i]["process_name"].ToString());
                        cell = hssfrow.CreateCell(11);
                        cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                        cell = hssfrow.CreateCell(12);
                        cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                        cell = hssfrow.CreateCell(13);
                        cell.SetCellValue(dt.Rows[i]["bfs"].ToString());
                        cell = hssfrow.CreateCell(14);
                        cell.SetCellValue(dt.Rows[i]["bfl"].ToString());
                        cell = hssfrow.CreateCell(15);
                        cell.SetCellValue(dt.Rows[i]["gfs"].ToString());
                        cell = hssfrow.CreateCell(16);
                        cell.SetCellValue(dt.Rows[i]["gfl"].ToString());
                        cell = hssfrow.CreateCell(17);
                        cell.SetCellValue(dt.Rows[i]["lfs"].ToString());
                        cell = hssfrow.CreateCell(18);
                        cell.SetCellValue(dt.Rows[i]["lfl"].ToString());
                    }
                    break;


                // Any other status value leaves the header row without cells and writes no data. A
                // download is still produced under the base name without a suffix.
                default:
                    break;



            }
            //写入
            MemoryStream stream = new MemoryStream();
            workbook.Write(stream);

            // The file name is the base sheet name, the suffix chosen above, an underscore and
            // today's yyyy-MM-dd date. For a plan export that is the base name, then the plan
            // suffix, then _ and the date, URL-encoded as UTF-8 for the header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(sheetname + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            // Response.End finishes the request right after the bytes are written, which keeps
            // page markup out of the downloaded file.
            Response.End();
            workbook = null;
            stream.Close();
            stream.Dispose();
        }

    }
}
