/*
 * Previews a bill of materials from an Excel upload and then saves it. btnUpload checks the size
 * and extension, stores the file under ~/Temp with a timestamped name, reads Sheet1 into a
 * DataTable and rebuilds the detail grid's model and columns to show it. btnImport later gets the
 * rows back as JSON from the hdnJson hidden field and saves them against the BomverId query value,
 * then reports success or failure. Between the two steps the server keeps nothing; only the client
 * grid and the hidden field link them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class BomImport : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Event(object sender, DirectEventArgs e)
        {
            bllbombill bllBomBill = new bllbombill();
            string bombillStr = hdnJson.Value.ToString();
            string bomverId = Request.QueryString["BomverId"] ;
            // The JSON must deserialize to a list of WIS_bombill. BomverId is passed on as read,
            // null if the key is absent.
            List<WIS_bombill> BomBilllist = JSON.Deserialize<List<WIS_bombill>>(bombillStr);
            if (bllBomBill.SaveBomBill(BomBilllist, bomverId))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>导入成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>导入失败！</font>");
            }
        }
        protected void btnUpload_Event(object sender, DirectEventArgs e)
        {
            string source = "";
            if (fufDevice.HasFile)
            {
                //保存文件
                source = fufDevice.PostedFile.FileName.ToString();
                int iFileSize = int.Parse(fufDevice.PostedFile.ContentLength.ToString());
                // 5242880 bytes is 5 × 1024 × 1024, the 5 MB limit; a larger file is refused
                // without being saved.
                if (iFileSize > 5242880)//5M
                {
                    X.Msg.Alert("提示信息", "上传文件过大！").Show();
                }
                else
                {
                    // Upper-casing makes the extension check case-insensitive, so "a.xlsx" and
                    // "A.XLSX" both pass.
                    string extName = Path.GetExtension(fufDevice.PostedFile.FileName).ToUpper();
                    if (extName != ".XLS" && extName != ".XLSX")
                    {
                        X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    }
                    else
                    {
                        Random rr = new Random();
                        // The name is the current time to the second plus a random number from 100
                        // to 998, since Next excludes its upper bound, followed by the original
                        // extension. Two uploads in the same second collide only if the random
                        // parts also match.
                        string newFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + rr.Next(100, 999).ToString() +
                                             Path.GetExtension(fufDevice.PostedFile.FileName);
                        string savePath = Server.MapPath("~/Temp/" + newFileName);
                        if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                        }

                        fufDevice.PostedFile.SaveAs(savePath);
                        DataOperator(extName, savePath);
                    }
                }
            }
        }

        /// <summary>
        /// The first argument receives the upper-cased extension and is not read here.
        /// </summary>
        private void DataOperator(string fileName, string savePath)
        {
            // Sheet1 is read with NPOI (.xls and .xlsx); the first row gives the column names.
            DataSet dst = new DataSet();
            NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
            DataTable sheetTable = dst.Tables.Add();
            NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
            // Each header cell's formatted text becomes a column name. The header needs at least
            // three cells, because the renames below index columns 0 to 2.
            foreach (NPOI.SS.UserModel.ICell head in sheet.GetRow(0)) sheetTable.Columns.Add(formatter.FormatCellValue(head));
            // Data starts at row index 1 and rows NPOI returns as null are skipped. Each kept row
            // is read to the header's width, and cells that are absent format as empty text.
            for (int r = 1; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) sheetTable.Rows.Add(Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());
            // The first three columns get "caption|field" names, which DataSetOperator splits into
            // the grid header text and the store field.
            dst.Tables[0].Columns[0].ColumnName = "序号|xuhao";
            dst.Tables[0].Columns[1].ColumnName = "物料编号|material_id";
            dst.Tables[0].Columns[2].ColumnName = "组成数量|single_num";

            DataSetOperator(dst, savePath);
        }

        private void DataSetOperator(DataSet ds, string filePath)
        {
            int col = 0;
            DataTable dt = ds.Tables[0];
            if (dt != null)
            {
                // The grid's reader, selection, columns and model are cleared before rebuilding,
                // so a new upload replaces the previous layout instead of adding to it.
                this.gpnlDataDetail.GetStore().Reader.Clear();
                this.gpnlDataDetail.SelectionModel.Clear();
                this.gpnlDataDetail.ColumnModel.Columns.Clear();
                this.gpnlDataDetail.GetStore().Model.Clear();

                Model m = new Model();
                List<ColumnBase> columns = new List<ColumnBase>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Only columns 1 and 2, material id and quantity, get a model field and a grid
                    // column. Column 0 and any later columns stay in the table but are not shown.
                    if (col > 0 && col < 3) {
                        m.Fields.Add(new ModelField(dc.ColumnName.Split('|')[1], ModelFieldType.String));
                        columns.Add(new Column
                        {
                            ID = dc.ColumnName,
                            Text = dc.ColumnName.Split('|')[0].ToString(),
                            Width = 200,
                            DataIndex = dc.ColumnName.Split('|')[1]
                        });
                        // The DataColumn is renamed to the bare field name so the bound rows match
                        // the model field and the column's DataIndex.
                        dc.ColumnName = dc.ColumnName.Split('|')[1];
                    }
                    col++;
                }

                this.gpnlDataDetail.GetStore().Model.Add(m);
                this.gpnlDataDetail.ColumnModel.Columns.AddRange(columns);
                this.gpnlDataDetail.GetStore().DataSource = dt;
                this.gpnlDataDetail.GetStore().DataBind();
                // Update re-renders the grid so the client receives the new model and columns.
                this.gpnlDataDetail.Update();
            }
        }

        private void FileOperator(string fileName, string savePath)
        {
            // The directory test uses savePath alone, but the file test uses savePath and fileName
            // joined by plain concatenation, so savePath must end with a separator to address a
            // file inside it.
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            if (File.Exists((savePath + fileName)))
            {
                File.Delete((savePath + fileName));
            }

        }
    }
}
