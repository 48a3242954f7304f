/*
 * Current-inventory page. Seven filter controls are read and passed to GetINVENTORY_numN.
 * INVENTORYNUM binds the resulting table to the dqkc grid's store. Excel writes the same query
 * result into an .xls workbook and streams it as a download. deptload fills the deptinfo store
 * with the warehouse list, headed by an extra "全部" row.
 */
using Ext.Net;
using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Web;

namespace ALSAREL.Site.Frame.PortalContent
{
    public partial class Stock : PageBase
    {
        Core.Bussiness.WMS.bllInventory _bllInventory = new Core.Bussiness.WMS.bllInventory();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only a full page load fills the grid directly; Ajax requests skip this, and
            // INVENTORYNUM ignores its null sender and args.
            if (!X.IsAjaxRequest)
            {
                INVENTORYNUM(null, null);
            }
        }


        protected void INVENTORYNUM(object sender, StoreReadDataEventArgs e)
        {
            // Any exception from the query or binding is swallowed, so the grid keeps whatever
            // data it had before.
            try
            {
                var materialcode = this.materid.Text;
                var mname = this.matername.Text;
                var texturedscr = this.texturedscr.Text;
                var specdesc = this.specdscr.Text;
                var deptname = this.cbxorganization.Text;
                var instockflag = this.cbxInstockFlag.Text;
                var invenname = this.ComboBox1.Text;
                // Filter texts go through as typed, and empty fields are passed as empty strings.
                DataTable dt = _bllInventory.GetINVENTORY_numN(materialcode, mname, texturedscr, specdesc, deptname, instockflag, invenname);
                Ext.Net.Store dqkcstore = this.dqkc.GetStore();
                dqkcstore.DataSource = dt;
                dqkcstore.DataBind();
            }
            catch (Exception)
            {

            }
        }
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            // With the "-" added below and "_" plus the current date appended at download, the
            // name becomes 当前库存表-_yyyy-MM-dd.xls.
            string filename = "当前库存表";
            HSSFWorkbook hssfworkbook = new HSSFWorkbook();
            ISheet sheet1 = hssfworkbook.CreateSheet("入库量");
            // Row 0 holds the headers and data row i goes to sheet row i + 1.
            IRow row1 = sheet1.CreateRow(0);
            var materialcode = this.materid.Text;
            var mname = this.matername.Text;
            var texturedscr = this.texturedscr.Text;
            var specdesc = this.specdscr.Text;
            var deptname = this.cbxorganization.Text;
            var instockflag = this.cbxInstockFlag.Text;
            var invenname = this.ComboBox1.Text;
            dt = _bllInventory.GetINVENTORY_numN(materialcode, mname, texturedscr, specdesc, deptname, instockflag, invenname);
            filename += "-";

            ICell cell = row1.CreateCell(0);
            cell.SetCellValue("物料id");
            cell = row1.CreateCell(1);
            cell.SetCellValue("物品编号");
            cell = row1.CreateCell(2);
            cell.SetCellValue("物品名称");
            cell = row1.CreateCell(3);
            cell.SetCellValue("规格");
            cell = row1.CreateCell(4);
            cell.SetCellValue("材质");
            cell = row1.CreateCell(5);
            cell.SetCellValue("库存量");
            cell = row1.CreateCell(6);
            cell.SetCellValue("安全库存");
            cell = row1.CreateCell(7);
            cell.SetCellValue("库房");
            cell = row1.CreateCell(8);
            cell.SetCellValue("大库房");
            // Columns are read by name in header order, so a table missing any of these nine
            // columns throws; every value is written as text, so quantities arrive as string
            // cells.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                row1 = sheet1.CreateRow(i + 1);
                cell = row1.CreateCell(0);
                cell.SetCellValue(dt.Rows[i]["MATERIAL_CODE"].ToString());
                cell = row1.CreateCell(1);
                cell.SetCellValue(dt.Rows[i]["物品编号"].ToString());
                cell = row1.CreateCell(2);
                cell.SetCellValue(dt.Rows[i]["物品名称"].ToString());
                cell = row1.CreateCell(3);
                cell.SetCellValue(dt.Rows[i]["规格"].ToString());
                cell = row1.CreateCell(4);
                cell.SetCellValue(dt.Rows[i]["材质"].ToString());
                cell = row1.CreateCell(5);
                cell.SetCellValue(dt.Rows[i]["库存量"].ToString());
                cell = row1.CreateCell(6);
                cell.SetCellValue(dt.Rows[i]["安全库存"].ToString());
                cell = row1.CreateCell(7);
                cell.SetCellValue(dt.Rows[i]["库房"].ToString());
                cell = row1.CreateCell(8);
                cell.SetCellValue(dt.Rows[i]["大库房"].ToString());
            }

            // The workbook is serialized to memory first, because the response needs a byte array.
            MemoryStream file = new MemoryStream();
            hssfworkbook.Write(file);//向文件写入流
            // The file name is URL-encoded as UTF-8 so the Chinese characters survive in the
            // header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(filename + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(file.ToArray());//将流转换成数组写入文件
            // Ending the response here keeps page markup from being appended to the file bytes.
            Response.End();
            hssfworkbook = null;
            file.Close();
            file.Dispose();
        }
        protected void deptload(object sender, EventArgs e)
        {
            ALSAREL.Core.Bussiness.WMS.bllInventory bll = new Core.Bussiness.WMS.bllInventory();
            DataTable departmentsource = bll.Getwhouse();
            // The "全部" row is inserted at index 0 with only Warehouse_name set; its other columns
            // stay null.
            DataRow dr = departmentsource.NewRow();
            dr["Warehouse_name"] = "全部";
            departmentsource.Rows.InsertAt(dr, 0);
            deptinfo.DataSource = departmentsource;
            deptinfo.DataBind();
        }

    }
}
