/*
 * Backs a report page with one grid and an Excel export. Both are fed by GetloadData, which reads
 * the four date fields dfStart1, dfStart2, dfEnd1 and dfEnd2 and passes them to
 * bllpgdbg.Getwisplanquery. A full, non-Ajax load fills only dfEnd1 and dfEnd2, with a one-month
 * span ending today; dfStart1 and dfStart2 are left as they are.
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
    public partial class Wisplandetail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // When dfEnd1 is empty or shows the minimum-date text, dfEnd1 becomes the date one
                // month ago and dfEnd2 becomes today, while dfStart1 and dfStart2 are not touched.
                if (dfEnd1.Text == "0001-01-01" || dfEnd1.Text == "")
                {
                    this.dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                    this.dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

            }
        }

        #region 加工进度数据

        /// <summary>
        /// Store read handler for pgdinfo: each read binds a fresh table, and any exception from
        /// parsing or the query is caught, leaving the store unbound.
        /// </summary>
        protected void initprocess(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                Ext.Net.Store store = this.pgdinfo.GetStore();
                DataTable dt = GetloadData();
                store.DataSource = dt; 
                store.DataBind();
            }
            catch (Exception)
            {
            }
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// All four fields are parsed and formatted the same way. A field at DateTime.MinValue
        /// becomes an empty string, while empty or unreadable text makes DateTime.Parse throw,
        /// which initprocess catches and Excel does not.
        /// </summary>
        private DataTable GetloadData()
        {

            DateTime sjone = DateTime.Parse(this.dfStart1.Text);
            string kssj1 = sjone.ToString("yyyy-MM-dd");
            if (kssj1 == "0001-01-01") { kssj1 = ""; }

            DateTime sjtwo = DateTime.Parse(this.dfStart2.Text);
            string kssj2 = sjtwo.ToString("yyyy-MM-dd");
            if (kssj2 == "0001-01-01") { kssj2 = ""; }


            DateTime sjthree = DateTime.Parse(this.dfEnd1.Text);
            string jssj1 = sjthree.ToString("yyyy-MM-dd");
            if (jssj1 == "0001-01-01") { jssj1 = ""; }

            DateTime sjfour= DateTime.Parse(this.dfEnd2.Text);
            string jssj2 =sjfour.ToString("yyyy-MM-dd");
            if (jssj2 == "0001-01-01") { jssj2 = ""; }

            bllpgdbg _bll = new bllpgdbg();
            // Argument order is dfStart1, dfStart2, dfEnd1, dfEnd2, so reordering the fields or
            // the parameters silently swaps the filters.
            DataTable tab = _bll.Getwisplanquery(kssj1, kssj2, jssj1, jssj2);
            return tab;
        }
        #endregion
        #region excel导出

        /// <summary>
        /// Exports the same rows as the grid into 12 columns, indexes 0 to 11, with headers in row
        /// 0 and table row i in sheet row i+1, every value written as text.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = GetloadData();
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("加工进度");
            IRow rowGet = sheet1.CreateRow(0);
            ICell cell;
            cell = rowGet.CreateCell(0);
            cell.SetCellValue("计划单号");
            cell = rowGet.CreateCell(1);
            cell.SetCellValue("订单编号");
            cell = rowGet.CreateCell(2);
            cell.SetCellValue("产品编号");

            cell = rowGet.CreateCell(3);
            cell.SetCellValue("产品名称");
            cell = rowGet.CreateCell(4);
            cell.SetCellValue("计划数量");

            cell = rowGet.CreateCell(5);
            cell.SetCellValue("计划完工");
            cell = rowGet.CreateCell(6);
            cell.SetCellValue("下达日期");

            cell = rowGet.CreateCell(7);
            cell.SetCellValue("下达人员");
            cell = rowGet.CreateCell(8);
            cell.SetCellValue("总派工数");
            cell = rowGet.CreateCell(9);
            cell.SetCellValue("完工数");
            cell = rowGet.CreateCell(10);
            cell.SetCellValue("未完工");
            cell = rowGet.CreateCell(11);
            cell.SetCellValue("完工率");

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                rowGet = sheet1.CreateRow(i + 1);
                cell = rowGet.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                cell = rowGet.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["xs_code"].ToString());
                cell = rowGet.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["jh_material_id"].ToString());


                cell = rowGet.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["jh_material_name"].ToString());
                cell = rowGet.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["pplan_num"].ToString());

                cell = rowGet.CreateCell(5);
                // Split(' ')[0] keeps only the text before the first space, which drops a time
                // part from a date-time string: "A B" gives "A", text with no space is kept whole
                // and an empty value stays empty.
                cell.SetCellValue(dt.Rows[i]["pp_complete"].ToString().Split(' ')[0]);
                cell = rowGet.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["releasedate"].ToString().Split(' ')[0]);

                cell = rowGet.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["releaseusername"].ToString());
                cell = rowGet.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["pg_num"].ToString());

                cell = rowGet.CreateCell(9);
                cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cell = rowGet.CreateCell(10);
                cell.SetCellValue(dt.Rows[i]["to_done_num"].ToString());

                cell = rowGet.CreateCell(11);
                cell.SetCellValue(dt.Rows[i]["complete_rate"].ToString());
            }

            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            hssfworkbook.Write(ms);
            // The file name is the report title plus an underscore and today's date in yyyy-MM-dd,
            // URL-encoded as UTF-8 for the Chinese characters.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls",//名称可以自定义
           HttpUtility.UrlEncode("加工进度表_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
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
