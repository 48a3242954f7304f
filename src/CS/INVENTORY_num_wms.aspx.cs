/*
 * Shows warehouse stock from an external WMS web API in the dqkc grid and exports the same data as
 * an .xls download. INVENTORYNUM and Excel each build a QueryStockReq from the material-code and
 * material-name fields and post it to a URL formed from two appSettings entries. Each deserializes
 * the returned data as a list of inventoryitem and sorts it by skuCode, then containerCode. The
 * grid binds that list directly, and the export writes it through NPOI into a workbook streamed to
 * the response. deptload fills the deptinfo store from the local database with a leading 全部 entry.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Text;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;

namespace ALSAREL.Site.CS
{
    public partial class INVENTORY_num_wms : PageBase
    {

        #region private members

        private ALSAREL.Core.Bussiness.WMS.bllInventory _bllInventory = new ALSAREL.Core.Bussiness.WMS.bllInventory();
        #endregion

        #region event handler

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Only a full page load binds here; Ajax callbacks skip it, and the first request
                // carries whatever text the two search fields start with.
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
                string MATERIAL_CODE = materid.Text;
                string MATERIAL_NAME = matername.Text;
                string TEXTURE = texturedscr.Text;
                string SPEC = specdscr.Text;
                string DeptCode = cbxorganization.Text;
                string istype = string.Empty;


                // The request asks for page 1 with a limit of 100000000, so the whole result comes
                // back in one page unless the service caps the limit itself.
                ALSAREL.Component.Tools.ToolsModel.ApiModel.QueryStockReq model = new Component.Tools.ToolsModel.ApiModel.QueryStockReq();
                model.limit = 100000000;
                model.skuCode = materid.Text;
                // containerCode is taken from the matername field, so the second search box
                // filters by container code in the API call.
                model.containerCode = matername.Text;
                model.page = 1;
                model.queryMode = "DETAIL";


                // Both appSettings keys must exist, because a missing key yields null and ToString
                // throws. The URL is plain concatenation with no separator added, so the base must
                // end where the method name can follow directly.
                string ServiceUrl_SingleSignon = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                string methodquery = System.Configuration.ConfigurationManager.AppSettings["methodquery"].ToString();
                string res = Component.Data.WebServiceHelper.HttpApi(ServiceUrl_SingleSignon + methodquery, model, "post");
                // HttpApi posts the serialized model; resultdata is applied to the raw response,
                // and its return value is what is parsed below as a JSON array of inventoryitem.
                string resdata = ALSAREL.Component.Data.WebServiceHelper.resultdata(res);
                List<Component.Tools.ToolsModel.ApiModel.inventoryitem> RKDateTable = JsonConvert.DeserializeObject<List<Component.Tools.ToolsModel.ApiModel.inventoryitem>>(resdata);
                // Sorts by skuCode and, within equal codes, by containerCode, using the default
                // string comparer; e.g. (B,1),(A,2),(A,1) becomes (A,1),(A,2),(B,1).
                RKDateTable = RKDateTable.OrderBy(t => t.skuCode).ThenBy(t => t.containerCode).ToList();
                Ext.Net.Store store = dqkc.GetStore();
                // An empty result binds a null DataSource rather than the empty list.
                if (RKDateTable.Count > 0)
                    store.DataSource = RKDateTable;
                else
                    store.DataSource = null;
                // If any step above throws (configuration, HTTP call or parsing), the exception is
                // discarded below and the grid is not rebound.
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
            String fileName = "当前库存表";//文件名

            // HSSF produces the binary .xls format named in the download header.
            HSSFWorkbook workbook = new HSSFWorkbook();

            ISheet sheet = workbook.CreateSheet("库存表");//sheet对象
            //设置导出文件的Sheet名及Excel的列头
            IRow headerRowPart = sheet.CreateRow(0);
            string MATERIAL_CODE = materid.Text;
            string MATERIAL_NAME = matername.Text;
            string TEXTURE = texturedscr.Text;
            string SPEC = specdscr.Text;
            string DeptCode = cbxorganization.Text;

            // This is the same request as in INVENTORYNUM, so the export and the grid show the
            // same rows for the same filter text. Here, though, no catch surrounds the call or the
            // parsing.
            ALSAREL.Component.Tools.ToolsModel.ApiModel.QueryStockReq model = new Component.Tools.ToolsModel.ApiModel.QueryStockReq();
            model.limit = 100000000;
            model.page = 1;
            model.skuCode = materid.Text;
            model.containerCode = matername.Text;
            model.queryMode = "DETAIL";


            string ServiceUrl_SingleSignon = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
            string methodquery = System.Configuration.ConfigurationManager.AppSettings["methodquery"].ToString();
            string res = ALSAREL.Component.Data.WebServiceHelper.HttpApi(ServiceUrl_SingleSignon + methodquery, model, "post");
            string resdata = ALSAREL.Component.Data.WebServiceHelper.resultdata(res);
            List<Component.Tools.ToolsModel.ApiModel.inventoryitem> RKDateTable = JsonConvert.DeserializeObject<List<Component.Tools.ToolsModel.ApiModel.inventoryitem>>(resdata);

            RKDateTable = RKDateTable.OrderBy(t => t.skuCode).ThenBy(t => t.containerCode).ToList();
            fileName += "-";
            // Seven header cells in row 0; the loop fills the columns in the same order from
            // skuCode, skuName, qty, lockedQty, safetyQty, containerCode and positionCode.
            ICell cell = headerRowPart.CreateCell(0);
            cell.SetCellValue("物品编号");
            cell = headerRowPart.CreateCell(1);
            cell.SetCellValue("物品名称");
            cell = headerRowPart.CreateCell(2);
            cell.SetCellValue("当前库存");
            cell = headerRowPart.CreateCell(3);
            cell.SetCellValue("占用库存");
            cell = headerRowPart.CreateCell(4);
            cell.SetCellValue("安全库存");
            cell = headerRowPart.CreateCell(5);
            cell.SetCellValue("容器编码");
            cell = headerRowPart.CreateCell(6);
            cell.SetCellValue("容器位置编码");
            // nn counts the items written, so item nn lands on sheet row nn + 1, below the header.
            int nn = 0;
            foreach (Component.Tools.ToolsModel.ApiModel.inventoryitem pp in RKDateTable)
            {
                headerRowPart = sheet.CreateRow(nn + 1);
                cell = headerRowPart.CreateCell(0);
                // Trim is called directly on each string field, so every item needs non-null
                // skuCode, skuName, containerCode and positionCode, or a NullReferenceException
                // ends the export.
                cell.SetCellValue(pp.skuCode.Trim());
                cell = headerRowPart.CreateCell(1);
                cell.SetCellValue(pp.skuName.Trim());
                cell = headerRowPart.CreateCell(2);
                // Quantities go in as trimmed ToString text, so they become text cells, not
                // numeric ones.
                cell.SetCellValue(pp.qty.ToString().Trim());
                cell = headerRowPart.CreateCell(3);
                cell.SetCellValue(pp.lockedQty.ToString().Trim());
                cell = headerRowPart.CreateCell(4);
                cell.SetCellValue(pp.safetyQty.ToString().Trim());
                cell = headerRowPart.CreateCell(5);
                cell.SetCellValue(pp.containerCode.Trim());
                cell = headerRowPart.CreateCell(6);
                cell.SetCellValue(pp.positionCode.Trim());
                nn++;
            }
            MemoryStream stream = new MemoryStream(); ;
            workbook.Write(stream);

            // The download name is 当前库存表-_ plus today's date as yyyy-MM-dd, URL-encoded as UTF-8
            // so the Chinese name survives in the header.
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.xls", HttpUtility.UrlEncode(fileName + "_" + DateTime.Now.ToString("yyyy-MM-dd"), Encoding.UTF8)));
            Response.BinaryWrite(stream.ToArray());
            // Response.End closes the request after the workbook bytes, so no page markup is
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
            // A 全部 row inserted at index 0 heads the list bound to deptinfo; Getwhouse's table
            // must have a Warehouse_name column or this assignment throws.
            DataRow dr = dt.NewRow();
            dr["Warehouse_name"] = "全部";
            dt.Rows.InsertAt(dr, 0);
            this.deptinfo.DataSource = dt;
            this.deptinfo.DataBind();

        }


        #endregion

    }
}
