/*
 * Serves a workshop output report: the first load fills the organization combo box and a default
 * date range, the grid's read event loads rows for the chosen range and organization, and Excel
 * writes the same rows to an .xls download. GetDatabydep is the shared query step, so the grid and
 * the export use the same filters.
 */
namespace ALSAREL.Site.GALBEDOR_report
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using ALSAREL.Component.Tools.Export;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using System.Data;

    public partial class Workyieldbydep : System.Web.UI.Page
    {
        /// <summary>
        /// Both business objects are created with the page instance and used by Page_Load, the grid
        /// read and the export.
        /// </summary>
        private readonly bllOrganization _bllorganization = new bllOrganization();
        private readonly bllpgdbg _bllpgdbg = new bllpgdbg();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Defaults apply only when the start field is empty or shows DateTime.MinValue's
                // text; the range then runs from 20 days before today to today.
                if (dfStart1.Text == "0001-01-01" || dfStart1.Text == "")
                {
                    dfStart1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now.AddDays(-20));
                    dfStart2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

                // The organization list is bound once per full load; Ajax reads leave the store as
                // it was loaded.
                DataTable dt = _bllorganization.GetOrganizition_1();
                cbxorganization.GetStore().DataSource = dt;
                cbxorganization.GetStore().DataBind();
            }
        }

        #region 车间产量报表

        /// <summary>
        /// 获取车间产量数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GetworYieldbydep(object sender, StoreReadDataEventArgs e)
        {
            // Runs on every store read and replaces gpTask's store data with the query result.
            DataTable dtNode = GetDatabydep();

            var ds = gpTask.GetStore();
            ds.DataSource = dtNode;
            ds.DataBind();
        }

        //得到车间产量信息
        private DataTable GetDatabydep()
        {
            // DateTime.Parse throws on empty or non-date text; a DateTime.MinValue date, formatted
            // as 0001-01-01, is passed on as an empty string.
            DateTime dt = DateTime.Parse(dfStart1.Text);
            string strStart1 = dt.ToString("yyyy-MM-dd");
            if (strStart1 == "0001-01-01")
            {
                strStart1 = "";
            }
            DateTime dt2 = DateTime.Parse(dfStart2.Text);
            string strStart2 = dt2.ToString("yyyy-MM-dd");
            if (strStart2 == "0001-01-01")
            {
                strStart2 = "";
            }

            // ToString is called on Value directly, so a null value throws here.
            string organization = cbxorganization.Value.ToString();
            DataTable dtNode = _bllpgdbg.Getworkyieldbydep(strStart1, strStart2, organization);
            return dtNode;
        }

        /// <summary>
        /// 车间产量导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Excel(object sender, EventArgs e)
        {
            // Queries with the current filters, writes 14 column titles in row 0 and one row per
            // data row below, then sends the workbook as an .xls attachment.
            DataTable dtNode = GetDatabydep();

            #region 表头

            //创建Excel文件的对象
            HSSFWorkbook book = new HSSFWorkbook();
            //添加一个sheet
            ISheet sheet1 = book.CreateSheet("车间产量");
            //给sheet1添加第一行的头部标题
            IRow row1 = sheet1.CreateRow(0);

            ICell cell = row1.CreateCell(0);
            cell.SetCellValue("加工车间");
            cell = row1.CreateCell(1);
            cell.SetCellValue("零件编号");
            cell = row1.CreateCell(2);
            cell.SetCellValue("零件名称");
            cell = row1.CreateCell(3);
            cell.SetCellValue("计划单号");
            cell = row1.CreateCell(4);
            cell.SetCellValue("工序号");
            cell = row1.CreateCell(5);
            cell.SetCellValue("工序名称");
            cell = row1.CreateCell(6);
            cell.SetCellValue("产量");
            cell = row1.CreateCell(7);
            cell.SetCellValue("合格数");
            cell = row1.CreateCell(8);
            cell.SetCellValue("工废数");
            cell = row1.CreateCell(9);
            cell.SetCellValue("料废数");
            cell = row1.CreateCell(10);
            cell.SetCellValue("合格率");
            cell = row1.CreateCell(11);
            cell.SetCellValue("不合格率");
            cell = row1.CreateCell(12);
            cell.SetCellValue("料废率");
            cell = row1.CreateCell(13);
            cell.SetCellValue("工废率");

            #endregion

            // Data row i goes to sheet row i + 1 because row 0 holds the titles; every cell gets a
            // string, so counts and rates are stored as text.
            for (int i = 0; i < dtNode.Rows.Count; i++)
            {
                row1 = sheet1.CreateRow(i + 1);

                cell = row1.CreateCell(0);
                cell.SetCellValue(dtNode.Rows[i]["dept_name"].ToString());
                cell = row1.CreateCell(1);
                cell.SetCellValue(dtNode.Rows[i]["pg_material_id"].ToString());
                cell = row1.CreateCell(2);
                cell.SetCellValue(dtNode.Rows[i]["pg_material_name"].ToString());
                cell = row1.CreateCell(3);
                cell.SetCellValue(dtNode.Rows[i]["pplan_code"].ToString());
                cell = row1.CreateCell(4);
                cell.SetCellValue(dtNode.Rows[i]["process_code"].ToString());
                cell = row1.CreateCell(5);
                // process_name and complete_num keep only the text before the first space: 'A B'
                // becomes 'A', and a value with no space stays whole.
                cell.SetCellValue(dtNode.Rows[i]["process_name"].ToString().Split(' ')[0]);
                cell = row1.CreateCell(6);
                cell.SetCellValue(dtNode.Rows[i]["complete_num"].ToString().Split(' ')[0]);
                cell = row1.CreateCell(7);
                cell.SetCellValue(dtNode.Rows[i]["good_num"].ToString());
                cell = row1.CreateCell(8);
                cell.SetCellValue(dtNode.Rows[i]["process_dust"].ToString());
                cell = row1.CreateCell(9);
                cell.SetCellValue(dtNode.Rows[i]["material_dust"].ToString());
                cell = row1.CreateCell(10);
                cell.SetCellValue(dtNode.Rows[i]["good_rate"].ToString());
                cell = row1.CreateCell(11);
                cell.SetCellValue(dtNode.Rows[i]["bad_rate"].ToString());
                cell = row1.CreateCell(12);
                cell.SetCellValue(dtNode.Rows[i]["material_dust_rate"].ToString());
                cell = row1.CreateCell(13);
                cell.SetCellValue(dtNode.Rows[i]["process_dust_rate"].ToString());
            }

            //写入到客户端   
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            book.Write(ms);
            // The file name is URL-encoded as UTF-8 so the Chinese title and the date survive the
            // header.
            Response.AddHeader("Content-Disposition",
                               string.Format("attachment; filename={0}.xls",
                                             HttpUtility.UrlEncode("车间产量报表_" + DateTime.Now.ToString("yyyy-MM-dd"),
                                                                   System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            // Response.End ends the request once the workbook bytes have been written.
            Response.End();
            book = null;
            ms.Close();
            ms.Dispose();
        }
        #endregion
    }
}
