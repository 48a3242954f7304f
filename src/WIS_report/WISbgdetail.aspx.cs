/*
 * Serves a work-report detail page. Two date fields give a range that is turned into yyyy-MM-dd
 * strings and passed to bllpgdbg.Getwisbgquery. The resulting DataTable either fills the grid
 * store or is written row by row into an .xls download. Page_Load seeds the range on the first
 * full load, and both later paths read those fields back as text. The grid refresh and the Excel
 * export each run the query again instead of sharing one table.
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
    public partial class WISbgdetail : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Ajax callbacks, such as store reads and the export event, skip this block, so a
            // range the user picked is not reset by later requests.
            if (!X.IsAjaxRequest)
            {
                // Seeding happens only when the start field is empty or holds the
                // DateTime.MinValue text. The default range is the ten days ending today: the end
                // is today and the start is today minus 10 days.
                if (this.dfStart1.Text == "0001-01-01" || this.dfStart1.Text == "")
                {
                    this.dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    this.dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));

                }
            }
        }
        /// <summary>
        /// Store read handler. Every read reruns the full query and replaces Store2's data. The
        /// paging or sort details in e are not used, so the grid receives the whole table at once.
        /// </summary>
        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {
            DataTable dt = GetloadData();
            Store2.DataSource = dt;
            Store2.DataBind();

        }

        /// <summary>
        /// Builds both range bounds from the date fields' text and runs the report query.
        /// DateTime.Parse throws FormatException on text it cannot read, and that exception leaves
        /// this method to the caller.
        /// </summary>
        private DataTable GetloadData()
        {

            //日期类型转换
            DateTime pstart1 = DateTime.Parse(dfStart1.Text);
            string dtmpstart1 = pstart1.ToString("yyyy-MM-dd");
            // A bound equal to DateTime.MinValue is sent to the query as an empty string instead
            // of a date.
            if (dtmpstart1 == "0001-01-01")
            {
                dtmpstart1 = "";
            }
            DateTime pstart2 = DateTime.Parse(dfStart2.Text);
            string dtmpstart2 = pstart2.ToString("yyyy-MM-dd");
            if (dtmpstart2 == "0001-01-01")
            {
                dtmpstart2 = "";
            }

            bllpgdbg bll = new bllpgdbg();

            DataTable dt = bll.Getwisbgquery(dtmpstart1, dtmpstart2);

            return dt;
        }
        //导出报工明细到Excel
        public void Excel(object sender, EventArgs e)
        {
            // The export queries again with the current field values. The file therefore matches
            // the range shown at click time, not necessarily the rows the grid last loaded.
            DataTable dt = GetloadData();

            //创建一个工作簿
            HSSFWorkbook workbook = new HSSFWorkbook();

            //创建sheet
            NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("报工明细");

            //创建sheet第一行
            NPOI.SS.UserModel.IRow headrow = sheet1.CreateRow(0);

            //表头      
            NPOI.SS.UserModel.ICell cell0 = headrow.CreateCell(0);
            cell0.SetCellValue("报工单号");
            cell0 = headrow.CreateCell(1);
            cell0.SetCellValue("派工单号");
            cell0 = headrow.CreateCell(2);
            cell0.SetCellValue("工单批次号");
            cell0 = headrow.CreateCell(3);
            cell0.SetCellValue("计划单号");
            cell0 = headrow.CreateCell(4);
            cell0.SetCellValue("零件编号");
            cell0 = headrow.CreateCell(5);
            cell0.SetCellValue("零件名称");
            cell0 = headrow.CreateCell(6);
            cell0.SetCellValue("工序号");
            cell0 = headrow.CreateCell(7);
            cell0.SetCellValue("工序名称");
            cell0 = headrow.CreateCell(8);
            cell0.SetCellValue("加工人员");
            cell0 = headrow.CreateCell(9);
            cell0.SetCellValue("单件工时");
            cell0 = headrow.CreateCell(10);
            cell0.SetCellValue("工时单位");
            cell0 = headrow.CreateCell(11);
            cell0.SetCellValue("派工数量");
            cell0 = headrow.CreateCell(12);
            cell0.SetCellValue("报工数量");
            cell0 = headrow.CreateCell(13);
            cell0.SetCellValue("开始加工");
            cell0 = headrow.CreateCell(14);
            cell0.SetCellValue("完工时间");
            cell0 = headrow.CreateCell(15);
            cell0.SetCellValue("理论用时");
            cell0 = headrow.CreateCell(16);
            cell0.SetCellValue("实际用时");

            // Data rows start at sheet row 1 because row 0 holds the 17 headers. Each cell is
            // written as text via ToString, so DBNull becomes an empty cell and numbers are stored
            // as strings. Each named column must exist in the returned table, or the DataRow
            // indexer throws ArgumentException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                NPOI.SS.UserModel.IRow hssfrow = sheet1.CreateRow(i + 1);
                NPOI.SS.UserModel.ICell cell = hssfrow.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["bg_code"].ToString());
                cell = hssfrow.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["pg_code"].ToString());
                cell = hssfrow.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["batch_code"].ToString());
                cell = hssfrow.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                cell = hssfrow.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());
                cell = hssfrow.CreateCell(5);
                cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                cell = hssfrow.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["process_code"].ToString());
                cell = hssfrow.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["process_name"].ToString());
                cell = hssfrow.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["bg_username"].ToString());
                cell = hssfrow.CreateCell(9);
                cell.SetCellValue(dt.Rows[i]["hour"].ToString());
                cell = hssfrow.CreateCell(10);
                cell.SetCellValue(dt.Rows[i]["hourunit"].ToString());
                cell = hssfrow.CreateCell(11);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cell = hssfrow.CreateCell(12);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cell = hssfrow.CreateCell(13);
                cell.SetCellValue(dt.Rows[i]["bg_begin"].ToString());
                cell = hssfrow.CreateCell(14);
                cell.SetCellValue(dt.Rows[i]["bg_end"].ToString());
                cell = hssfrow.CreateCell(15);
                cell.SetCellValue(dt.Rows[i]["need_time"].ToString());
                cell = hssfrow.CreateCell(16);
                cell.SetCellValue(dt.Rows[i]["use_time"].ToString());
            }
            //写入
            MemoryStream stream = new MemoryStream();
            // HSSFWorkbook writes the binary Excel 97-2003 format, which matches the .xls
            // extension in the header below.
            workbook.Write(stream);

            // The file name is URL-encoded as UTF-8 so the Chinese text and today's date survive
            // in the Content-Disposition header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode("报工明细表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            // Response.End stops the page once the bytes are sent, so no page markup is appended
            // to the file.
            Response.End();
            workbook = null;
            stream.Close();
            stream.Dispose();

        }

    }
}
