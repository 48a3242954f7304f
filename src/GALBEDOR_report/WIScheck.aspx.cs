/*
 * Backs a two-tab quality-inspection report and its Excel download. Both tabs filter on the same
 * two date fields and the bg_user_id hidden value. The gpTask store reads through
 * GetloadDatapersonment and bllpgdbg.Getwischeck, and the gpTaskSubmit store reads through
 * GetloadDatapersontotal and Getwischeckng. Excel uses the status hidden field to choose which of
 * those two queries to rerun and which column layout to write, then sends an .xls file. The switch
 * matches only "gpTask" and "gpTaskSubmit", so status must hold one of those grid ids for any data
 * to be exported.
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
    public partial class WIScheck : System.Web.UI.Page
    {
         protected void Page_Load(object sender, EventArgs e)
        {
            // Only full page loads set defaults. Ajax store reads keep the field values that were
            // posted.
            if (!X.IsAjaxRequest)
            {
                // This check tests the end field. When the end field is empty or 0001-01-01, both
                // bounds are reset to the ten days ending today, which replaces any start date
                // already in place.
                if (dfStart2.Text == "0001-01-01" || dfStart2.Text == "")
                {
                    dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-10));
                }
            }
        }
        /// <summary>
        /// Store read handler for the gpTask grid. It reruns the inspection query with the current
        /// filter and replaces all of the store's data.
        /// </summary>
        protected void getpersonment(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersonment();

                Store store = this.gpTask.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Works the same way for gpTaskSubmit but uses the second query. Its rows carry the
        /// ng_type_name, ng_reason and ng_num columns that the export reads.
        /// </summary>
        protected void getpersontotal(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                DataTable dt = GetloadDatapersontotal();

                Store store = this.gpTaskSubmit.GetStore();
                store.DataSource = dt;
                store.DataBind();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Turns the two date fields into yyyy-MM-dd strings, with 0001-01-01 mapped to "", and
        /// passes them with the user id to Getwischeck. DateTime.Parse throws on text that is not a
        /// date, such as an empty field.
        /// </summary>
        private DataTable GetloadDatapersonment()
        {
            DateTime dtsrart = DateTime.Parse(this.dfStart1.Text);
            string startdate = dtsrart.ToString("yyyy-MM-dd");
            if (startdate == "0001-01-01")
            {
                startdate = "";
            }
            DateTime dtend = DateTime.Parse(this.dfStart2.Text);
            string enddate = dtend.ToString("yyyy-MM-dd");
            if (enddate == "0001-01-01")
            {
                enddate = "";
            }
            // The id comes from the bg_user_id hidden field, not the visible bg_user text box. It
            // is sent to the query exactly as it is.
            string bg_userid = this.bg_user_id.Text;
            bllpgdbg _bllpgdbg = new bllpgdbg();
            DataTable dt = _bllpgdbg.Getwischeck(startdate, enddate, bg_userid);
            return dt;
        }
        /// <summary>
        /// Handles the filter exactly like GetloadDatapersonment and differs only in the business
        /// call. A change to how the dates or the user id are read has to be made in both methods.
        /// </summary>
        private DataTable GetloadDatapersontotal()
        {
            DateTime dtsrart = DateTime.Parse(this.dfStart1.Text);
            string startdate = dtsrart.ToString("yyyy-MM-dd");
            if (startdate == "0001-01-01")
            {
                startdate = "";
            }
            DateTime dtend = DateTime.Parse(this.dfStart2.Text);
            string enddate = dtend.ToString("yyyy-MM-dd");
            if (enddate == "0001-01-01")
            {
                enddate = "";
            }
            string bg_userid = this.bg_user_id.Text;
            bllpgdbg _bllpgdbg = new bllpgdbg();
            DataTable dt = _bllpgdbg.Getwischeckng(startdate, enddate, bg_userid);
            return dt;
        }
        //导出
        public void Excel(object sender, EventArgs e)
        {
            DataTable dataList = new DataTable();
            // status chooses the export layout. Any value other than the two cases leaves dataList
            // empty, and the file then has only an empty row 0 and the base name.
            string status = this.status.Value.ToString();
            // Only the second case adds a suffix to this base name. The first export keeps it
            // unchanged.
            string name = "质检结果表";
            NPOI.HSSF.UserModel.HSSFWorkbook hssfworkbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            // The sheet name stays the same for both layouts.
            NPOI.SS.UserModel.ISheet sheet = hssfworkbook.CreateSheet("员工业绩");
            NPOI.SS.UserModel.IRow headerRow = sheet.CreateRow(0);
            switch (status)
            {
                // Inspection-result layout with 21 columns. It holds the reported, good,
                // process-scrap, material-scrap and repair counts, each with its rate exactly as
                // the query returns it, and the page does no arithmetic on them.
                case "gpTask":
                    dataList = GetloadDatapersonment();
                    headerRow.CreateCell(0).SetCellValue("报工单号");
                    headerRow.CreateCell(1).SetCellValue("质检人员");
                    headerRow.CreateCell(2).SetCellValue("质检时间");
                    headerRow.CreateCell(3).SetCellValue("零件编号");
                    headerRow.CreateCell(4).SetCellValue("零件名称");
                    headerRow.CreateCell(5).SetCellValue("计划单号");
                    headerRow.CreateCell(6).SetCellValue("工单批次号");
                    headerRow.CreateCell(7).SetCellValue("派工单号");
                    headerRow.CreateCell(8).SetCellValue("加工人员");
                    headerRow.CreateCell(9).SetCellValue("工序号");
                    headerRow.CreateCell(10).SetCellValue("工序名称");
                    headerRow.CreateCell(11).SetCellValue("报工数");
                    headerRow.CreateCell(12).SetCellValue("合格数");
                    headerRow.CreateCell(13).SetCellValue("合格率");
                    headerRow.CreateCell(14).SetCellValue("不合格率");
                    headerRow.CreateCell(15).SetCellValue("工废数");
                    headerRow.CreateCell(16).SetCellValue("工废率");
                    headerRow.CreateCell(17).SetCellValue("料废数");
                    headerRow.CreateCell(18).SetCellValue("料废率");
                    headerRow.CreateCell(19).SetCellValue("返修数");
                    headerRow.CreateCell(20).SetCellValue("返修率");
                    // Data rows start at index 1 under the header, and cell i in each row must
                    // line up with header cell i. Each named column must exist in the result, or
                    // the DataRow indexer throws.
                    for (int i = 0; i < dataList.Rows.Count; i++)
                    {
                        headerRow = sheet.CreateRow(i + 1);
                        headerRow.CreateCell(0).SetCellValue(dataList.Rows[i]["bg_code"].ToString());
                        headerRow.CreateCell(1).SetCellValue(dataList.Rows[i]["check_user_name"].ToString());
                        headerRow.CreateCell(2).SetCellValue(dataList.Rows[i]["check_time"].ToString());
                        headerRow.CreateCell(3).SetCellValue(dataList.Rows[i]["pg_material_id"].ToString());
                        headerRow.CreateCell(4).SetCellValue(dataList.Rows[i]["pg_material_name"].ToString());
                        headerRow.CreateCell(5).SetCellValue(dataList.Rows[i]["pplan_code"].ToString());
                        headerRow.CreateCell(6).SetCellValue(dataList.Rows[i]["batch_code"].ToString());
                        headerRow.CreateCell(7).SetCellValue(dataList.Rows[i]["pg_code"].ToString());
                        headerRow.CreateCell(8).SetCellValue(dataList.Rows[i]["bg_username"].ToString());
                        headerRow.CreateCell(9).SetCellValue(dataList.Rows[i]["process_code"].ToString());
                        headerRow.CreateCell(10).SetCellValue(dataList.Rows[i]["process_name"].ToString());
                        headerRow.CreateCell(11).SetCellValue(dataList.Rows[i]["bg_num"].ToString());
                        headerRow.CreateCell(12).SetCellValue(dataList.Rows[i]["good_num"].ToString());
                        headerRow.CreateCell(13).SetCellValue(dataList.Rows[i]["good_rate"].ToString());
                        headerRow.CreateCell(14).SetCellValue(dataList.Rows[i]["bad_rate"].ToString());
                        headerRow.CreateCell(15).SetCellValue(dataList.Rows[i]["process_dust"].ToString());
                        headerRow.CreateCell(16).SetCellValue(dataList.Rows[i]["process_dust_rate"].ToString());
                        headerRow.CreateCell(17).SetCellValue(dataList.Rows[i]["material_dust"].ToString());
                        headerRow.CreateCell(18).SetCellValue(dataList.Rows[i]["material_dust_rate"].ToString());
                        headerRow.CreateCell(19).SetCellValue(dataList.Rows[i]["fix_num"].ToString());
                        headerRow.CreateCell(20).SetCellValue(dataList.Rows[i]["fix_rate"].ToString());
                    }
                    break;
                // Defect-detail layout. Its first 12 columns match the first layout, and then
                // defect type, defect reason and defect count take the place of the rate columns.
                case "gpTaskSubmit":
                    dataList = GetloadDatapersontotal();
                    name += "-不良明细";
                    headerRow.CreateCell(0).SetCellValue("报工单号");
                    headerRow.CreateCell(1).SetCellValue("质检人员");
                    headerRow.CreateCell(2).SetCellValue("质检时间");
                    headerRow.CreateCell(3).SetCellValue("零件编号");
                    headerRow.CreateCell(4).SetCellValue("零件名称");
                    headerRow.CreateCell(5).SetCellValue("计划单号");
                    headerRow.CreateCell(6).SetCellValue("工单批次号");
                    headerRow.CreateCell(7).SetCellValue("派工单号");
                    headerRow.CreateCell(8).SetCellValue("加工人员");
                    headerRow.CreateCell(9).SetCellValue("工序号");
                    headerRow.CreateCell(10).SetCellValue("工序名称");
                    headerRow.CreateCell(11).SetCellValue("报工数");
                    headerRow.CreateCell(12).SetCellValue("不良类型");
                    headerRow.CreateCell(13).SetCellValue("不良原因");
                    headerRow.CreateCell(14).SetCellValue("不良数");
                    // Writes one sheet row for each DataTable row, all as text. DBNull values
                    // become empty strings.
                    for (int i = 0; i < dataList.Rows.Count; i++)
                    {
                        headerRow = sheet.CreateRow(i + 1);
                        headerRow.CreateCell(0).SetCellValue(dataList.Rows[i]["bg_code"].ToString());
                        headerRow.CreateCell(1).SetCellValue(dataList.Rows[i]["check_user_name"].ToString());
                        headerRow.CreateCell(2).SetCellValue(dataList.Rows[i]["check_time"].ToString());
                        headerRow.CreateCell(3).SetCellValue(dataList.Rows[i]["pg_material_id"].ToString());
                        headerRow.CreateCell(4).SetCellValue(dataList.Rows[i]["pg_material_name"].ToString());
                        headerRow.CreateCell(5).SetCellValue(dataList.Rows[i]["pplan_code"].ToString());
                        headerRow.CreateCell(6).SetCellValue(dataList.Rows[i]["batch_code"].ToString());
                        headerRow.CreateCell(7).SetCellValue(dataList.Rows[i]["pg_code"].ToString());
                        headerRow.CreateCell(8).SetCellValue(dataList.Rows[i]["bg_username"].ToString());
                        headerRow.CreateCell(9).SetCellValue(dataList.Rows[i]["process_code"].ToString());
                        headerRow.CreateCell(10).SetCellValue(dataList.Rows[i]["process_name"].ToString());
                        headerRow.CreateCell(11).SetCellValue(dataList.Rows[i]["bg_num"].ToString());
                        headerRow.CreateCell(12).SetCellValue(dataList.Rows[i]["ng_type_name"].ToString());
                        headerRow.CreateCell(13).SetCellValue(dataList.Rows[i]["ng_reason"].ToString());
                        headerRow.CreateCell(14).SetCellValue(dataList.Rows[i]["ng_num"].ToString());
                    }
                    break;
            }
            // The workbook is written to memory, and then the whole buffer is copied into the
            // response as one byte array.
            MemoryStream ms = new MemoryStream();
            hssfworkbook.Write(ms);
            // The name, with the suffix and today's date, is URL-encoded as UTF-8 so the Chinese
            // characters reach the browser intact. The .xls extension is added after encoding.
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
