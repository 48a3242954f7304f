/*
 * Serves a dispatch-detail report page with one grid, pgdinfo, filtered only by a start and end
 * date. A full page load seeds the dates when the end field is blank. The grid's store read
 * handler fetches rows through GetloadData, and the Excel export calls the same method, so both
 * use the dates set at request time.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Site;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System.Text;
using System.Data.OleDb;

namespace ALSAREL.Site.WIS_report
{
    public partial class Wispgdetail : PageBase
    {

        ALSAREL.Core.Bussiness.bllpgdbg _bllpgdbg = new bllpgdbg();


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

                // Defaults apply only when dfEnd is blank or shows 0001-01-01: the end becomes
                // today and the start one month earlier. dfStart is not checked on its own.
                if (dfEnd.Text == "0001-01-01" || dfEnd.Text == "")
                {
                    dfEnd.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);

                    dfStart.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));

                }


            }
        }

        /// <summary>
        /// Store read handler for pgdinfo. Any exception, including a date that fails to parse, is
        /// caught and discarded, and the store is not rebound.
        /// </summary>
        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {

            try
            {


                DataTable loaddata1 = GetloadData();


                Store store2 = this.pgdinfo.GetStore();
                store2.DataSource = loaddata1;
                store2.DataBind();

            }
            catch (Exception)
            {

            }
        }




        private DataTable GetloadData()
        {
            // The four other filters of Getwispgquery are always passed as empty strings here, so
            // only the date range narrows the result. Unlike the other report pages, a date that
            // parses to DateTime.MinValue is sent as 0001-01-01 rather than blank, and empty text
            // throws FormatException.
            string fzr = "", shr = "", day_1 = "", day_2 = "", begintime = "", endtime = "";
            begintime = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");

            endtime = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd");

            // Only the first table of the returned DataSet is used.
            DataTable dt1 = _bllpgdbg.Getwispgquery(fzr, shr, day_1, day_2, begintime, endtime).Tables[0];

            return dt1;


        }


        /// <summary>
        /// 导出当前表格数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Excel(Object sender, EventArgs e)
        {
            // Exports the same rows the grid would show for the current dates: 16 columns, 0–15,
            // in header order.
            DataTable dt = GetloadData();

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet ssheet = hssfworkbook.CreateSheet("派工明细");
            IRow rowheader = ssheet.CreateRow(0);

            ICell cel = rowheader.CreateCell(0); cel.SetCellValue("派工单号"); cel = rowheader.CreateCell(1); cel.SetCellValue("派工日期"); cel = rowheader.CreateCell(2); cel.SetCellValue("来源");
            cel = rowheader.CreateCell(3); cel.SetCellValue("派工批次号"); cel = rowheader.CreateCell(4); cel.SetCellValue("计划单号"); cel = rowheader.CreateCell(5); cel.SetCellValue("零件编号");
            cel = rowheader.CreateCell(6); cel.SetCellValue("零件名称"); cel = rowheader.CreateCell(7); cel.SetCellValue("工序号"); cel = rowheader.CreateCell(8); cel.SetCellValue("工序名称");
            cel = rowheader.CreateCell(9); cel.SetCellValue("派工数量"); cel = rowheader.CreateCell(10); cel.SetCellValue("开始时间"); cel = rowheader.CreateCell(11); cel.SetCellValue("最后完工时间"); 
            cel = rowheader.CreateCell(12); cel.SetCellValue("完工数量"); cel = rowheader.CreateCell(13); cel.SetCellValue("完工率"); cel = rowheader.CreateCell(14); cel.SetCellValue("合格数");
            cel = rowheader.CreateCell(15); cel.SetCellValue("合格率"); 


            // Result row i goes to sheet row i + 1. Dates and rates such as pg_time and
            // complete_rate are written as their ToString text.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                IRow row = ssheet.CreateRow(i + 1);

                cel = row.CreateCell(0); cel.SetCellValue(dt.Rows[i]["pg_code"].ToString());
                cel = row.CreateCell(1); cel.SetCellValue(dt.Rows[i]["pg_time"].ToString()); cel = row.CreateCell(2); cel.SetCellValue(dt.Rows[i]["pg_type_name"].ToString()); cel = row.CreateCell(3); cel.SetCellValue(dt.Rows[i]["batch_code"].ToString());
                cel = row.CreateCell(4); cel.SetCellValue(dt.Rows[i]["pplan_code"].ToString()); cel = row.CreateCell(5); cel.SetCellValue(dt.Rows[i]["pg_material_id"].ToString()); cel = row.CreateCell(6); cel.SetCellValue(dt.Rows[i]["pg_material_name"].ToString()); 
                cel = row.CreateCell(7); cel.SetCellValue(dt.Rows[i]["process_code"].ToString()); cel = row.CreateCell(8); cel.SetCellValue(dt.Rows[i]["process_name"].ToString()); cel = row.CreateCell(9); cel.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cel = row.CreateCell(10); cel.SetCellValue(dt.Rows[i]["bg_begin"].ToString()); cel = row.CreateCell(11); cel.SetCellValue(dt.Rows[i]["bg_end"].ToString()); cel = row.CreateCell(12); cel.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cel = row.CreateCell(13); cel.SetCellValue(dt.Rows[i]["complete_rate"].ToString()); cel = row.CreateCell(14); cel.SetCellValue(dt.Rows[i]["good_num"].ToString()); cel = row.CreateCell(15); cel.SetCellValue(dt.Rows[i]["good_rate"].ToString());
                


            }


            // Sent as an attachment named 派工明细表_ plus today's date as yyyy-MM-dd, UTF-8
            // percent-encoded by UrlEncode.
            MemoryStream stream = new MemoryStream();
            hssfworkbook.Write(stream);
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode("派工明细表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            Response.End();
            hssfworkbook = null;
            stream.Close();
            stream.Dispose();
        }



        
    }
}
