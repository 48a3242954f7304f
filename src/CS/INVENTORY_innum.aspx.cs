/*
 * Shows goods received, filtered by material id, name, texture, spec and a receipt date range, and
 * exports the same query to an .xls workbook. INVENTORYINNUM fills the dqkc grid when its store
 * reads data, and Excel runs the same bllInventory query to build an NPOI sheet. Both turn the two
 * date fields into a start day and an end bound of 23:59:59, so the whole last day is included.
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
    public class INVENTORY_innum : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Panel GridPanel1;
        protected Ext.Net.TextField materid;
        protected Ext.Net.TextField matername;
        protected Ext.Net.TextField texturedscr;
        protected Ext.Net.TextField specdscr;
        protected Ext.Net.DateField RKDate1;
        protected Ext.Net.DateField RKDate2;
        protected Ext.Net.GridPanel dqkc;
        protected Ext.Net.GridView GridView1;

        /// <summary>
        /// One business object is shared by the grid load and the export, so both run the same
        /// query.
        /// </summary>
        private ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory
      = new ALSAREL.Core.Bussiness.WMS.bllInventory();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // The defaults are set only on a full page load, when the start date is empty or
                // still holds the minimum DateTime text. Both ends then default to today.
                if (RKDate1.Text=="" || RKDate1.Text == "0001-01-01")
                {
                    RKDate1.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                    RKDate2.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                }

            }
        }

        /// <summary>
        /// Store read handler for the grid. Any exception is caught and discarded, including a date
        /// that fails to parse, which leaves the grid's data unchanged.
        /// </summary>
        protected void INVENTORYINNUM(object sender, StoreReadDataEventArgs e)
        {
            try
            {
                string materialId = materid.Text;
                string materialName = matername.Text;
                string texture = texturedscr.Text;
                string spec = specdscr.Text;
                DateTime nowTime = DateTime.Parse(RKDate1.Text);
                string RKDATE1 = nowTime.ToString("yyyy-MM-dd");
                DateTime nowTime1 = DateTime.Parse(RKDate2.Text);
                // Appending 23:59:59 makes the end bound cover the whole chosen day. For a chosen
                // day D, the bounds become "D" and "D 23:59:59".
                string RKDATE2 = nowTime1.ToString("yyyy-MM-dd") + " 23:59:59";

                DataTable dt = _bllInventory.GetINVENTORY_innum(materialId, materialName, texture, spec, RKDATE1, RKDATE2);

                Store store = dqkc.GetStore();

                store.DataSource = dt;
                store.DataBind();

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Writes a header row at row 0 and one sheet row for each result row, starting at row 1.
        /// The DataTable must contain every column named below, or the indexer throws.
        /// </summary>
        public void Excel(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            string sheetname = "入库量";
            HSSFWorkbook workbook = new HSSFWorkbook();
            //新建一个工作表 
            var sheet = workbook.CreateSheet("入库量");
            //新建工作表的第一行
            var rowtitle = sheet.CreateRow(0);

            string materialId = materid.Text;
            string materialName = matername.Text;
            string texture = texturedscr.Text;
            string spec = specdscr.Text;
            DateTime nowTime = DateTime.Parse(RKDate1.Text);
            string RKDATE1 = nowTime.ToString("yyyy-MM-dd");
            DateTime nowTime1 = DateTime.Parse(RKDate2.Text);
            string RKDATE2 = nowTime1.ToString("yyyy-MM-dd") + " 23:59:59";
            dt = _bllInventory.GetINVENTORY_innum(materialId, materialName, texture, spec, RKDATE1, RKDATE2);
            // The download name becomes the sheet name, "-", "_" and today's date, all UTF-8
            // URL-encoded so the Chinese text survives in the header.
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
            cel.SetCellValue("入库数量");

            cel = rowtitle.CreateCell(5);
            cel.SetCellValue("入库类型");

            cel = rowtitle.CreateCell(6);
            cel.SetCellValue("单位");

            cel = rowtitle.CreateCell(7);
            cel.SetCellValue("入库时间");

            cel = rowtitle.CreateCell(8);
            cel.SetCellValue("操作人");

            //在第二行的列中插入值
            for (var i = 0; i < dt.Rows.Count; i++)
            {

                // Data row i goes to sheet row i + 1 because row 0 holds the titles.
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
                // Quantities are stored as text cells, like every other value here.
                cel1.SetCellValue(dt.Rows[i]["入库数量"].ToString());

                cel1 = rowContext.CreateCell(5);
                cel1.SetCellValue(dt.Rows[i]["入库类型"].ToString());

                cel1 = rowContext.CreateCell(6);
                cel1.SetCellValue(dt.Rows[i]["单位"].ToString());

                cel1 = rowContext.CreateCell(7);
                cel1.SetCellValue(dt.Rows[i]["入库时间"].ToString());

                cel1 = rowContext.CreateCell(8);
                cel1.SetCellValue(dt.Rows[i]["操作人"].ToString());

            }

            //输出excel
            var ms = new System.IO.MemoryStream();
            // The workbook is written into memory first so the complete byte array can be sent in
            // one BinaryWrite.
            workbook.Write(ms);

            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(sheetname + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();

            //释放资源
            workbook = null;
            ms.Close();
            ms.Dispose();
        }
    }
}
