/*
 * Shows the inventory correction details for one PID and lets the user download the same rows as
 * an .xls sheet. Page_Load fills the warehouse combo once and reads MaterialSort from the query
 * string into strMaterialSort, which GetMMlist and exl both pass on. Both methods read hdnPID,
 * hdnClassification and the chosen warehouse, then call bllInventory.GetCorrectionDetail with the
 * same arguments, so the grid and the export hold the same data. GetMMlist binds the result to the
 * grid store, and exl writes it into an NPOI workbook.
 */
using PELTARO.Component.Logging;
using ALSAREL.Component.Tools;
using ALSAREL.Core.Bussiness.BOM;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WMS
{
    public partial class CorrectionDetailMx : PageBase
    {
        /// <summary>
        /// Page fields do not survive between requests, so Page_Load sets this from the query
        /// string at the start of every request.
        /// </summary>
        public string strMaterialSort;

        bllMaterialList _bllMaterialList = new bllMaterialList();
        bllWms_Warehouse _bllWms_Warehouse = new bllWms_Warehouse();

        protected void Page_Load(object sender, EventArgs e)
        {
            strMaterialSort = Request["MaterialSort"];
            if(!Page.IsPostBack)
            {
                // This runs on the first load only. The PID from the query string is kept in a
                // hidden field so later direct-method calls can read it from hdnPID.
                this.hdnPID.Text = Request["PID"];
                List<WMS_Warehouse> rdt = _bllWms_Warehouse.GetModelList(" enable=0 ");
                this.CombWarehouse.GetStore().DataSource = rdt;
                this.CombWarehouse.GetStore().DataBind();
            }            
        }

        /// <summary>
        /// 获取库存明细
        /// </summary>
        [Ext.Net.DirectMethod]
        public void GetMMlist()
        {
            bllInventory bll = new bllInventory();
            // A warehouse must be chosen first: a null Value makes ToString throw, and text that
            // is not an integer makes Convert.ToInt32 throw.
            int iWh_ID = Convert.ToInt32(this.CombWarehouse.Value.ToString().Trim());
            System.Data.DataTable rdt = bll.GetCorrectionDetail(this.hdnPID.Text, this.hdnClassification.Text, strMaterialSort, iWh_ID);
            Store store = this.gpnlCorrectionDetail.GetStore();
            store.DataSource = rdt;
            store.DataBind();
        }

        protected void exl(object sender, EventArgs e)
        {
            Debug.WriteLine("0");
            string ty = "库存盘点表";
            HSSFWorkbook workbook1 = new HSSFWorkbook();
            ISheet sheet1 = workbook1.CreateSheet(ty);
            IRow tr = sheet1.CreateRow(0);
            bllInventory bll = new bllInventory();
            int iWh_ID = Convert.ToInt32(this.CombWarehouse.Value.ToString().Trim());

            DataTable dtt = bll.GetCorrectionDetail(this.hdnPID.Text, this.hdnClassification.Text, strMaterialSort, iWh_ID);
            // headreader and col are paired by index, so both arrays must keep the same length and
            // order. Each col name must exist in the DataTable, or the row indexer throws.
            string[] headreader = new string[] { "物料类别", "物料编号", "物料名", "图号", "规格", "材质", "物料备注", "库房", "原值", "调整值", "盘点备注" };
            string[] col = new string[] { "SORT_NAME", "MATERIAL_ID", "MATERIAL_NAME", "drawno", "SPEC_DSCR", "TEXTURE_DSCR", "Notemark", "Warehouse_name", "INVENTORY_NUM", "C_INVENTORY_NUM", "REMARK" };
            Debug.WriteLine("2");
            //依次生成表头  
            ICell cel;
            for (int i = 0; i < headreader.Length; i++)
            {
                cel = tr.CreateCell(i);
                cel.SetCellValue(headreader[i]);
            }
            //依次写入数据到Excel中  
            for (int i = 0; i < dtt.Rows.Count; i++)
            {
                // Row 0 holds the headers, so data record i goes to sheet row i + 1; for example,
                // the third record (i = 2) lands in sheet row 3.
                tr = sheet1.CreateRow(i + 1); //从第一行开始  
                for (int n = 0; n < col.Length; n++)
                {
                    cel = tr.CreateCell(n);
                    // Every value, numbers included, is written as text through ToString, and a
                    // DBNull becomes an empty cell.
                    cel.SetCellValue(dtt.Rows[i][col[n]].ToString());
                }
            }

            Debug.WriteLine("3");

            MemoryStream ms = new MemoryStream();
            workbook1.Write(ms);
            // The file name is the sheet title, an underscore and today's date as yyyy-MM-dd. It
            // is URL-encoded as UTF-8 so the non-ASCII title survives the header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(ty + "_" + DateTime.Now.ToString("yyyy-MM-dd"), System.Text.Encoding.UTF8)));
            Response.BinaryWrite(ms.ToArray());
            Response.End();
            workbook1 = null;
            ms.Close();
            ms.Dispose();

            Debug.WriteLine("4");
        }

    }
}
