/*
 * Imports device records from Excel in two steps. Upload checks the posted file's size and
 * extension and stores it under ~/Temp with a time-based name. It then reads Sheet1 with NPOI into
 * a DataTable, names the 31 columns by position as "label|field", and rebuilds the grid's store
 * model and columns from those names before binding the rows. Import later reads the rows back as
 * a JSON list from hdnJson and passes them, with the current user ID, to SaveDeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using System.IO;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.EAMS.Archives
{
    public partial class DeviceImport : PageBase
    {
     

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The rows to import come from the hidden field hdnJson, not from the server-side
        /// DataTable built during upload.
        /// </summary>
        protected void btnImport_Event(object sender, DirectEventArgs e)
        {  
            #region 数据上传

            bllDevice dllTemp = new bllDevice();      
           string strJson = this.hdnJson.Value.ToString(); //提交的数据集
            // Each JSON object maps to one EAM_DEVICE_INFO, matched by property names such as
            // DEVICE_NO.
            List<EAM_DEVICE_INFO> listValue = JSON.Deserialize<List<EAM_DEVICE_INFO>>(strJson);
            //保存操作
         
            if (dllTemp.SaveDeviceInfo(listValue, new LoginUserInfo().UserID))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>导入成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>导入失败！</font>");
            }

            #endregion


        }

        protected void btnUpload_Event(object sender, DirectEventArgs e)
        {
            string strFileName = "";
            // Without a posted file the handler does nothing and shows no message.
            if (this.fufDevice.HasFile)
            {
                strFileName = this.fufDevice.PostedFile.FileName.ToString();
                //控制上传文件的最大限制单位为M
                int AllowFileSize = int.Parse(this.fufDevice.PostedFile.ContentLength.ToString());
                // The limit is 5 × 1024 × 1024 = 5,242,880 bytes; a larger file is rejected before
                // anything is written to disk.
                if (AllowFileSize > 1024 * 1024 * 5)
                {
                    X.Msg.Alert("提示信息", "上传文件过大！").Show();
                    return;
                }

                // The extension is taken from the client's file name, not from the file's content.
                string fileContentType = Path.GetExtension(this.fufDevice.PostedFile.FileName).ToUpper();
                // The extension check ignores case because it is upper-cased first.
                bool IsValid = fileContentType == ".XLS" || fileContentType == ".XLSX"; ;
                if (!IsValid)
                {
                    X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    return;
                }
                //以当前服务器的时间作为文件名称
                
                Random random = new Random();
                // The name is 14 timestamp digits, then random.Next(100, 999), which gives
                // 100–998, then the original extension. Two uploads in the same second collide
                // only when the random numbers match.
                string strFileDateName = DateTime.Now.ToString("yyyyMMddHHmmss") + random.Next(100, 999).ToString() + Path.GetExtension(this.fufDevice.PostedFile.FileName);
                string savePath = Server.MapPath("~/Temp/" + strFileDateName);

                //判断文件路径是否存在,不存在建立
                if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                }

                //保存文件   
                this.fufDevice.PostedFile.SaveAs(savePath);
                // The upper-cased extension is passed on as the fileName argument.
                DataOperator(fileContentType, savePath);


            }
        }

        //加载导入文件数据
        private void DataOperator(string fileName, string savePath)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            // Only the sheet named Sheet1 is read (NPOI: .xls and .xlsx); the first row is taken as
            // column headings and not as data.
            NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
            System.Data.DataTable sheetTable = ds.Tables.Add();
            NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
            // The header row sets the column count; NPOI's LastCellNum is one past the last cell
            // index, so a 31-cell header gives 31 columns.
            for (int c = 0; c < sheet.GetRow(0).LastCellNum; c++) sheetTable.Columns.Add();
            // Rows 1 to LastRowNum inclusive are read, and null rows are skipped. Each cell is
            // turned into its displayed text by DataFormatter.
            for (int r = 1; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null) sheetTable.Rows.Add(System.Linq.Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());

            // Columns are renamed by position, so the sheet's column order must match this list,
            // and a header with fewer than 31 cells makes this indexing throw. Each name holds the
            // grid heading before the '|' and the model field after it.
            ds.Tables[0].Columns[0].ColumnName = "设备编码|DEVICE_NO";
            ds.Tables[0].Columns[1].ColumnName = "设备名称|DEVICE_NAME";
            ds.Tables[0].Columns[2].ColumnName = "设备描述|DEVICE_DSCR";
            ds.Tables[0].Columns[3].ColumnName = "设备专业|MAJOR_ID";
            ds.Tables[0].Columns[4].ColumnName = "设备专业描述|MAJOR_NAME";
            ds.Tables[0].Columns[5].ColumnName = "设备分类|SORT_ID";
            ds.Tables[0].Columns[6].ColumnName = "设备分类描述|SORT_NAME";
            ds.Tables[0].Columns[7].ColumnName = "使用状态|STATUS_ID";
            ds.Tables[0].Columns[8].ColumnName = "使用状态描述|STATUS_NAME";
            ds.Tables[0].Columns[9].ColumnName = "运行状态|RUNNING_STATUS";
            ds.Tables[0].Columns[10].ColumnName = "运行状态描述|RUNNINGSTATUS_NAME";
            ds.Tables[0].Columns[11].ColumnName = "所属装置|EQ_ID";
            ds.Tables[0].Columns[12].ColumnName = "所属装置描述|EQ_NAME";
            ds.Tables[0].Columns[13].ColumnName = "所属单位|DEPT_ID";
            ds.Tables[0].Columns[14].ColumnName = "所属单位描述|DEPT_NAME";
            ds.Tables[0].Columns[15].ColumnName = "设备负责人|MANAGER";
            ds.Tables[0].Columns[16].ColumnName = "规格型号|SPEC";
            ds.Tables[0].Columns[17].ColumnName = "制造商|MANUFACTURER";
            ds.Tables[0].Columns[18].ColumnName = "供应商|SUPPLIER";
            ds.Tables[0].Columns[19].ColumnName = "出厂编号|MANUFACTURING_NO";
            ds.Tables[0].Columns[20].ColumnName = "出厂日期|PRODUCTION_DATE";
            ds.Tables[0].Columns[21].ColumnName = "安装日期|INSTALLATION_DATE";
            ds.Tables[0].Columns[22].ColumnName = "投用日期|ENABLE_DATE";
            ds.Tables[0].Columns[23].ColumnName = "资产代码|ASSET_CODE";
            ds.Tables[0].Columns[24].ColumnName = "设备位号|DEVICE_TAG";
            ds.Tables[0].Columns[25].ColumnName = "设备重量|DEVICE_WEIGHT";
            ds.Tables[0].Columns[26].ColumnName = "采购价格|PURCHASE_PRICE";
            ds.Tables[0].Columns[27].ColumnName = "检验周期|INSPECTION_CYCLE";
            ds.Tables[0].Columns[28].ColumnName = "备注|REMARK";
            ds.Tables[0].Columns[29].ColumnName = "序号|SEQ_NO";
            ds.Tables[0].Columns[30].ColumnName = "位置|POSITION";


            DataSetOperator(ds, savePath + fileName);
        }

        //datatable赋值到GridPanel
        private void DataSetOperator(System.Data.DataSet ds, string filePath)
        {
            // This is the single table added in DataOperator.
            System.Data.DataTable dt = ds.Tables[0];
            if (dt != null)
            {
                // The reader, selection, columns and model are all cleared, so the grid shows only
                // the columns of the file just uploaded.
                this.gpnlDataDetail.GetStore().Reader.Clear();// 清空store里reader
                this.gpnlDataDetail.SelectionModel.Clear();//清空选择框选择记录
                this.gpnlDataDetail.ColumnModel.Columns.Clear();//清空所有列    

                this.gpnlDataDetail.GetStore().Model.Clear();//清空store的数据模型

                

                Model devModel = new Model();
                List<ColumnBase> devcolumns = new List<ColumnBase>();
                string strColumn; 
                foreach (System.Data.DataColumn cl in dt.Columns)
                {
                    strColumn = cl.ColumnName;

                    // For "设备名称|DEVICE_NAME", the field is DEVICE_NAME and the heading is 设备名称. A
                    // column without '|', such as an auto-named extra column from a header wider
                    // than 31 cells, makes Split('|')[1] throw.
                    devModel.Fields.Add(new ModelField(strColumn.Split('|')[1], ModelFieldType.String));
                    devcolumns.Add(new Column { ID = cl.ColumnName, Text = strColumn.Split('|')[0].ToString(), Width = 200, DataIndex = strColumn.Split('|')[1] });
                    // Renaming the DataTable column to the field name lets the store match the
                    // data to each column's DataIndex when binding.
                    cl.ColumnName = strColumn.Split('|')[1];
                }

                this.gpnlDataDetail.GetStore().Model.Add(devModel);
                this.gpnlDataDetail.ColumnModel.Columns.AddRange(devcolumns);

                this.gpnlDataDetail.GetStore().DataSource = dt;
                this.gpnlDataDetail.GetStore().DataBind();
                // Update sends the rebuilt grid to the browser in the direct-event response.
                this.gpnlDataDetail.Update();
            }
        }

        /// <summary>
        /// Ensures the folder exists and deletes any file already at savePath + fileName. Because
        /// the path is built by plain concatenation, savePath needs a trailing separator.
        /// </summary>
        private void FileOperator(string fileName, string savePath)
        {
            //判断文件路径是否存在,不存在建立
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            //如果存在这个文件删除
            if (System.IO.File.Exists(savePath + fileName))
            {
                System.IO.File.Delete(savePath + fileName);
            }
        }
    }
}
