/*
 * Imports measuring-instrument records from an Excel upload in two steps. First, the upload event
 * checks the file's size and extension and saves it under ~/Temp with a generated name. It then
 * reads "Sheet1" into a DataTable and shows that table in a grid whose columns are built at run
 * time. Second, the import event takes the rows the browser posts back as JSON in hdnJson and
 * saves them as EAM_MEASURE records under the current user's ID.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class InstrumentImport : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnImport_Event(object sender, DirectEventArgs e)
        {
            bllInspect bll = new bllInspect();

            String strJsonData = hdnJson.Value.ToString();

            List<EAM_MEASURE> li = JSON.Deserialize<List<EAM_MEASURE>>(strJsonData);

            if (bll.SaveMeasure(li, new LoginUserInfo().UserID))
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
            String filePath = "";
            if (this.fufDevice.HasFile)
            {
                filePath = this.fufDevice.PostedFile.FileName.ToString();
                int size = int.Parse(this.fufDevice.PostedFile.ContentLength.ToString());
                // 5242880 bytes is 5 × 1024 × 1024, a 5 MB limit.
                if (size > 5242880)
                {
                    X.Msg.Alert("提示信息", "上传文件过大！").Show();
                    return;
                }
                // The extension is upper-cased before the check, so ".xls", ".Xlsx" and similar
                // spellings are all accepted.
                string fileEx = System.IO.Path.GetExtension(fufDevice.PostedFile.FileName).ToUpper();
                if (fileEx != ".XLS" && fileEx != ".XLSX")
                {
                    X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    return;
                }
                Random r = new Random();
                // The saved name is a 14-digit timestamp, three random digits (Next's upper bound
                // is exclusive, so 100–998) and the original extension. Two uploads in the same
                // second can still get the same name.
                var newName = DateTime.Now.ToString("yyyyMMddHHmmss") + r.Next(100, 999).ToString() + System.IO.Path.GetExtension(fufDevice.PostedFile.FileName);
                var savePath = Server.MapPath("~/Temp/" + newName);
                if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                }
                fufDevice.PostedFile.SaveAs(savePath);
                DataOperator(fileEx, savePath);

            }

        }

        /// <summary>
        /// Expects a sheet named "Sheet1" whose first row is a header. Row 0 only sets the column
        /// count and is never copied. Empty rows are skipped, and every cell is turned into its
        /// displayed text by DataFormatter. At least 25 columns are needed, because columns 0–24
        /// are renamed by position.
        /// </summary>
        private void DataOperator(string fileName, string savePath)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
            System.Data.DataTable sheetTable = ds.Tables.Add();
            NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
            for (int c = 0; c < sheet.GetRow(0).LastCellNum; c++) sheetTable.Columns.Add();
            for (int r = 1; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) sheetTable.Rows.Add(System.Linq.Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());
            // Each name is "display header|model field". DataSetOperator splits on the '|' to get
            // the grid column title and the field used for binding.
            ds.Tables[0].Columns[0].ColumnName = "计量器具编码|MEASURE_ID";
            ds.Tables[0].Columns[1].ColumnName = "计量器具名称|MEASURE_NAME";
            ds.Tables[0].Columns[2].ColumnName = "计量器具描述|MEASURE_DSCR";
            ds.Tables[0].Columns[3].ColumnName = "类型编码|SORT_ID";
            ds.Tables[0].Columns[4].ColumnName = "类型描述|SORT_NAME";
            ds.Tables[0].Columns[5].ColumnName = "使用状态|STATUS_ID";
            ds.Tables[0].Columns[6].ColumnName = "使用状态描述|STATUS_NAME";
            ds.Tables[0].Columns[7].ColumnName = "负责人|MANAGER";
            ds.Tables[0].Columns[8].ColumnName = "ABC分类|ABC_TYPE";
            ds.Tables[0].Columns[9].ColumnName = "规格型号|SPEC";
            ds.Tables[0].Columns[10].ColumnName = "制造商|MANUFACTURER";
            ds.Tables[0].Columns[11].ColumnName = "供应商|SUPPLIER";
            ds.Tables[0].Columns[12].ColumnName = "资产编码|ASSET_CODE";
            ds.Tables[0].Columns[13].ColumnName = "采购价格|PURCHASE_PRICE";
            ds.Tables[0].Columns[14].ColumnName = "出厂编号|MANUFACTURING_NO";
            ds.Tables[0].Columns[15].ColumnName = "出厂日期|PRODUCTION_DATE";
            ds.Tables[0].Columns[16].ColumnName = "测量范围|MEASUREMENT_RANGE";
            ds.Tables[0].Columns[17].ColumnName = "准确度|ACCURACY";
            ds.Tables[0].Columns[18].ColumnName = "证书编号|CERTIFICATE_NO";
            ds.Tables[0].Columns[19].ColumnName = "安放位置|POSITION";
            ds.Tables[0].Columns[20].ColumnName = "有效期|VALIDITY_PERIOD";
            ds.Tables[0].Columns[21].ColumnName = "启用日期|ENABLE_DATE";
            ds.Tables[0].Columns[22].ColumnName = "检验周期|INSPECTION_CYCLE";
            ds.Tables[0].Columns[23].ColumnName = "序号|SEQ_NO";
            ds.Tables[0].Columns[24].ColumnName = "备注|REMARK";
            DataSetOperator(ds, savePath + fileName);

        }

        private void DataSetOperator(DataSet ds, String filePath)
        {
            // The grid is rebuilt from scratch for each upload. Reader, selection, columns and
            // model are cleared before the new ones are added.
            if (ds.Tables[0] != null)
            {
                DataTable dt = ds.Tables[0];
                this.gpnlDataDetail.GetStore().Reader.Clear();
                this.gpnlDataDetail.SelectionModel.Clear();
                this.gpnlDataDetail.ColumnModel.Columns.Clear();
                this.gpnlDataDetail.GetStore().Model.Clear();

                Model model = new Model();
                List<ColumnBase> li = new List<ColumnBase>();
                foreach (DataColumn dc in dt.Columns)
                {
                    model.Fields.Add(new ModelField(dc.ColumnName.Split('|')[1], ModelFieldType.String));
                    li.Add(new Column()
                    {
                        ID = dc.ColumnName,
                        Text = dc.ColumnName.Split('|')[0].ToString(),
                        Width = 200,
                        DataIndex = dc.ColumnName.Split('|')[1],
                    }
                 );

                    // The column is renamed to the model-field part only, so the DataTable's
                    // column names match the ModelFields when the store binds to it.
                    dc.ColumnName = dc.ColumnName.Split('|')[1];
                }

                this.gpnlDataDetail.GetStore().Model.Add(model);

                this.gpnlDataDetail.ColumnModel.Columns.AddRange(li);

                this.gpnlDataDetail.GetStore().DataSource = dt;
                this.gpnlDataDetail.GetStore().DataBind();
                // Update re-renders the grid so the columns created during this DirectEvent reach
                // the browser.
                this.gpnlDataDetail.Update();

            }
        }

        private void FileOperator(string fileName, string savePath)
        {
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
