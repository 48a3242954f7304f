/*
 * Shows current stock for each material, filtered by id, name, texture, spec and warehouse, and
 * exports the same query to an .xls workbook. The grid is filled once on the full page load and
 * again whenever its store reads data. Excel repeats the bllInventory query with the same filter
 * fields, and deptload supplies the warehouse list with a "全部" entry first.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ALSAREL.Site.CS
{
    public class INVENTORY_num : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Panel GridPanel1;
        protected Ext.Net.TextField materid;
        protected Ext.Net.TextField matername;
        protected Ext.Net.TextField texturedscr;
        protected Ext.Net.TextField specdscr;
        protected Ext.Net.ComboBox cbxorganization;
        protected Ext.Net.Store deptinfo;
        protected Ext.Net.GridPanel dqkc;
        protected Ext.Net.GridView GridView1;

        private ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory
    = new ALSAREL.Core.Bussiness.WMS.bllInventory();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Calling the read handler directly on the full page load fills the grid before any
            // user action. The sender and event arguments are unused, so null is passed.
            if(!X.IsAjaxRequest)
            {
                INVENTORYNUM(null,null);
            }
        }

        /// <summary>
        /// Any exception from the query is caught and discarded, which leaves the grid unchanged.
        /// </summary>
        protected void INVENTORYNUM(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                string materialId = materid.Text;
                string materialName = matername.Text;
                string texture = texturedscr.Text;
                string spec = specdscr.Text;
                // The combo box's Text, not a separate value field, is passed to the query as the
                // warehouse filter.
                string warehouseid = cbxorganization.Text;

                DataTable dt = _bllInventory.GetINVENTORY_num(materialId, materialName, texture, spec, warehouseid);

                Store store = dqkc.GetStore();

                store.DataSource = dt;
                store.DataBind();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Writes the header row at row 0 and one sheet row for each stock row. The worksheet tab
        /// is named "入库量", while the download name uses sheetname.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string sheetname = "当前库存表";
            HSSFWorkbook workbook = new HSSFWorkbook();
            //新建一个工作表 
            var sheet = workbook.CreateSheet("入库量");
            //新建工作表的第一行
            var rowtitle = sheet.CreateRow(0);

            string materialId = materid.Text;
            string materialName = matername.Text;
            string texture = texturedscr.Text;
            string spec = specdscr.Text;
            string warehouseid = cbxorganization.Text;

            dt = _bllInventory.GetINVENTORY_num(materialId, materialName, texture, spec, warehouseid);
            sheetname = sheetname + "-";

            //表头
            var cel = rowtitle.CreateCell(0);
            cel.SetCellValue("物品编号");

            cel = rowtitle.CreateCell(1);
            cel.SetCellValue("物品名称");

            cel = rowtitle.CreateCell(2);
            cel.SetCellValue("规格");

            cel = rowtitle.CreateCell(3);
            cel.SetCellValue("材质");

            cel = rowtitle.CreateCell(4);
            cel.SetCellValue("当前库存");

            cel = rowtitle.CreateCell(5);
            cel.SetCellValue("单位");

            //在第二行的列中插入值
            for (var i = 0; i < dt.Rows.Count; i++)
            {

                var rowContext = sheet.CreateRow(1 + i); //工作表中的行                

                var cel1 = rowContext.CreateCell(0);
                cel1.SetCellValue(dt.Rows[i]["物品编号"].ToString());

                cel1 = rowContext.CreateCell(1);
                cel1.SetCellValue(dt.Rows[i]["物品名称"].ToString());

                cel1 = rowContext.CreateCell(2);
                cel1.SetCellValue(dt.Rows[i]["规格"].ToString());

                cel1 = rowContext.CreateCell(3);
                cel1.SetCellValue(dt.Rows[i]["材质"].ToString());

                cel1 = rowContext.CreateCell(4);
                // The data column "库存量" fills the column headed "当前库存", so the two names differ on
                // purpose.
                cel1.SetCellValue(dt.Rows[i]["库存量"].ToString());

                cel1 = rowContext.CreateCell(5);
                cel1.SetCellValue(dt.Rows[i]["单位"].ToString());
            }

            //输出excel
            var ms = new System.IO.MemoryStream();
            workbook.Write(ms);

            // The download name is sheetname, "-", "_" and today's date, URL-encoded as UTF-8.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(sheetname + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();

            //释放资源
            workbook = null;
            ms.Close();
            ms.Dispose();
        }

        /// <summary>
        /// Fills the warehouse store. A row with only Warehouse_name set to "全部" is inserted at
        /// index 0, so it is the first option in the list.
        /// </summary>
        protected void deptload(object sender, EventArgs e)
        {
            ALSAREL.Core.Bussiness.WMS.bllInventory BLL = new ALSAREL.Core.Bussiness.WMS.bllInventory();

            DataTable tb = BLL.Getwhouse();
            DataRow NewRow = tb.NewRow();
            NewRow["Warehouse_name"] = "全部";
            tb.Rows.InsertAt(NewRow, 0);
            this.deptinfo.DataSource = tb;
            this.deptinfo.DataBind();
        }
    }
}
