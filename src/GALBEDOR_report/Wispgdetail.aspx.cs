/*
 * Backs a report page with one grid, filled from bllpgdbg.Getwispgquery over the dates in dfStart
 * and dfEnd, and with an Excel handler that reruns the same query and streams the rows as an .xls
 * workbook. A full, non-Ajax load seeds a range ending today and starting one month earlier. Store
 * reads and the export both go through GetloadData, so the grid and the file always use the same
 * filters.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using System.Text;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;



namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class Wispgdetail : System.Web.UI.Page
    {
        bllpgdbg _bllpgdbg = new bllpgdbg();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Defaults apply only on a full page request, and only when dfEnd is empty or shows
            // the minimum-date text; in that case dfStart is overwritten too, with the date one
            // month before today.
            if (!X.IsAjaxRequest)
            {
                if (dfEnd.Text == "0001-01-01" || dfEnd.Text == "")
                {
                    this.dfEnd.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    this.dfStart.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                }

            }
        }

        #region 派工明细数据

        /// <summary>
        /// Store read handler for pgdinfo: each read rebinds the store to a fresh query result, and
        /// any exception from parsing or the query is caught, leaving the store unbound.
        /// </summary>
        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                Ext.Net.Store store = this.pgdinfo.GetStore();
                store.DataSource = GetloadData();
                store.DataBind();
            }
            catch (Exception)
            {
            }
        }


        #endregion

        #region 数据加载

        private DataTable GetloadData()
        {
            // zhuandanhao, gongxhao1, gongxhao2 and shebei are always passed as empty strings, so
            // only the two dates narrow this query.
            string zhuandanhao = "";
            string gongxhao1 = "";
            string gongxhao2 = "";
            string shebei = "";
            // The minimum-date text is not blanked here, so 0001-01-01 reaches the query as given,
            // while empty or unreadable text makes DateTime.Parse throw FormatException.
            string kssj = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string jssj = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd");
            // Getwispgquery returns a DataSet, and only its first table is used.
            DataTable dt = _bllpgdbg.Getwispgquery(zhuandanhao, gongxhao1, gongxhao2, shebei, kssj, jssj).Tables[0];
            return dt;
        }

        #endregion
        #region excel导出

        /// <summary>
        /// Writes the same rows the grid shows into a one-sheet workbook of 16 columns, indexes 0
        /// to 15, with headers in row 0.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = GetloadData();
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("派工明细");
            IRow rowGet = sheet1.CreateRow(0);
            ICell cell;
            cell = rowGet.CreateCell(0);
            cell.SetCellValue("派工单号");
            cell = rowGet.CreateCell(1);
            cell.SetCellValue("派工日期");
            cell = rowGet.CreateCell(2);
            cell.SetCellValue("来源");

            cell = rowGet.CreateCell(3);
            cell.SetCellValue("派工批次号");
            cell = rowGet.CreateCell(4);
            cell.SetCellValue("计划单号");

            cell = rowGet.CreateCell(5);
            cell.SetCellValue("零件编号");
            cell = rowGet.CreateCell(6);
            cell.SetCellValue("零件名称");

            cell = rowGet.CreateCell(7);
            cell.SetCellValue("工序号");
            cell = rowGet.CreateCell(8);
            cell.SetCellValue("工序名称");
            cell = rowGet.CreateCell(9);
            cell.SetCellValue("派工数量");
            cell = rowGet.CreateCell(10);
            cell.SetCellValue("开始时间");
            cell = rowGet.CreateCell(11);
            cell.SetCellValue("最后完工时间");
            cell = rowGet.CreateCell(12);
            cell.SetCellValue("完工数量");
            cell = rowGet.CreateCell(13);
            cell.SetCellValue("完工率");
            cell = rowGet.CreateCell(14);
            cell.SetCellValue("合格数");
            cell = rowGet.CreateCell(15);
            cell.SetCellValue("合格率");

            // Table row i goes to sheet row i+1, and every value is written as text through
            // ToString, so DBNull becomes an empty cell.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rowGet = sheet1.CreateRow(i + 1);
                cell = rowGet.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["pg_code"].ToString());
                cell = rowGet.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["pg_time"].ToString());
                cell = rowGet.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["pg_type_name"].ToString());


                cell = rowGet.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["batch_code"].ToString());
                cell = rowGet.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());

                cell = rowGet.CreateCell(5);
                cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());
                cell = rowGet.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());

                cell = rowGet.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["process_code"].ToString());
                cell = rowGet.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["process_name"].ToString());

                cell = rowGet.CreateCell(9);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cell = rowGet.CreateCell(10);
                cell.SetCellValue(dt.Rows[i]["bg_begin"].ToString());

                cell = rowGet.CreateCell(11);
                cell.SetCellValue(dt.Rows[i]["bg_end"].ToString());
                cell = rowGet.CreateCell(12);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());

                cell = rowGet.CreateCell(13);
                cell.SetCellValue(dt.Rows[i]["complete_rate"].ToString());
                cell = rowGet.CreateCell(14);
                cell.SetCellValue(dt.Rows[i]["good_num"].ToString());

                cell = rowGet.CreateCell(15);
                cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());
            }

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            hssfworkbook.Write(ms);
            // The file name is the report title plus an underscore and today's date in yyyy-MM-dd,
            // URL-encoded as UTF-8 so the Chinese characters survive in the header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls",//名称可以自定义
           HttpUtility.UrlEncode("派工明细表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Ending the response keeps page markup from following the workbook bytes.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
        #endregion
    }

}
