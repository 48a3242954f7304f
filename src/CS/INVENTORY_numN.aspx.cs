/*
 * Shows current stock in the dqkc grid and exports the same rows as an .xls download. INVENTORYNUM
 * and Excel read the same seven filter controls and pass them, in the same order, to
 * bllInventory.GetINVENTORY_numN, so the grid and the export match for the same filter text.
 * Page_Load fills the grid once on a full page load. Excel runs a fresh query, builds an NPOI
 * workbook and writes it straight into the response. deptload fills the deptinfo store with the
 * warehouses plus a leading 全部 entry.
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
    public partial class INVENTORY_numN : PageBase
    {

        #region private members

        /// <summary>
        /// Shared by INVENTORYNUM and Excel; ASP.NET creates a page object per request, so each
        /// request gets its own instance.
        /// </summary>
        private ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory = new ALSAREL.Core.Bussiness.WMS.bllInventory();
        #endregion

        #region event handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax callbacks skip this, so the grid is bound here only on a full page load, using
            // whatever text the filter controls start with.
            if (!X.IsAjaxRequest)
            {
                INVENTORYNUM(null, null);
            }
        }

        /// <summary>
        /// 加载数据绑定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void INVENTORYNUM(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                // Filter values go through as raw control text, including empty strings for blank
                // fields; how blanks narrow the result is decided inside GetINVENTORY_numN.
                string MATERIAL_CODE = materid.Text;
                string MATERIAL_NAME = matername.Text;
                string TEXTURE = texturedscr.Text;
                string SPEC = specdscr.Text;
                string DeptCode = cbxorganization.Text;
                string istype = cbxInstockFlag.Text;
                string warehousename = ComboBox1.Text;
                // Argument order must match the method's parameters: text of materid, matername,
                // texturedscr, specdscr, cbxorganization, cbxInstockFlag, then ComboBox1.
                System.Data.DataTable RKDateTable = _bllInventory.GetINVENTORY_numN(MATERIAL_CODE, MATERIAL_NAME, TEXTURE, SPEC, DeptCode,istype,warehousename);
                Ext.Net.Store store = dqkc.GetStore();
                store.DataSource = RKDateTable;
                // Any exception from the query or the bind is caught below and discarded, and
                // nothing is reported to the user.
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
            String fileName = "当前库存表";//文件名

            // HSSFWorkbook writes the binary .xls format, which matches the .xls extension put in
            // the Content-Disposition header below.
            HSSFWorkbook workbook = new HSSFWorkbook();

            ISheet sheet = workbook.CreateSheet("入库量");//sheet对象
            //设置导出文件的Sheet名及Excel的列头
            IRow headerRowPart = sheet.CreateRow(0);
            string MATERIAL_CODE = materid.Text;
            string MATERIAL_NAME = matername.Text;
            string TEXTURE = texturedscr.Text;
            string SPEC = specdscr.Text;
            string DeptCode = cbxorganization.Text;
            string istype = cbxInstockFlag.Text;
            string warehousename = ComboBox1.Text;
            // The export queries again with the current filter text rather than reusing the grid's
            // rows, so it reflects the data at the moment of the click.
            RKDateTable = _bllInventory.GetINVENTORY_numN(MATERIAL_CODE, MATERIAL_NAME, TEXTURE, SPEC, DeptCode,istype,warehousename);
             fileName += "-";
            // Row 0 holds nine headers; column 0 is labelled 物料id but is filled from the
            // MATERIAL_CODE column, while columns 1 to 8 read DataTable columns named exactly like
            // their headers.
            ICell cell = headerRowPart.CreateCell(0);
            cell.SetCellValue("物料id");
            cell = headerRowPart.CreateCell(1);
            cell.SetCellValue("物品编号");
            cell = headerRowPart.CreateCell(2);
            cell.SetCellValue("物品名称");
            cell = headerRowPart.CreateCell(3);
            cell.SetCellValue("规格");
            cell = headerRowPart.CreateCell(4);
            cell.SetCellValue("材质");
            cell = headerRowPart.CreateCell(5);
            cell.SetCellValue("库存量");
            cell = headerRowPart.CreateCell(6);
            cell.SetCellValue("安全库存");
            cell = headerRowPart.CreateCell(7);
            cell.SetCellValue("库房");
            cell = headerRowPart.CreateCell(8);
            cell.SetCellValue("大库房");
            // Data row i goes to sheet row i + 1 because row 0 is the header; every value is
            // written as ToString text, so DBNull becomes an empty cell and a missing column name
            // throws ArgumentException.
            for (int i = 0; i < RKDateTable.Rows.Count; i++)
            {
                headerRowPart = sheet.CreateRow(i + 1);
                cell = headerRowPart.CreateCell(0);
                cell.SetCellValue(RKDateTable.Rows[i]["MATERIAL_CODE"].ToString());
                cell = headerRowPart.CreateCell(1);
                cell.SetCellValue(RKDateTable.Rows[i]["物品编号"].ToString());
                cell = headerRowPart.CreateCell(2);
                cell.SetCellValue(RKDateTable.Rows[i]["物品名称"].ToString());
                cell = headerRowPart.CreateCell(3);
                cell.SetCellValue(RKDateTable.Rows[i]["规格"].ToString());
                cell = headerRowPart.CreateCell(4);
                cell.SetCellValue(RKDateTable.Rows[i]["材质"].ToString());
                cell = headerRowPart.CreateCell(5);
                cell.SetCellValue(RKDateTable.Rows[i]["库存量"].ToString());
                cell = headerRowPart.CreateCell(6);
                cell.SetCellValue(RKDateTable.Rows[i]["安全库存"].ToString());
                cell = headerRowPart.CreateCell(7);
                cell.SetCellValue(RKDateTable.Rows[i]["库房"].ToString());
                cell = headerRowPart.CreateCell(8);
                cell.SetCellValue(RKDateTable.Rows[i]["大库房"].ToString());

            }
            MemoryStream stream = new MemoryStream(); ;
            workbook.Write(stream);

            // The download name is fileName, "_" and today's date as yyyy-MM-dd, URL-encoded as
            // UTF-8 so the Chinese characters survive in the header, i.e. the encoded form of
            // 当前库存表-_yyyy-MM-dd.xls.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(fileName + "_" + DateTime.Now.ToString("yyyy-MM-dd"), Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            // Response.End stops the request once the bytes are sent, so no page markup is
            // appended to the file.
            Response.End();
            workbook = null;
            stream.Close();
            stream.Dispose();

        }


        /// <summary>
        /// 初始化查询条件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void deptload(object sender, EventArgs e)
        {
            ALSAREL.Core.Bussiness.WMS.bllInventory instockorder = new bllInventory();
            DataTable dt = instockorder.Getwhouse();
            // NewRow gives a row with the table's schema and only Warehouse_name is set;
            // Getwhouse's table must have that column or the assignment throws.
            DataRow dr = dt.NewRow();
            dr["Warehouse_name"] = "全部";
            // Inserting at index 0 puts 全部 ahead of every warehouse row in the list bound to
            // deptinfo.
            dt.Rows.InsertAt(dr, 0);
            this.deptinfo.DataSource = dt;
            this.deptinfo.DataBind();

        }

        #endregion

    }
}
