/*
 * Serves an employee-performance report page with two grids, gpTask and gpTaskSubmit, both
 * filtered by one shared date range and by the employee id held in the hidden bg_user_id field. A
 * full page load fills in a default date range only when the start field is blank. After that,
 * each grid's store read handler calls its own private query method. The Excel export calls the
 * same methods and picks which grid to export from the hidden status field, which must hold a grid
 * id when the export runs. That choice also sets the column layout and the file title suffix.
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
    public partial class Wispersonment : PageBase
    {

        ALSAREL.Core.Bussiness.bllpgdbg _bllpgdbg = new bllpgdbg();
        ALSAREL.Core.Bussiness.bllOrganization _bllorganization = new bllOrganization();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests such as store reads skip the defaults, so posted filter values
            // survive.
            if (!X.IsAjaxRequest)
            {

                // Defaults apply only when dfEnd1 is blank or shows 0001-01-01, giving ten days
                // ago through today. dfEnd2 is reset only together with dfEnd1, so a kept start
                // date also keeps its end date.
                if (dfEnd1.Text == "0001-01-01" || dfEnd1.Text == "")
                {
                    dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));
                }


            }
        }


        /// <summary>
        /// Store read handler for gpTask. Any exception, such as DateTime.Parse failing on empty
        /// date text, is caught and discarded, and the store is then not rebound.
        /// </summary>
        protected void getpersonment(object sender, StoreReadDataEventArgs e)
        {

            try
            {


                DataTable loaddata1 = GetloadDatapersonment();


                Store store2 = this.gpTask.GetStore();
                store2.DataSource = loaddata1;
                store2.DataBind();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same pattern for gpTaskSubmit, using GetloadDatapersontotal.
        /// </summary>
        protected void getpersontotal(object sender, StoreReadDataEventArgs e)
        {

            try
            {


                DataTable loaddata1 = GetloadDatapersontotal();


                Store store2 = this.gpTaskSubmit.GetStore();
                store2.DataSource = loaddata1;
                store2.DataBind();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds the Getwispersonment arguments. Each date is parsed and reformatted as
        /// yyyy-MM-dd, and a value equal to DateTime.MinValue, which formats as 0001-01-01, is sent
        /// as an empty string. Empty date text makes DateTime.Parse throw FormatException to the
        /// caller.
        /// </summary>
        private DataTable GetloadDatapersonment()
        {
            string begindate1 = "";
            string enddate1 = "";
            DateTime begin1 = DateTime.Parse(dfEnd1.Text);
            begindate1 = begin1.ToString("yyyy-MM-dd");
            if (begindate1 == "0001-01-01")
            {
                begindate1 = "";
            }

            DateTime end1 = DateTime.Parse(dfEnd2.Text);
            enddate1 = end1.ToString("yyyy-MM-dd");
            if (enddate1 == "0001-01-01")
            {
                enddate1 = "";
            }

            // The employee filter is the hidden bg_user_id value, not the visible bg_user text
            // field, and it is passed as is even when blank.
            string user = bg_user_id.Text;

            bllpgdbg _bllpgdbg = new bllpgdbg();

            DataTable dt = _bllpgdbg.Getwispersonment(begindate1, enddate1, user);
            return dt;
        }

        /// <summary>
        /// Reads the same fields as GetloadDatapersonment and differs only in calling
        /// Getwispersontotal, so both grids always share the dates and the employee.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {
            string begindate1 = "";
            string enddate1 = "";

            DateTime begin1 = DateTime.Parse(this.dfEnd1.Text);
            begindate1 = begin1.ToString("yyyy-MM-dd");

            if (begindate1 == "0001-01-01")
            {
                begindate1 = "";
            }

            DateTime end1 = DateTime.Parse(this.dfEnd2.Text);
            enddate1 = end1.ToString("yyyy-MM-dd");



            if (enddate1 == "0001-01-01")
            {
                enddate1 = "";
            }

            string user = bg_user_id.Text;

            bllpgdbg _bllpgdbg = new bllpgdbg();

            DataTable dt = _bllpgdbg.Getwispersontotal(begindate1, enddate1, user);
            return dt;
        }

        /// <summary>
        /// 导出当前表格数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Excel(Object sender, EventArgs e)
        {
            // Exports one of the two grids as .xls, re-running its query method with the current
            // filters. The header row is created before the switch, and each case fills it and
            // writes the data rows.
            DataTable dt = new DataTable();
            // A null status.Value makes ToString throw before any output is written.
            string lktype = status.Value.ToString();
            string title = "员工业绩表";

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            // The sheet name is fixed; only the file name carries the -按明细 or -按派工单 suffix.
            ISheet ssheet = hssfworkbook.CreateSheet("员工业绩");
            IRow rowheader = ssheet.CreateRow(0);



            // Only the exact values gpTask and gpTaskSubmit match. Any other value skips both
            // cases, so the download holds a sheet whose header row has no cells, named with the
            // bare title.
            switch (lktype)
            {
                case "gpTask":

                    dt = GetloadDatapersonment();
                    title = title + "-按明细";


                    // Detail layout: 23 headers in columns 0–22. The header variables are named
                    // cel11 here and cell in the next case because all switch sections share one
                    // declaration scope, while each loop's cel lives in its own block.
                    ICell cel11 = rowheader.CreateCell(0); cel11.SetCellValue("员工编号"); cel11 = rowheader.CreateCell(1); cel11.SetCellValue("员工姓名"); cel11 = rowheader.CreateCell(2); cel11.SetCellValue("计划单号"); cel11 = rowheader.CreateCell(3); cel11.SetCellValue("报工单号");
                    cel11 = rowheader.CreateCell(4); cel11.SetCellValue("加工部门"); cel11 = rowheader.CreateCell(5); cel11.SetCellValue("零件编号"); cel11 = rowheader.CreateCell(6); cel11.SetCellValue("零件名称"); cel11 = rowheader.CreateCell(7); cel11.SetCellValue("工序号");
                    cel11 = rowheader.CreateCell(8); cel11.SetCellValue("工序名称"); cel11 = rowheader.CreateCell(9); cel11.SetCellValue("单件工时"); cel11 = rowheader.CreateCell(10); cel11.SetCellValue("工时单位"); cel11 = rowheader.CreateCell(11); cel11.SetCellValue("总工时");
                    cel11 = rowheader.CreateCell(12); cel11.SetCellValue("合格工时"); cel11 = rowheader.CreateCell(13); cel11.SetCellValue("有效工时"); cel11 = rowheader.CreateCell(14); cel11.SetCellValue("报工数量"); cel11 = rowheader.CreateCell(15); cel11.SetCellValue("合格数");
                    cel11 = rowheader.CreateCell(16); cel11.SetCellValue("合格率"); cel11 = rowheader.CreateCell(17); cel11.SetCellValue("工废数"); cel11 = rowheader.CreateCell(18); cel11.SetCellValue("工废百分比");
                    cel11 = rowheader.CreateCell(19); cel11.SetCellValue("料废数"); cel11 = rowheader.CreateCell(20); cel11.SetCellValue("料废百分比"); cel11 = rowheader.CreateCell(21); cel11.SetCellValue("返修数"); cel11 = rowheader.CreateCell(22); cel11.SetCellValue("返修百分比");
                    
                    



                    // Result row i goes to sheet row i + 1 under the header. Cells follow the
                    // header order, e.g. column 16 (合格率) takes good_rate. Values are written as
                    // text, and a missing column throws ArgumentException.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        IRow row = ssheet.CreateRow(i + 1);

                        ICell cel = row.CreateCell(0); cel.SetCellValue(dt.Rows[i]["bg_usernum"].ToString());
                        cel = row.CreateCell(1); cel.SetCellValue(dt.Rows[i]["bg_username"].ToString()); cel = row.CreateCell(2); cel.SetCellValue(dt.Rows[i]["pplan_code"].ToString()); cel = row.CreateCell(3); cel.SetCellValue(dt.Rows[i]["bg_code"].ToString()); 
                        cel = row.CreateCell(4); cel.SetCellValue(dt.Rows[i]["dept_name"].ToString()); cel = row.CreateCell(5); cel.SetCellValue(dt.Rows[i]["pg_material_id"].ToString()); cel = row.CreateCell(6); cel.SetCellValue(dt.Rows[i]["pg_material_name"].ToString()); cel = row.CreateCell(7); cel.SetCellValue(dt.Rows[i]["process_code"].ToString());
                        cel = row.CreateCell(8); cel.SetCellValue(dt.Rows[i]["process_name"].ToString()); cel = row.CreateCell(9); cel.SetCellValue(dt.Rows[i]["hour"].ToString()); cel = row.CreateCell(10); cel.SetCellValue(dt.Rows[i]["hourunit"].ToString()); cel = row.CreateCell(11); cel.SetCellValue(dt.Rows[i]["bg_hour"].ToString());
                        cel = row.CreateCell(12); cel.SetCellValue(dt.Rows[i]["good_hour"].ToString()); cel = row.CreateCell(13); cel.SetCellValue(dt.Rows[i]["effective_hour"].ToString()); cel = row.CreateCell(14); cel.SetCellValue(dt.Rows[i]["bg_num"].ToString()); cel = row.CreateCell(15); cel.SetCellValue(dt.Rows[i]["good_num"].ToString());
                        cel = row.CreateCell(16); cel.SetCellValue(dt.Rows[i]["good_rate"].ToString()); cel = row.CreateCell(17); cel.SetCellValue(dt.Rows[i]["process_dust"].ToString()); cel = row.CreateCell(18); cel.SetCellValue(dt.Rows[i]["process_dust_rate"].ToString());
                        cel = row.CreateCell(19); cel.SetCellValue(dt.Rows[i]["material_dust"].ToString()); cel = row.CreateCell(20); cel.SetCellValue(dt.Rows[i]["material_dust_rate"].ToString()); cel = row.CreateCell(21); cel.SetCellValue(dt.Rows[i]["fix_num"].ToString());
                        cel = row.CreateCell(22); cel.SetCellValue(dt.Rows[i]["fix_rate"].ToString());
                      

                    }

                    break;
                case "gpTaskSubmit":

                    dt = GetloadDatapersontotal();
                    title = title + "-按派工单";


                    // Second layout: 21 headers in columns 0–20, without the plan and report
                    // codes, and listing the counts 合格数 through 返修数 before the four rates.
                    ICell cell = rowheader.CreateCell(0); cell.SetCellValue("员工编号"); cell = rowheader.CreateCell(1); cell.SetCellValue("员工姓名"); cell = rowheader.CreateCell(2); cell.SetCellValue("加工部门"); cell = rowheader.CreateCell(3); cell.SetCellValue("产品编号");
                    cell = rowheader.CreateCell(4); cell.SetCellValue("产品名称"); cell = rowheader.CreateCell(5); cell.SetCellValue("工序号"); cell = rowheader.CreateCell(6); cell.SetCellValue("工序名称"); cell = rowheader.CreateCell(7); cell.SetCellValue("单件工时");
                    cell = rowheader.CreateCell(8); cell.SetCellValue("工时单位"); cell = rowheader.CreateCell(9); cell.SetCellValue("实际总工时"); cell = rowheader.CreateCell(10); cell.SetCellValue("合格工时"); cell = rowheader.CreateCell(11); cell.SetCellValue("有效工时");
                    cell = rowheader.CreateCell(12); cell.SetCellValue("报工数量"); cell = rowheader.CreateCell(13); cell.SetCellValue("合格数"); cell = rowheader.CreateCell(14); cell.SetCellValue("工废数"); cell = rowheader.CreateCell(15); cell.SetCellValue("料废数"); 
                    cell = rowheader.CreateCell(16); cell.SetCellValue("返修数"); cell = rowheader.CreateCell(17); cell.SetCellValue("合格率"); cell = rowheader.CreateCell(18); cell.SetCellValue("工废率"); 
                    cell = rowheader.CreateCell(19); cell.SetCellValue("料废率"); cell = rowheader.CreateCell(20); cell.SetCellValue("返修率");





                    // The cell order differs from the detail case, e.g. fix_num sits in column 16
                    // and good_rate in 17, so headers and data must be edited together.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        IRow row = ssheet.CreateRow(i + 1);

                        ICell cel = row.CreateCell(0); cel.SetCellValue(dt.Rows[i]["bg_usernum"].ToString());
                        cel = row.CreateCell(1); cel.SetCellValue(dt.Rows[i]["bg_username"].ToString()); cel = row.CreateCell(2); cel.SetCellValue(dt.Rows[i]["dept_name"].ToString()); cel = row.CreateCell(3); cel.SetCellValue(dt.Rows[i]["pg_material_id"].ToString()); 
                        cel = row.CreateCell(4); cel.SetCellValue(dt.Rows[i]["pg_material_name"].ToString()); cel = row.CreateCell(5); cel.SetCellValue(dt.Rows[i]["process_code"].ToString()); cel = row.CreateCell(6); cel.SetCellValue(dt.Rows[i]["process_name"].ToString()); cel = row.CreateCell(7); cel.SetCellValue(dt.Rows[i]["hour"].ToString());
                        cel = row.CreateCell(8); cel.SetCellValue(dt.Rows[i]["hourunit"].ToString()); cel = row.CreateCell(9); cel.SetCellValue(dt.Rows[i]["bg_hour"].ToString()); cel = row.CreateCell(10); cel.SetCellValue(dt.Rows[i]["good_hour"].ToString()); cel = row.CreateCell(11); cel.SetCellValue(dt.Rows[i]["effective_hour"].ToString());
                        cel = row.CreateCell(12); cel.SetCellValue(dt.Rows[i]["bg_num"].ToString()); cel = row.CreateCell(13); cel.SetCellValue(dt.Rows[i]["good_num"].ToString()); cel = row.CreateCell(14); cel.SetCellValue(dt.Rows[i]["process_dust"].ToString()); cel = row.CreateCell(15); cel.SetCellValue(dt.Rows[i]["material_dust"].ToString());
                        cel = row.CreateCell(16); cel.SetCellValue(dt.Rows[i]["fix_num"].ToString()); cel = row.CreateCell(17); cel.SetCellValue(dt.Rows[i]["good_rate"].ToString()); cel = row.CreateCell(18); cel.SetCellValue(dt.Rows[i]["process_dust_rate"].ToString());
                        cel = row.CreateCell(19); cel.SetCellValue(dt.Rows[i]["material_dust_rate"].ToString()); cel = row.CreateCell(20); cel.SetCellValue(dt.Rows[i]["fix_rate"].ToString()); 


                    }

                    break;

            }


            // The workbook is serialized in memory and sent as an attachment. UrlEncode with UTF-8
            // keeps the Chinese file name ASCII-safe; the name joins the title and its suffix, an
            // underscore and today's date as yyyy-MM-dd, plus .xls.
            MemoryStream stream = new MemoryStream();
            hssfworkbook.Write(stream);
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode(title + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            Response.End();
            hssfworkbook = null;
            stream.Close();
            stream.Dispose();
        }

    }
}
