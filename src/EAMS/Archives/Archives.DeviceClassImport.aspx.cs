/*
 * Imports device classifications from Excel in two steps. The upload handler checks the file's
 * size and extension, saves it under ~/Temp with a generated name, and reads the sheet named
 * Sheet1 into a DataTable. That table is shown in a grid whose model and columns are rebuilt from
 * it. The import handler then deserializes a JSON array of classification rows from hdnJson and
 * saves them with the current user's id.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using System.Collections.Generic;

namespace ALSAREL.Site.EAMS.Archives
{
    public class DeviceClassImport : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.FileUploadField fufDevice;
        protected Ext.Net.Hyperlink hlkGetHelpInfo;
        protected Ext.Net.Button btnUpload;
        protected Ext.Net.GridPanel gpnlDataDetail;
        protected Ext.Net.Store StoreAll;
        protected Ext.Net.Model Model1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 保存数据按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnImport_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            // Saves whatever array of classification rows the page has placed in hdnJson; only the
            // boolean result of SaveDeviceSort decides the message.
            bllDeviceClassification bll = new bllDeviceClassification();
            string strJson = hdnJson.Value.ToString();
            List<EAM_DEVICE_SORT> listSort = Ext.Net.JSON.Deserialize<List<EAM_DEVICE_SORT>>(strJson);
            if (bll.SaveDeviceSort(listSort, new PageBase.LoginUserInfo().UserID))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>导入成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>导入失败！</font>");
            }
        }
        /// <summary>
        /// 上传excel按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnUpload_Event(object sender, Ext.Net.DirectEventArgs e)
        {
            string fileName = "";

            if (fufDevice.HasFile)
            {
                fileName = fufDevice.PostedFile.FileName.ToString();
                //文件大小限制为最大5M
                int fileSize = int.Parse(fufDevice.PostedFile.ContentLength.ToString());
                // 5242880 is 5 × 1024 × 1024 bytes, so a file of exactly that size is still
                // accepted.
                if (fileSize > 5242880)
                {
                    Ext.Net.X.Msg.Alert("提示信息", "上传文件过大！").Show();
                    return;
                }
                //获取扩展名
                string ex_name = System.IO.Path.GetExtension(fufDevice.PostedFile.FileName).ToUpper();
                //如果不是Excel文件，则阻止上传
                if (ex_name != ".XLS" && (ex_name != ".XLSX"))
                {
                    Ext.Net.X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    return;
                }
                //生成新的文件名
                Random ran = new Random();
                // The extension check is case-insensitive because of ToUpper, but the saved name
                // keeps the extension's original case. The name is a 14-digit timestamp plus a
                // number from 100 to 998, since Random.Next excludes its upper bound, so two
                // uploads in the same second can produce the same name.
                string newName = DateTime.Now.ToString("yyyyMMddHHmmss") + ran.Next(100, 999).ToString() + System.IO.Path.GetExtension(fufDevice.PostedFile.FileName);
                //得到相对于程序根目录的物理路径
                string savePath = Server.MapPath("~/Temp/" + newName);
                //判断文件夹是否存在
                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(savePath)))
                {
                    // ~/Temp is created on first use so that SaveAs does not fail on a missing
                    // folder.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(savePath));
                }
                //保存文件
                fufDevice.PostedFile.SaveAs(savePath);
                //数据操作
                DataOperator(ex_name, savePath);
            }
        }

        private void DataOperator(string fileName, string savePath)
        {
            DataSet ds = new DataSet();
            NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
            System.Data.DataTable sheetTable = ds.Tables.Add();
            NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
            // The first row sets the column count and is treated as a header, so data is read from
            // row 1 through LastRowNum. Rows that NPOI returns as null are skipped, and each cell
            // is stored as the text DataFormatter shows for it.
            for (int c = 0; c < sheet.GetRow(0).LastCellNum; c++) sheetTable.Columns.Add();
            for (int r = 1; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) sheetTable.Rows.Add(System.Linq.Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());
            // Each column gets a "label|FIELD" name that DataSetOperator splits. The header row
            // must give exactly five columns: fewer makes these renames throw, and a sixth column
            // keeps a default name without '|', which fails the split later.
            ds.Tables[0].Columns[0].ColumnName = "分类编码|SORT_ID";
            ds.Tables[0].Columns[1].ColumnName = "分类名称|SORT_NAME";
            ds.Tables[0].Columns[2].ColumnName = "父分类编码|PARENT_ID";
            ds.Tables[0].Columns[3].ColumnName = "备注|REMARK";
            ds.Tables[0].Columns[4].ColumnName = "分类描述|SORT_DSCR";
            DataSetOperator(ds, savePath + fileName);
        }

        private void DataSetOperator(DataSet ds, string filePath)
        {
            DataTable dt = ds.Tables[0];
            if (dt != null)
            {
                // Clearing the reader, selection, columns and model first keeps a second upload
                // from adding to the previous grid layout.
                gpnlDataDetail.GetStore().Reader.Clear();
                gpnlDataDetail.SelectionModel.Clear();
                gpnlDataDetail.ColumnModel.Columns.Clear();
                gpnlDataDetail.GetStore().Model.Clear();
                //创建model model的字段和column映射关系
                var model = new Ext.Net.Model();
                List<Ext.Net.ColumnBase> columns = new List<Ext.Net.ColumnBase>();

                foreach (DataColumn dc in dt.Columns)
                {
                    // For "分类编码|SORT_ID", the text before '|' becomes the column header and
                    // SORT_ID becomes the model field and DataIndex. The column ID keeps the full
                    // name because it is set before the rename below.
                    model.Fields.Add(new Ext.Net.ModelField(dc.ColumnName.Split('|')[1], Ext.Net.ModelFieldType.String));
                    columns.Add(new Ext.Net.Column()
                    {
                        ID = dc.ColumnName,
                        Text = dc.ColumnName.Split('|')[0].ToString(),
                        Width = 200,
                        DataIndex = dc.ColumnName.Split('|')[1]
                    });
                    // Renaming the DataColumn to the bare field name lets the table's rows bind to
                    // the model fields by name.
                    dc.ColumnName = dc.ColumnName.Split('|')[1];
                }
                this.gpnlDataDetail.GetStore().Model.Add(model);
                this.gpnlDataDetail.ColumnModel.Columns.AddRange(columns);

                this.gpnlDataDetail.GetStore().DataSource = dt;
                this.gpnlDataDetail.GetStore().DataBind();
                this.gpnlDataDetail.Update();
            }
        }

        private void FileOperator(string fileName, string savePath)
        {
            //判断文件夹是否存在
            if (!System.IO.Directory.Exists(savePath))
            {
                System.IO.Directory.CreateDirectory(savePath);
            }
            //判断和删除文件
            if (System.IO.File.Exists(savePath + fileName))
            {
                System.IO.File.Delete(savePath + fileName);
            }
        }
    }
}
