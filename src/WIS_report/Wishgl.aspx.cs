/*
 * Serves a yield-rate report page with two grids: gpTask lists results filtered by a date range,
 * department and process, and gpTaskSubmit lists results filtered by a date range and department
 * only. A full page load seeds both date ranges and fills both department combos. After that, each
 * grid's store read handler calls its own private query method. That same method also feeds the
 * matching Excel export, so a grid and its download are built from the same filter values, read at
 * the moment of the request.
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
    public partial class Wishgl : PageBase
    {

        /// <summary>
        /// Shared by the read handlers, the combo loaders and GetloadDatapersonment;
        /// GetloadDatapersontotal creates its own instance instead.
        /// </summary>
        ALSAREL.Core.Bussiness.bllpgdbg _bllpgdbg = new bllpgdbg();
        ALSAREL.Core.Bussiness.bllOrganization _bllorganization = new bllOrganization();


        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax requests such as store reads skip this block, so filters a user has changed are
            // not reset to the defaults.
            if (!X.IsAjaxRequest)
            {

                // Both ranges default to one month ago through today, written as yyyy-MM-dd text
                // that the query methods parse back with DateTime.Parse.
                dfEnd1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                dfEnd2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);

                dfEnd3.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddMonths(-1));
                dfEnd4.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);


                //部门信息

                DataTable loadorganizition = _bllorganization.GetOrganizition_1();

                // One DataTable instance feeds both department combos.
                cbxorganization.GetStore().DataSource = loadorganizition;
                cbxorganization.GetStore().DataBind();

                cbxorganization2.GetStore().DataSource = loadorganizition;
                cbxorganization2.GetStore().DataBind();



            }
        }


        /// <summary>
        /// Store read handler for gpTask. Any exception, for example DateTime.Parse failing on
        /// empty date text, is caught and discarded, so the store is simply not rebound.
        /// </summary>
        protected void getprocess(object sender, StoreReadDataEventArgs e)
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
        /// Same pattern for gpTaskSubmit, fed by GetloadDatapersontotal.
        /// </summary>
        protected void getdept(object sender, StoreReadDataEventArgs e)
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
        /// Turns the first grid's filters into Getprocesshgl arguments. Each date is parsed and
        /// reformatted as yyyy-MM-dd. A value that parses to DateTime.MinValue formats as
        /// 0001-01-01 and is sent as an empty string instead. Empty date text makes DateTime.Parse
        /// throw FormatException to the caller.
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

            // The department and process filters are the combos' Text, passed unchanged.
            string dept = cbxorganization.Text.ToString();
            string process = cbxprocessinfo.Text.ToString();

            DataTable dt = _bllpgdbg.Getprocesshgl(begindate1, enddate1, dept, process);
            return dt;
        }

        /// <summary>
        /// Counterpart for gpTaskSubmit, reading dfEnd3, dfEnd4 and cbxorganization2 with the same
        /// date handling; Getdepthgl takes no process filter.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {
            string begindate1 = "";
            string enddate1 = "";

            DateTime begin1 = DateTime.Parse(this.dfEnd3.Text);
            begindate1 = begin1.ToString("yyyy-MM-dd");

            if (begindate1 == "0001-01-01")
            {
                begindate1 = "";
            }

            DateTime end1 = DateTime.Parse(this.dfEnd4.Text);
            enddate1 = end1.ToString("yyyy-MM-dd");



            if (enddate1 == "0001-01-01")
            {
                enddate1 = "";
            }



            //派工部门

            bllpgdbg _bllpgdbg = new bllpgdbg();

            string dept = cbxorganization2.Text.ToString();



            DataTable dt = _bllpgdbg.Getdepthgl(begindate1, enddate1, dept);
            return dt;
        }

        /// <summary>
        /// Load handler for the processinfo store: a row whose process_name is 全部 is inserted at
        /// index 0 so it is listed first, and its other columns are left unset.
        /// </summary>
        protected void processload(object sender, EventArgs e)
        {

            DataTable dt = _bllpgdbg.Getprocess();

            DataRow dr = dt.NewRow();
            dr["process_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);

            processinfo.DataSource = dt;
            processinfo.DataBind();

        }

        /// <summary>
        /// Same as processload for deptinfo, using dept_name, which the Getdept result must
        /// contain.
        /// </summary>
        protected void deptload(object sender, EventArgs e)
        {

            DataTable dt = _bllpgdbg.Getdept();

            DataRow dr = dt.NewRow();
            dr["dept_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);

            deptinfo.DataSource = dt;
            deptinfo.DataBind();
        }
        /// <summary>
        /// Identical to deptload but binds deptinfo1.
        /// </summary>
        protected void deptload1(object sender, EventArgs e)
        {

            DataTable dt = _bllpgdbg.Getdept();

            DataRow dr = dt.NewRow();
            dr["dept_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);

            deptinfo1.DataSource = dt;
            deptinfo1.DataBind();
        }


        /// <summary>
        /// 导出当前表格数据0
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void  Excel_1(Object sender, EventArgs e)
        {
            // Re-runs GetloadDatapersonment rather than reading the grid, so the export reflects
            // the current first-grid filters and throws the same way on empty date text.
            DataTable dt = new DataTable();
            string title = "工序合格率";

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet ssheet = hssfworkbook.CreateSheet(title);
            // Row 0 holds the headers; columns 0–7 must match the field order in the loop below.
            IRow rowheader = ssheet.CreateRow(0);

            dt = GetloadDatapersonment();

            ICell cel = rowheader.CreateCell(0); cel.SetCellValue("工序名称"); 
            cel = rowheader.CreateCell(1); cel.SetCellValue("加工部门"); 
            cel = rowheader.CreateCell(2); cel.SetCellValue("派工数"); 
            cel = rowheader.CreateCell(3); cel.SetCellValue("完工数");
            cel = rowheader.CreateCell(4); cel.SetCellValue("未检数量");
            cel = rowheader.CreateCell(5); cel.SetCellValue("已检数量");
            cel = rowheader.CreateCell(6); cel.SetCellValue("合格数量");
            cel = rowheader.CreateCell(7); cel.SetCellValue("合格率");


            // Result row i goes to sheet row i + 1 below the header, so the first row (i = 0)
            // lands on row 1. Values are written as text via ToString, so counts and rates reach
            // Excel as strings and DBNull becomes an empty string. A missing column name throws
            // ArgumentException.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                IRow row = ssheet.CreateRow(i + 1);
                cel = row.CreateCell(0); cel.SetCellValue(dt.Rows[i]["process_name"].ToString());
                cel = row.CreateCell(1); cel.SetCellValue(dt.Rows[i]["dept_name"].ToString()); 
                cel = row.CreateCell(2); cel.SetCellValue(dt.Rows[i]["pg_num"].ToString()); 
                cel = row.CreateCell(3); cel.SetCellValue(dt.Rows[i]["bg_num"].ToString()); 
                cel = row.CreateCell(4); cel.SetCellValue(dt.Rows[i]["uncheck_num"].ToString()); 
                cel = row.CreateCell(5); cel.SetCellValue(dt.Rows[i]["check_num"].ToString()); 
                cel = row.CreateCell(6); cel.SetCellValue(dt.Rows[i]["good_num"].ToString());
                cel = row.CreateCell(7); cel.SetCellValue(dt.Rows[i]["good_rate"].ToString()); 

             }

            // The workbook is serialized in memory and sent as an attachment.
            // HttpUtility.UrlEncode percent-encodes the Chinese title as UTF-8 so the header stays
            // ASCII; the name is the title, an underscore and today's date as yyyy-MM-dd, plus
            // .xls.
            MemoryStream stream = new MemoryStream();
            hssfworkbook.Write(stream);
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", System.Web.HttpUtility.UrlEncode(title + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            Response.End();
            hssfworkbook = null;
            stream.Close();
            stream.Dispose();
        }

        /// <summary>
        /// 导出当前表格数据1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Excel_2(Object sender, EventArgs e)
        {
            // Same export for gpTaskSubmit via GetloadDatapersontotal: seven columns, department
            // first, with no process column.
            DataTable dt = new DataTable();
            string title = "部门合格率";

            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet ssheet = hssfworkbook.CreateSheet(title);
            IRow rowheader = ssheet.CreateRow(0);

            dt = GetloadDatapersontotal();


            ICell cel = rowheader.CreateCell(0); cel.SetCellValue("加工部门");
            cel = rowheader.CreateCell(1); cel.SetCellValue("派工数");
            cel = rowheader.CreateCell(2); cel.SetCellValue("完工数");
            cel = rowheader.CreateCell(3); cel.SetCellValue("未检数量");
            cel = rowheader.CreateCell(4); cel.SetCellValue("已检数量");
            cel = rowheader.CreateCell(5); cel.SetCellValue("合格数量");
            cel = rowheader.CreateCell(6); cel.SetCellValue("合格率");


            for (int i = 0; i < dt.Rows.Count; i++)
            {
                IRow row = ssheet.CreateRow(i + 1);

                cel = row.CreateCell(0); cel.SetCellValue(dt.Rows[i]["dept_name"].ToString());
                cel = row.CreateCell(1); cel.SetCellValue(dt.Rows[i]["pg_num"].ToString());
                cel = row.CreateCell(2); cel.SetCellValue(dt.Rows[i]["bg_num"].ToString());
                cel = row.CreateCell(3); cel.SetCellValue(dt.Rows[i]["uncheck_num"].ToString());
                cel = row.CreateCell(4); cel.SetCellValue(dt.Rows[i]["check_num"].ToString());
                cel = row.CreateCell(5); cel.SetCellValue(dt.Rows[i]["good_num"].ToString());
                cel = row.CreateCell(6); cel.SetCellValue(dt.Rows[i]["good_rate"].ToString());

            }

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
