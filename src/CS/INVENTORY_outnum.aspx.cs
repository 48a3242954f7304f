/*
 * Lists outbound quantities for a date range in the dqkc grid and exports them as an .xls
 * download. Page_Load only defaults both date fields to today on a full page load. INVENTORYINNUM,
 * shaped as a store read-data handler, and Excel both read four material filters and two dates and
 * call bllInventory.GetINVENTORY_outnum with identical arguments. The end date is widened to
 * 23:59:59 so the whole last day counts. Excel re-runs the query, writes nine text columns with
 * NPOI and streams the workbook as a download.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Text;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ALSAREL.Site.CS
{
    public partial class INVENTORY_outnum : PageBase
    {

        #region private members

        private ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory = new ALSAREL.Core.Bussiness.WMS.bllInventory();
        #endregion

        #region event handler

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // "0001-01-01" is DateTime.MinValue in yyyy-MM-dd form and is treated like an
                // empty field; in either case both RKDate1 and RKDate2 become today, giving a
                // one-day default range.
                if ((RKDate1.Text == "") || (RKDate1.Text == "0001-01-01"))
                {
                    RKDate1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    RKDate2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }
            }
        }

        /// <summary>
        /// 加载数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void INVENTORYINNUM(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                string MATERIAL_CODE = materid.Text;
                string MATERIAL_NAME = matername.Text;
                string TEXTURE = texturedscr.Text;
                string SPEC = specdscr.Text;

                // DateTime.Parse uses the server's current culture and throws on text that is not
                // a date; here that exception is caught below and the grid is not bound.
                DateTime BegineTime = DateTime.Parse(RKDate1.Text);
                string StartTime = BegineTime.ToString("yyyy-MM-dd");
                DateTime EndTime = DateTime.Parse(RKDate2.Text);
                // The end bound carries a time so records later on the end day still match;
                // picking the same day in both fields sends that date as StartTime and the same
                // date plus " 23:59:59" as OverTime.
                string OverTime = EndTime.ToString("yyyy-MM-dd") + " 23:59:59";
                // Argument order: code, name, texture, spec, start, end.
                System.Data.DataTable RKDateTable = _bllInventory.GetINVENTORY_outnum(MATERIAL_CODE, MATERIAL_NAME, TEXTURE, SPEC, StartTime, OverTime);
                Ext.Net.Store store = dqkc.GetStore();
                store.DataSource = RKDateTable;
                store.DataBind();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Excel导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Excel(object sender, EventArgs e)
        {
            DataTable RKDateTable = new DataTable();
            String fileName = "出库量";//文件名

            HSSFWorkbook workbook = new HSSFWorkbook();

            ISheet sheet = workbook.CreateSheet("出库量");//sheet对象
            //设置导出文件的Sheet名及Excel的列头
            IRow headerRowPart = sheet.CreateRow(0);
            string MATERIAL_CODE = materid.Text;
            string MATERIAL_NAME = matername.Text;
            string TEXTURE = texturedscr.Text;
            string SPEC = specdscr.Text;

            // Parses the dates the same way as the grid, but with no catch here, so an unparsable
            // date field stops the export with an exception.
            DateTime BegineTime = DateTime.Parse(RKDate1.Text);
            string StartTime = BegineTime.ToString("yyyy-MM-dd");
            DateTime EndTime = DateTime.Parse(RKDate2.Text);
            string OverTime = EndTime.ToString("yyyy-MM-dd") + " 23:59:59";
            RKDateTable = _bllInventory.GetINVENTORY_outnum(MATERIAL_CODE, MATERIAL_NAME, TEXTURE, SPEC, StartTime, OverTime);
            fileName += "-";
            // Nine headers go in row 0, and each loop row reads DataTable columns with exactly
            // these names; a missing column throws ArgumentException.
            ICell cell = headerRowPart.CreateCell(0);
            cell.SetCellValue("物品编号");
            cell = headerRowPart.CreateCell(1);
            cell.SetCellValue("物品名称");
            cell = headerRowPart.CreateCell(2);
            cell.SetCellValue("规格");
            cell = headerRowPart.CreateCell(3);
            cell.SetCellValue("材质");
            cell = headerRowPart.CreateCell(4);
            cell.SetCellValue("出库数量");
            cell = headerRowPart.CreateCell(5);
            cell.SetCellValue("出库类型");
            cell = headerRowPart.CreateCell(6);
            cell.SetCellValue("单位");
            cell = headerRowPart.CreateCell(7);
            cell.SetCellValue("出库时间");
            cell = headerRowPart.CreateCell(8);
            cell.SetCellValue("操作人");


            for (int i = 0; i < RKDateTable.Rows.Count; i++)
            {
                // Data row i goes to sheet row i + 1, below the header; all values are written as
                // text, so dates and quantities keep the DataTable's ToString format and DBNull
                // becomes empty.
                headerRowPart = sheet.CreateRow(i + 1);
                cell = headerRowPart.CreateCell(0);
                cell.SetCellValue(RKDateTable.Rows[i]["物品编号"].ToString());
                cell = headerRowPart.CreateCell(1);
                cell.SetCellValue(RKDateTable.Rows[i]["物品名称"].ToString());
                cell = headerRowPart.CreateCell(2);
                cell.SetCellValue(RKDateTable.Rows[i]["规格"].ToString());
                cell = headerRowPart.CreateCell(3);
                cell.SetCellValue(RKDateTable.Rows[i]["材质"].ToString());
                cell = headerRowPart.CreateCell(4);
                cell.SetCellValue(RKDateTable.Rows[i]["出库数量"].ToString());
                cell = headerRowPart.CreateCell(5);
                cell.SetCellValue(RKDateTable.Rows[i]["出库类型"].ToString());
                cell = headerRowPart.CreateCell(6);
                cell.SetCellValue(RKDateTable.Rows[i]["单位"].ToString());
                cell = headerRowPart.CreateCell(7);
                cell.SetCellValue(RKDateTable.Rows[i]["出库时间"].ToString());
                cell = headerRowPart.CreateCell(8);
                cell.SetCellValue(RKDateTable.Rows[i]["操作人"].ToString());
            }
            MemoryStream stream = new MemoryStream(); ;
            workbook.Write(stream);

            // The download name is 出库量-_ plus today's date as yyyy-MM-dd, URL-encoded as UTF-8 so
            // the Chinese name survives in the header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(fileName + "_" + DateTime.Now.ToString("yyyy-MM-dd"), Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            // Response.End ends the request after the bytes, so no page markup follows the file.
            Response.End();
            workbook = null;
            stream.Close();
            stream.Dispose();

        }

        #endregion

    }
}
