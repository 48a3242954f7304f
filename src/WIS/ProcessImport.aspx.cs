/*
 * Lets a user upload an Excel sheet of process steps, preview it in the gpnlDataDetail grid, and
 * later save rows sent back as JSON. btnUpload_Event checks the file's size and extension, stores
 * it under ~/Temp and calls DataOperator. DataOperator reads Sheet1 into a DataTable, turns the
 * two yes/no columns into 1 or 0 and renames the first eight columns to "label|field" pairs.
 * DataSetOperator rebuilds the grid from those pairs and binds the table. btnImport_Event runs as
 * a separate request and saves whatever JSON hdnJson holds, together with the BomverId and
 * materialid query values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using System.IO;
using System.Data;
using System.Data.OleDb;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.WIS
{
    public partial class ProcessImport : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The JSON is deserialized straight into WIS_processbill objects, so its property names
        /// must match that model. Both query values are passed on as read, or null when absent. The
        /// message shown depends only on the boolean from SaveProcessBill.
        /// </summary>
        protected void btnImport_Event(object sender, DirectEventArgs e)
        {
            bllProcessBill pbbll = new bllProcessBill();
            string json = hdnJson.Value.ToString();
            //获取历史版本
            string BomverId = Request.QueryString["BomverId"];
            //获取物料id
            string materialid = Request.QueryString["materialid"];
            List<WIS_processbill> modellist = JSON.Deserialize<List<WIS_processbill>>(json);
            if (pbbll.SaveProcessBill(modellist, BomverId, materialid))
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
            //获取文件名
            string fileName = "";

            //判断文件是否为空
            if (fufDevice.HasFile)
            {
                fileName = fufDevice.PostedFile.FileName.ToString();
                // ContentLength is in bytes, so the limit is 5 * 1024 * 1024 = 5,242,880 and a
                // file of exactly that size is accepted. The extension test below ignores case
                // because both sides are upper-cased.
                int fileLength = int.Parse(fufDevice.PostedFile.ContentLength.ToString());
                //限制文件大小
                if (fileLength > 5 * 1024 * 1024)
                {
                    X.Msg.Alert("提示信息", "上传文件过大！").Show();
                }
                else
                {
                    //获取文件类型后缀名（也可根据需求取其他属性）
                    string extension = Path.GetExtension(fufDevice.PostedFile.FileName).ToUpper();
                    //限制文件类型
                    if (extension != ".XLS" && extension != ".XLSX")
                    {
                        X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    }
                    else
                    {
                        //生成随机数（避免文件重名覆盖）
                        Random rd = new Random();
                        //生成文件名称
                        string saveFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + rd.Next(100, 999).ToString() + Path.GetExtension(fufDevice.PostedFile.FileName);
                        //文件保存路径
                        string savePath = Server.MapPath("~/Temp/" + saveFileName);

                        //判断表格中的文件路径是否存在
                        if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                        }
                        // The stored name is the yyyyMMddHHmmss time, then rd.Next(100, 999),
                        // which gives 100 to 998, then the extension in its original case. Two
                        // uploads in the same second share a path when their random parts match.
                        fufDevice.PostedFile.SaveAs(savePath);
                        DataOperator(extension, savePath);
                    }
                }
            }
        }
        //操作excel文件
        private void DataOperator(string fileName, string savePath)
        {
            // Sheet1 is read with NPOI (.xls and .xlsx); the first row gives the column names.
            DataSet ds = new DataSet();
            NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
            DataTable sheetTable = ds.Tables.Add();
            NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
            // Each header cell's displayed text becomes a column name, so a repeated header makes
            // Columns.Add throw. LastRowNum is the zero-based index of the last row, so the loop
            // reaches every data row, skips absent rows and reads exactly as many cells per row as
            // there are header columns.
            foreach (NPOI.SS.UserModel.ICell head in sheet.GetRow(0)) sheetTable.Columns.Add(formatter.FormatCellValue(head));
            for (int r = 1; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) sheetTable.Rows.Add(Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());
            DataTable dt = ds.Tables[0];
            // Only rows whose 工序号 is neither null nor 0 get the yes/no conversion. The headers
            // 工序号, 是否必检 and 是否准备工序 must exist, or the filter and indexers throw. A cell reading 是
            // becomes 1 and anything else becomes 0, kept as text in the string column.
            DataRow[] drs2 = dt.Select("isnull(工序号,0)<>0");
            foreach (DataRow item in drs2)
            {
                item["是否必检"] = item["是否必检"].ToString() == "是" ? 1 : 0;
                item["是否准备工序"] = item["是否准备工序"].ToString() == "是" ? 1 : 0;
            }
            // Renaming goes by position, so the sheet needs at least eight columns in this order.
            // The part before | is the grid header and the part after it is the store field.
            ds.Tables[0].Columns[0].ColumnName = "序号|xuhao";
            ds.Tables[0].Columns[1].ColumnName = "工序号|process_code";
            ds.Tables[0].Columns[2].ColumnName = "工序名称|process_name";
            ds.Tables[0].Columns[3].ColumnName = "工序名描述|process_dscr";
            ds.Tables[0].Columns[4].ColumnName = "单位工时|hour";
            ds.Tables[0].Columns[5].ColumnName = "工时单位|hourunit";
            ds.Tables[0].Columns[6].ColumnName = "是否必检|ischeck";
            ds.Tables[0].Columns[7].ColumnName = "是否准备工序|isprepare";

            DataSetOperator(ds, savePath);
        }

        /// <summary>
        /// Reader, selection, columns and model are cleared first, so a second upload does not add
        /// to the first one's columns. Only columns 1 to 7 enter the grid, while column 0 and any
        /// later column keep their names in the table. For "工序号|process_code" the header is 工序号,
        /// the field and DataIndex are process_code, and the column ID keeps the whole pair. The
        /// table column is then renamed to process_code so the bound rows match the field.
        /// </summary>
        private void DataSetOperator(DataSet ds, string filePath)
        {
            int i = 0;
            DataTable dt = ds.Tables[0];
            if (dt != null)
            {
                this.gpnlDataDetail.GetStore().Reader.Clear();
                this.gpnlDataDetail.SelectionModel.Clear();
                this.gpnlDataDetail.ColumnModel.Columns.Clear();
                this.gpnlDataDetail.GetStore().Model.Clear();
                Model m = new Model();
                List<ColumnBase> list = new List<ColumnBase>();
                //生成数据结构
                foreach (DataColumn var in dt.Columns)
                {
                    if (i > 0 && i < 8)
                    {
                        m.Fields.Add(new ModelField(var.ColumnName.Split('|')[1], ModelFieldType.String));
                        list.Add(new Column { ID = var.ColumnName, Text = var.ColumnName.Split('|')[0].ToString(), Width = 200, DataIndex = (var.ColumnName.Split('|'))[1] });
                        var.ColumnName = (var.ColumnName.Split('|'))[1].ToString();
                    }
                    i++;
                }
                this.gpnlDataDetail.GetStore().Model.Add(m);
                this.gpnlDataDetail.ColumnModel.Columns.AddRange(list);
                this.gpnlDataDetail.GetStore().DataSource = dt;
                this.gpnlDataDetail.GetStore().DataBind();
                this.gpnlDataDetail.Update();
            }
        }

        //判断文件是否在导出路径下，如果存在则删除
        private void FileOperator(string fileName, string savePath)
        {
            // savePath is used as a directory and fileName is joined to it by plain concatenation,
            // so savePath needs a trailing separator.
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }
            if (File.Exists(savePath + fileName))
            {
                File.Delete(savePath + fileName);
            }
        }
    }
}
