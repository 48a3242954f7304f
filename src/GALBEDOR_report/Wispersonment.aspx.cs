/*
 * Serves an employee performance report page with two grids, one of detail rows and one of totals,
 * both filtered by the same date range and a user id held in a hidden field. On a full, non-Ajax
 * load the page fills in a default date range. After that, each grid's store read event calls a
 * loader. The loader parses the two date fields, blanks the minimum-date text and asks bllpgdbg
 * for a DataTable. The Excel handler reuses those same loaders, picking one by the status hidden
 * field, writes the rows into an NPOI HSSF workbook and streams it to the client as an .xls
 * attachment.
 */
using System;
using System.IO;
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

namespace ALSAREL.Site.GALBEDOR_report
{
    public partial class Wispersonment : System.Web.UI.Page
    {
        bllpgdbg _bllpgdbg = new bllpgdbg();
        bllOrganization _bllorganization = new bllOrganization();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Ext.Net Ajax requests skip this block, so defaults are applied only on a full page
            // load and never overwrite dates the user picked before a store reload.
            if (!X.IsAjaxRequest)
            {
                // Only dfEnd1 is tested; when it is empty or shows the minimum-date text, both
                // fields are reset to a range ending today and starting ten days earlier, written
                // as yyyy-MM-dd text so the loaders can parse them back.
                if (dfEnd1.Text == "0001-01-01" || dfEnd1.Text == "")
                {
                    this.dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    this.dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));
                }                
            }
        }

        #region 员工业绩数据

        /// <summary>
        /// Store read handler for the detail grid gpTask: each read fetches a fresh table through
        /// GetloadDatapersonment and binds it as the store's data source; any exception from
        /// parsing or the query is caught here, so the store is simply not rebound.
        /// </summary>
        protected void getpersonment(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt =GetloadDatapersonment();
                Ext.Net.Store store = this.gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Counterpart of getpersonment for the totals grid gpTaskSubmit, using
        /// GetloadDatapersontotal with identical filters.
        /// </summary>
        protected void getpersontotal(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersontotal();
                Ext.Net.Store store = this.gpTaskSubmit.GetStore();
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
        /// Turns the two date fields into yyyy-MM-dd strings and passes them with the hidden user
        /// id to bllpgdbg.Getwispersonment; both the store read and the Excel export call it, so
        /// the grid and the file see the same filters.
        /// </summary>
        private DataTable GetloadDatapersonment()
        {

            // DateTime.Parse throws FormatException on empty or unreadable text, so a blank field
            // fails here instead of reaching the sentinel check below.
            DateTime sjone = DateTime.Parse(this.dfEnd1.Text);
            string kssj1 = sjone.ToString("yyyy-MM-dd");
            // A field holding DateTime.MinValue formats as 0001-01-01; that text is replaced by an
            // empty string before it is handed to the business layer.
            if (kssj1 == "0001-01-01") { kssj1 = ""; }
            DateTime sjtwo = DateTime.Parse(this.dfEnd2.Text);
            string kssj2 = sjtwo.ToString("yyyy-MM-dd");
            if (kssj2 == "0001-01-01") { kssj2 = ""; }
            // The hidden field's text is passed unchanged, so an empty user id reaches the query
            // as an empty string.
            string userid = bg_user_id.Text;
            bllpgdbg _bll = new bllpgdbg();
            DataTable tab = _bll.Getwispersonment(kssj1, kssj2, userid);
            return tab;
        }
        /// <summary>
        /// Builds exactly the same filters as GetloadDatapersonment and differs only in calling
        /// Getwispersontotal, so any change to date or user handling has to be made in both
        /// loaders.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {

            DateTime sjone = DateTime.Parse(this.dfEnd1.Text);
            string kssj1 = sjone.ToString("yyyy-MM-dd");
            if (kssj1 == "0001-01-01") { kssj1 = ""; }
            DateTime sjtwo = DateTime.Parse(this.dfEnd2.Text);
            string kssj2 = sjtwo.ToString("yyyy-MM-dd");
            if (kssj2 == "0001-01-01") { kssj2 = ""; }
            string userid = bg_user_id.Text;
            bllpgdbg _bll = new bllpgdbg();
            DataTable tab = _bll.Getwispersontotal(kssj1, kssj2, userid);
            return tab;
        }

        #endregion
        #region excel导出

        /// <summary>
        /// Exports whichever grid the status hidden field names: gpTask gives the detail sheet and
        /// gpTaskSubmit the totals sheet. Any other value leaves only an empty row 0, which is
        /// still sent as a file carrying just the base title.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt=new DataTable();
            // The value is matched exactly against the grid ids in the switch below, so it must
            // read gpTask or gpTaskSubmit to produce data.
            string value=this.status.Value.ToString();
            string filename="员工业绩表";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("员工业绩");
            // Row 0 holds the headers, and table row i goes to sheet row i+1, so a table of 3 rows
            // fills sheet rows 0 through 3.
            IRow rowGet = sheet1.CreateRow(0);
            MemoryStream ms;
            ICell cell;
            switch (value)
            {
                // Detail layout has 23 columns, indexes 0 to 22. The header at index n must match
                // the data column written at index n in the loop, with each count followed
                // directly by its rate.
                case "gpTask":
                     dt = GetloadDatapersonment();
                     filename = filename + "-按明细";
                     cell = rowGet.CreateCell(0);
                     cell.SetCellValue("员工编号");
                     cell = rowGet.CreateCell(1);
                     cell.SetCellValue("员工姓名");
                     cell = rowGet.CreateCell(2);
                     cell.SetCellValue("计划单号");

                     cell = rowGet.CreateCell(3);
                     cell.SetCellValue("报工单号");
                     cell = rowGet.CreateCell(4);
                     cell.SetCellValue("加工部门");

                     cell = rowGet.CreateCell(5);
                     cell.SetCellValue("零件编号");
                     cell = rowGet.CreateCell(6);
                     cell.SetCellValue("零件名称");

                     cell = rowGet.CreateCell(7);
                     cell.SetCellValue("工序号");
                     cell = rowGet.CreateCell(8);
                     cell.SetCellValue("工序名称");
                     cell = rowGet.CreateCell(9);
                     cell.SetCellValue("单件工时");
                    cell = rowGet.CreateCell(10);
                    cell.SetCellValue("工时单位");
                    cell = rowGet.CreateCell(11);
                    cell.SetCellValue("总工时");
                    cell = rowGet.CreateCell(12);
                    cell.SetCellValue("合格工时");
                    cell = rowGet.CreateCell(13);
                    cell.SetCellValue("有效工时");
                    cell = rowGet.CreateCell(14);
                    cell.SetCellValue("报工数量");
                    cell = rowGet.CreateCell(15);
                    cell.SetCellValue("合格数");
                     cell = rowGet.CreateCell(16);
                     cell.SetCellValue("合格率");

                     cell = rowGet.CreateCell(17);
                     cell.SetCellValue("工废数");
                     cell = rowGet.CreateCell(18);
                     cell.SetCellValue("工废百分比");

                     cell = rowGet.CreateCell(19);
                     cell.SetCellValue("料废数");
                     cell = rowGet.CreateCell(20);
                     cell.SetCellValue("料废百分比");

                     cell = rowGet.CreateCell(21);
                     cell.SetCellValue("返修数");
                     cell = rowGet.CreateCell(22);
                     cell.SetCellValue("返修百分比");
                    // Every value goes through ToString into SetCellValue(string), so numbers and
                    // rates land as text cells and a DBNull value gives an empty cell.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        rowGet = sheet1.CreateRow(i + 1);
                        cell = rowGet.CreateCell(0);
                        // Column names are looked up by string; a name absent from the returned
                        // table makes the DataRow indexer throw ArgumentException.
                        cell.SetCellValue(dt.Rows[i]["bg_usernum"].ToString()); 
                        cell = rowGet.CreateCell(1);
                        cell.SetCellValue(dt.Rows[i]["bg_username"].ToString());                       
                       
                        cell = rowGet.CreateCell(2);
                        cell.SetCellValue(dt.Rows[i]["pplan_code"].ToString());
                        cell = rowGet.CreateCell(3);
                        cell.SetCellValue(dt.Rows[i]["bg_code"].ToString());

                        cell = rowGet.CreateCell(4);
                        cell.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                        cell = rowGet.CreateCell(5);
                        cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());

                        cell = rowGet.CreateCell(6);
                        cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                        cell = rowGet.CreateCell(7);
                        cell.SetCellValue(dt.Rows[i]["process_code"].ToString());

                        cell = rowGet.CreateCell(8);
                        cell.SetCellValue(dt.Rows[i]["process_name"].ToString());
                        cell = rowGet.CreateCell(9);
                        cell.SetCellValue(dt.Rows[i]["hour"].ToString());

                        cell = rowGet.CreateCell(10);
                        cell.SetCellValue(dt.Rows[i]["hourunit"].ToString());
                        cell = rowGet.CreateCell(11);
                        cell.SetCellValue(dt.Rows[i]["bg_hour"].ToString());

                        cell = rowGet.CreateCell(12);
                        cell.SetCellValue(dt.Rows[i]["good_hour"].ToString());
                        cell = rowGet.CreateCell(13);
                        cell.SetCellValue(dt.Rows[i]["effective_hour"].ToString());

                        cell = rowGet.CreateCell(14);
                        cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                        cell = rowGet.CreateCell(15);
                        cell.SetCellValue(dt.Rows[i]["good_num"].ToString());

                        cell = rowGet.CreateCell(16);
                        cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());
                        cell = rowGet.CreateCell(17);
                        cell.SetCellValue(dt.Rows[i]["process_dust"].ToString());

                        cell = rowGet.CreateCell(18);
                        cell.SetCellValue(dt.Rows[i]["process_dust_rate"].ToString());
                        cell = rowGet.CreateCell(19);
                        cell.SetCellValue(dt.Rows[i]["material_dust"].ToString());

                        cell = rowGet.CreateCell(20);
                        cell.SetCellValue(dt.Rows[i]["material_dust_rate"].ToString());
                        cell = rowGet.CreateCell(21);
                        cell.SetCellValue(dt.Rows[i]["fix_num"].ToString());
                        cell = rowGet.CreateCell(22);
                        cell.SetCellValue(dt.Rows[i]["fix_rate"].ToString());
                    }                       
              
                    break;
                // Totals layout has 21 columns, indexes 0 to 20. It has no plan or report code
                // columns, and it places all counts at indexes 12 to 16 before all rates at
                // indexes 17 to 20.
                case "gpTaskSubmit":
                    dt = GetloadDatapersontotal();
                     filename = filename + "-按派工单";
                    cell = rowGet.CreateCell(0);
                    cell.SetCellValue("员工编号");
                    cell = rowGet.CreateCell(1);
                    cell.SetCellValue("员工姓名");
                    cell = rowGet.CreateCell(2);
                    cell.SetCellValue("加工部门");
                    cell = rowGet.CreateCell(3);
                    cell.SetCellValue("产品编号");
                    cell = rowGet.CreateCell(4);
                    cell.SetCellValue("产品名称");

                    cell = rowGet.CreateCell(5);
                    cell.SetCellValue("工序号");
                    cell = rowGet.CreateCell(6);
                    cell.SetCellValue("工序名称");
                    cell = rowGet.CreateCell(7);
                    cell.SetCellValue("单件工时");
                    cell = rowGet.CreateCell(8);
                    cell.SetCellValue("工时单位");
                    cell = rowGet.CreateCell(9);
                    cell.SetCellValue("实际总工时");
                    cell = rowGet.CreateCell(10);
                    cell.SetCellValue("合格工时");
                    cell = rowGet.CreateCell(11);
                    cell.SetCellValue("有效工时");
                    cell = rowGet.CreateCell(12);
                    cell.SetCellValue("报工数量");
                    cell = rowGet.CreateCell(13);
                    cell.SetCellValue("合格数");
                    cell = rowGet.CreateCell(14);
                    cell.SetCellValue("工废数");
                    cell = rowGet.CreateCell(15);
                    cell.SetCellValue("料废数");
                    cell = rowGet.CreateCell(16);
                    cell.SetCellValue("返修数");
                    cell = rowGet.CreateCell(17);
                    cell.SetCellValue("合格率");
                    cell = rowGet.CreateCell(18);
                    cell.SetCellValue("工废率");
                    cell = rowGet.CreateCell(19);
                    cell.SetCellValue("料废率");
                    cell = rowGet.CreateCell(20);
                    cell.SetCellValue("返修率");

                    // Same row mapping as the detail case: table row i lands in sheet row i+1,
                    // with values written as text.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        rowGet = sheet1.CreateRow(i + 1);
                        cell = rowGet.CreateCell(0);
                        cell.SetCellValue(dt.Rows[i]["bg_usernum"].ToString());
                        cell = rowGet.CreateCell(1);
                        cell.SetCellValue(dt.Rows[i]["bg_username"].ToString());

                        cell = rowGet.CreateCell(2);
                        cell.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                        cell = rowGet.CreateCell(3);
                        cell.SetCellValue(dt.Rows[i]["pg_material_id"].ToString());

                        cell = rowGet.CreateCell(4);
                        cell.SetCellValue(dt.Rows[i]["pg_material_name"].ToString());
                        cell = rowGet.CreateCell(5);
                        cell.SetCellValue(dt.Rows[i]["process_code"].ToString());

                        cell = rowGet.CreateCell(6);
                        cell.SetCellValue(dt.Rows[i]["process_name"].ToString());
                        cell = rowGet.CreateCell(7);
                        cell.SetCellValue(dt.Rows[i]["hour"].ToString());

                        cell = rowGet.CreateCell(8);
                        cell.SetCellValue(dt.Rows[i]["hourunit"].ToString());
                        cell = rowGet.CreateCell(9);
                        cell.SetCellValue(dt.Rows[i]["bg_hour"].ToString());

                        cell = rowGet.CreateCell(10);
                        cell.SetCellValue(dt.Rows[i]["good_hour"].ToString());
                        cell = rowGet.CreateCell(11);
                        cell.SetCellValue(dt.Rows[i]["effective_hour"].ToString());

                        cell = rowGet.CreateCell(12);
                        cell.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                        cell = rowGet.CreateCell(13);
                        cell.SetCellValue(dt.Rows[i]["good_num"].ToString());

                        cell = rowGet.CreateCell(14);
                        cell.SetCellValue(dt.Rows[i]["process_dust"].ToString());
                        cell = rowGet.CreateCell(15);
                        cell.SetCellValue(dt.Rows[i]["material_dust"].ToString());

                        cell = rowGet.CreateCell(16);
                        cell.SetCellValue(dt.Rows[i]["fix_num"].ToString());
                        cell = rowGet.CreateCell(17);
                        cell.SetCellValue(dt.Rows[i]["good_rate"].ToString());

                        cell = rowGet.CreateCell(18);
                        cell.SetCellValue(dt.Rows[i]["process_dust_rate"].ToString());
                        cell = rowGet.CreateCell(19);
                        cell.SetCellValue(dt.Rows[i]["material_dust_rate"].ToString());

                        cell = rowGet.CreateCell(20);
                        cell.SetCellValue(dt.Rows[i]["fix_rate"].ToString());
                    }  


                    break;
                default: break;
            }
            // The workbook is serialized into memory to get the byte array that BinaryWrite sends.
            ms = new System.IO.MemoryStream();
            hssfworkbook.Write(ms);
            // The name is URL-encoded as UTF-8 so the Chinese title survives in the header, and it
            // is suffixed with an underscore and today's date in yyyy-MM-dd before the .xls
            // extension.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls",//名称可以自定义
           HttpUtility.UrlEncode(filename + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Ending the response here keeps any page markup from being appended after the
            // workbook bytes.
            Response.End();
            hssfworkbook = null;
            ms.Close();
            ms.Dispose();
        }
        #endregion
    }

}
