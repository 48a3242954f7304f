/*
 * Imports material master data from a spreadsheet in three user-driven steps that share state only
 * through page controls. Upload saves the file under ~/Temp, reads Sheet1 into a DataTable whose
 * columns are named by position, drops blank rows and rebuilds the grid from that table. Check
 * reads the rows back from hdnJson and validates them in stages, enabling the import button only
 * when no message was produced. Import turns the rows into BOM_MATERIAL objects, resolves
 * descriptions to ids through the same lookups Check uses, refuses the whole batch if any material
 * id already exists, and otherwise hands all rows to one import call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using DotNetUI = ALSAREL.Component.Tools.DotNetUI;
using System.Text;
using System.Data;
using System.Web;

namespace ALSAREL.Site.BOM
{
    public class MaterialListimport : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ResourceManager MainResourceMgr;
        /// <summary>
        /// Holds the grid rows as a JSON array of objects mapping column name to cell text; both
        /// the check and the import read it, and each row must carry every key they index.
        /// </summary>
        protected Hidden hdnJson;
        protected Hidden txtNum;
        protected Hidden txtHasWorked;
        protected Hidden txtMaterialCode;
        protected Hidden txtMaterialName;
        protected Hidden txtMaterialSpec;
        protected Hidden txtMacModel;
        protected Hidden txtLine;
        protected Hidden txtCuster_name;
        protected Hidden hdnpplan_id;
        protected Hidden hidScheduleID;
        protected Hidden hidMaterialID;
        protected Hidden hdnFlag;
        protected Hidden txtIP;
        protected Hidden txtSHIFTID;
        protected Hidden txtWorkerNo;
        protected Hidden hdnStationcode;
        protected Hidden txtSHIFTNAME;
        protected Hidden lineid;
        protected Hidden txtBz_code;
        protected Hidden txtSale_order;
        protected Hidden txtSale_order_seq;
        protected Hidden txtpid;
        protected Hidden txtunitname;
        protected Hidden txtzbcode;
        protected FileUploadField fufDevice;
        protected Hyperlink hlkGetHelpInfo;
        protected NumberField txttime;
        protected Button btnUpload;
        protected Button btnImport;
        protected GridPanel gpnlDataDetail;
        protected Store StoreAll;
        protected Model Model1;
        protected Panel pnlCheckMsg;
        protected Panel pnlImportMsg;

        /// <summary>
        /// Business objects are created with the page instance, so each request gets its own set.
        /// </summary>
        bllMaterial _bllMaterial = new bllMaterial();
        bllMaterialSort _bllMaterialSort = new bllMaterialSort();
        bllWms_Warehouse _bllWms_Warehouse = new bllWms_Warehouse();
        #region 页面加载

        /// <summary>
        /// Nothing is prepared on load; all work happens in the direct events below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        #endregion

        #region 物料主数据上传

        /// <summary>
        /// 物料数据上传处理
        /// </summary>
        protected void btnImport_Event(object sender, DirectEventArgs e)
        {
            int count = 0;
            // Import is switched off at the start of the run; btnCheck_Event is the only method
            // here that enables it.
            btnImport.Enabled = false;
            // The payload is URL-decoded as UTF-8 and then parsed as an array of rows.
            string json = HttpUtility.UrlDecode(hdnJson.Value.ToString(), Encoding.UTF8);
            var InStringArr = JSON.Deserialize<Dictionary<string, string>[]>(json);
            List<BOM_MATERIAL> loadModels = new List<BOM_MATERIAL>();
            // Each key read below must exist in every row, or the dictionary indexer throws; the
            // keys match the column names DataOperator assigns.
            foreach (var InDictionary in InStringArr)
            {
                BOM_MATERIAL material = new BOM_MATERIAL();
                material.MATERIAL_ID = InDictionary["MATERIAL_ID"];
                material.MATERIAL_NAME = InDictionary["MATERIAL_NAME"];
                material.MATERIAL_DSCR = InDictionary["MATERIAL_DSCR"];
                material.SPEC_DSCR = InDictionary["SPEC_DSCR"];
                material.TEXTURE_DSCR = InDictionary["TEXTURE_DSCR"];
                material.UNIT = InDictionary["UNIT"];
                material.MATERIAL_RESOURCE_DSCR = InDictionary["MATERIAL_RESOURCE_DSCR"];
                material.MATERIAL_TYPE_DSCR = InDictionary["MATERIAL_TYPE_DSCR"];
                material.MATERIAL_SORT_DSCR = InDictionary["MATERIAL_SORT_DSCR"];
                material.MATERIAL_STATUS_DSCR = InDictionary["MATERIAL_STATUS_DSCR"];
                // MATERIAL_LENGTH carries the warehouse name only until the second loop resolves
                // it to Warehouse_id and then clears it.
                material.MATERIAL_LENGTH = InDictionary["Warehouse_name"];
                // An empty numeric cell leaves the property at its default; a non-empty one must
                // parse, which btnCheck_Event has already tested with decimal.TryParse.
                if (!string.IsNullOrEmpty(InDictionary["Inventory_min"]))
                    material.Inventory_min = double.Parse(InDictionary["Inventory_min"]);
                if (!string.IsNullOrEmpty(InDictionary["Inventory_max"]))
                    material.Inventory_max = double.Parse(InDictionary["Inventory_max"]);
                if (!string.IsNullOrEmpty(InDictionary["SEQ_NO"]))
                    material.SEQ_NO = decimal.Parse(InDictionary["SEQ_NO"]);
                if (!string.IsNullOrEmpty(InDictionary["ABILITY_NUM"]))
                    material.ABILITY_NUM = decimal.Parse(InDictionary["ABILITY_NUM"]);
                // Only the exact text 在库 gives 1; any other value, including an empty cell, gives
                // 0.
                material.INSTOCK_FLAG = InDictionary["INSTOCK_FLAG"] == "在库" ? 1 : 0;
                material.REMARK = InDictionary["REMARK"];
                


                loadModels.Add(material);
            }

           

            // Lookups are fetched once for the whole batch rather than per row.
            var sd = new bllDictionary();
            var MaterialResource = _bllMaterial.material_resource;
            var MaterialStatus = _bllMaterial.material_status;
            var MaterialType = _bllMaterial.material_type;
            var Unit = _bllMaterial.GetUnit();
            var Warehouse = _bllWms_Warehouse.GetModelList(" enable=0 ");
            var MateID = _bllMaterial.GetMateID();
            foreach (var ls in loadModels)
            {
                // Each row reads the current user and DateTime.Now on its own, so timestamps
                // within one batch can differ slightly.
                ls.CREATE_USER = DotNetUser.GetUser().UserID;
                ls.CREATE_DATE = DateTime.Now;
               
                //物料状态-dscr对应系统字典id
                if (ls.MATERIAL_STATUS_DSCR != null)
                {
                    // Status, source and type descriptions are turned into ids by indexing the
                    // lookups; btnCheck_Event rejects any description whose key is missing from
                    // the same lookup before import is enabled.
                    ls.MATERIAL_STATUS = MaterialStatus[ls.MATERIAL_STATUS_DSCR];
                }
                //物料来源-dscr对应系统字典id
                if (ls.MATERIAL_RESOURCE_DSCR != null)
                {
                    ls.MATERIAL_RESOURCE = MaterialResource[ls.MATERIAL_RESOURCE_DSCR];
                }
                //物料类型-dscr对应系统字典id
                if (ls.MATERIAL_TYPE_DSCR != null)
                {
                    ls.MATERIAL_TYPE = MaterialType[ls.MATERIAL_TYPE_DSCR];
                }
                
                //物料分类dscr对应系统物料分类id
                ls.MATERIAL_SORT = MateID.Where(t => t.SORT_NAME == ls.MATERIAL_SORT_DSCR).Select(t => t.SORT_ID).FirstOrDefault();
                // Warehouse names are matched exactly against warehouses loaded with the "
                // enable=0 " filter; with no match FirstOrDefault leaves the default value, as the
                // sort lookup above does.
                ls.Warehouse_id = Warehouse.Where(t => t.Warehouse_name == ls.MATERIAL_LENGTH).Select(t => t.Warehouse_id).FirstOrDefault();
                ls.MATERIAL_LENGTH = null;
            }

            // All ids in the batch are sent in one call, and the returned list holds those already
            // stored.
            var devicelict = loadModels.Select(x => x.MATERIAL_ID).ToList();
            var existDeviceNos = _bllMaterial.ExistDeviceNos(devicelict);
            // If even one id exists, nothing is imported; every existing id is listed,
            // HTML-encoded, in the import panel.
            if (existDeviceNos.Count > 0)
            {
                StringBuilder str = new StringBuilder();
                foreach (var item in existDeviceNos)
                {
                    str.Append(string.Format("设备编码【{0}】已存在<br />", HttpUtility.HtmlEncode(item)));
                }
                pnlImportMsg.Html = str.ToString();
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "<font color='red'>设备编码重复，请重新输入！</font>");
            }
            else
            {
                // A result of -1 is treated as failure; any other value counts as success.
                if (_bllMaterial.ImportDevices(loadModels) != -1)
                {
                    this.btnImport.Disable();
                    this.pnlImportMsg.Html = "<span style='color:green;'>导入成功！</span>";
                    DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>导入成功！</font>");
                }
                else
                {
                    DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>导入失败！</font>");
                }
            }
        }

        /// <summary>
        /// 校验数据
        /// </summary>
        protected void btnCheck_Event(object sender, DirectEventArgs e)
        {
            // All lookups are loaded up front, even when the early checks below return before
            // using them.
            List<WELVALIA_UNIT> Unit = _bllMaterial.GetUnit();
            List<WMS_Warehouse> Warehouse = _bllWms_Warehouse.GetModelList(" enable=0 ");
            var MateID = _bllMaterial.GetMateID();
            var colName = _bllMaterial.Materialimpot;
            var MaterialResource = _bllMaterial.material_resource;
            var MaterialStatus = _bllMaterial.material_status;
            var MaterialType = _bllMaterial.material_type;

            // Only the exact text [] counts as no data; the string is parsed without URL decoding.
            string json = hdnJson.Value.ToString();

            if (json == "[]")
            {
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>无校验数据！</font>");
                return;
            }

            var InStringArr = JSON.Deserialize<Dictionary<string, string>[]>(json);
            StringBuilder strMessage = new StringBuilder();
            // Collects ids already seen, so the second and later copies are reported; ids A, B, A
            // give one message for A.
            List<string> listString = new List<string>();
            foreach (var InDictionary in InStringArr)
            {
                if (!listString.Contains(InDictionary["MATERIAL_ID"]))
                {
                    listString.Add(InDictionary["MATERIAL_ID"]);
                }
                else
                {
                    strMessage.Append(string.Format("【{0}】重复<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                // The blank-id message is added once per blank row; two blank ids also trigger a
                // duplicate message for the empty value.
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_ID"]))
                {
                    strMessage.Append(string.Format("物料编码有存在为空的数据，请检查<br />"));
                }
            }
            // Validation runs in stages, and each later stage runs only if no message exists yet,
            // so the user sees one kind of error at a time; this first stage returns at once.
            if (strMessage.ToString().Length > 0)
            {
                pnlCheckMsg.Html = strMessage.ToString();
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>校验失败！</font>");
                return;
            }

            // Required fields are name, source, type, sort, status, warehouse, minimum inventory
            // and in-stock flag; unit, description and spec may be blank.
            foreach (var InDictionary in InStringArr)
            {
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_NAME"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，物料名称有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_RESOURCE_DSCR"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，物料来源有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_TYPE_DSCR"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，物料类型有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_SORT_DSCR"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，物料分类有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                if (string.IsNullOrEmpty(InDictionary["MATERIAL_STATUS_DSCR"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，标准与否有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
                if (string.IsNullOrEmpty(InDictionary["Warehouse_name"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，所属仓库有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
               
                if (string.IsNullOrEmpty(InDictionary["Inventory_min"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，安全库存有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }

                if (string.IsNullOrEmpty(InDictionary["INSTOCK_FLAG"]))
                {
                    strMessage.Append(string.Format("物料编码:【{0}】，是否在库有存在为空的数据，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"])));
                }
            }

            // Existence checks run only once every required field is filled.
            if (strMessage.ToString().Length == 0)
            {
                foreach (var InDictionary in InStringArr)
                {
                    if (!string.IsNullOrEmpty(InDictionary["UNIT"]))
                    {
                        // A unit is optional, but a filled one must equal a UNIT_NAME exactly,
                        // since string comparison here is case-sensitive.
                        if (!Unit.Select(t => t.UNIT_NAME).Contains(InDictionary["UNIT"]))
                            strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该计量单位【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["UNIT"])));
                    }
                    if (!string.IsNullOrEmpty(InDictionary["Warehouse_name"]))
                    {
                        // Only warehouses loaded with the " enable=0 " filter are accepted, the
                        // same list the import resolves names against.
                        if (!Warehouse.Select(t => t.Warehouse_name).Contains(InDictionary["Warehouse_name"]))
                            strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该所属仓库【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["Warehouse_name"])));
                    }
                    if (!string.IsNullOrEmpty(InDictionary["MATERIAL_SORT_DSCR"]))
                    {
                        if (!MateID.Select(t => t.SORT_NAME).Contains(InDictionary["MATERIAL_SORT_DSCR"]))
                            strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该物料分类【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["MATERIAL_SORT_DSCR"])));
                    }
                    // Status, source and type are checked by key in the same lookups the import
                    // indexes, so a row that passes here can be resolved there.
                    if (!string.IsNullOrEmpty(InDictionary["MATERIAL_STATUS_DSCR"]) && !MaterialStatus.ContainsKey(InDictionary["MATERIAL_STATUS_DSCR"]))
                        strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该标准与否【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["MATERIAL_STATUS_DSCR"])));
                    if (!string.IsNullOrEmpty(InDictionary["MATERIAL_RESOURCE_DSCR"]) && !MaterialResource.ContainsKey(InDictionary["MATERIAL_RESOURCE_DSCR"]))
                        strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该物料来源【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["MATERIAL_RESOURCE_DSCR"])));
                    if (!string.IsNullOrEmpty(InDictionary["MATERIAL_TYPE_DSCR"]) && !MaterialType.ContainsKey(InDictionary["MATERIAL_TYPE_DSCR"]))
                        strMessage.Append(string.Format("物料编码:【{0}】,系统不存在该物料类型【{1}】，请检查<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), HttpUtility.HtmlEncode(InDictionary["MATERIAL_TYPE_DSCR"])));


                }
            }

            // Minimum inventory must parse as a decimal; a cell holding "12.5" passes, one holding
            // "12a" adds a message whose column caption comes from the Materialimpot lookup.
            if (strMessage.ToString().Length == 0)
            {
                var cols = new[] { "Inventory_min" };
                foreach (var col in cols)
                {
                    foreach (var InDictionary in InStringArr)
                    {
                        if (InDictionary.ContainsKey(col))
                        {
                            if (string.IsNullOrEmpty(InDictionary[col]))
                            {
                                strMessage.Append(string.Format("{0}：【{1}】字段不能为空<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), colName[col]));
                            }
                            decimal temp;
                            // decimal.TryParse uses the current culture, so the accepted decimal
                            // separator follows the server setting.
                            if (!string.IsNullOrEmpty(InDictionary[col]) && (!decimal.TryParse(InDictionary[col], out temp)))
                            {
                                strMessage.Append(string.Format("{0}：【{1}】字段非数字<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), colName[col]));
                            }
                        }
                    }
                }
            }

            // Maximum inventory, sequence and ability may be blank but, when filled, must also
            // parse as decimals.
            if (strMessage.ToString().Length == 0)
            {
                var cols2 = new[] {"Inventory_max","SEQ_NO","ABILITY_NUM"};
                foreach (var col in cols2)
                {
                    foreach (var InDictionary in InStringArr)
                    {
                        if (InDictionary.ContainsKey(col))
                        {
                            decimal temp;
                            if (!string.IsNullOrEmpty(InDictionary[col]) && (!decimal.TryParse(InDictionary[col], out temp)))
                            {
                                strMessage.Append(string.Format("{0}：【{1}】字段非数字<br />", HttpUtility.HtmlEncode(InDictionary["MATERIAL_ID"]), colName[col]));
                            }
                        }
                    }
                }
            }

            // With no messages, the success text replaces the empty string and import is enabled;
            // otherwise the collected messages are shown.
            string strMessage2 = strMessage.ToString();
            if (!(strMessage2.Length > 0))
            {
                strMessage2 = "<span style='color:green;'>校验成功！</span>";
                this.btnImport.Enable();
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>校验成功！</font>");
            }
            else
            {
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>校验失败！</font>");
            }
            // The check panel always ends up with either the error list or the success text.
            pnlCheckMsg.Html = strMessage2;
        }

        /// <summary>
        /// 上传excel
        /// </summary>
        protected void btnUpload_Event(object sender, DirectEventArgs e)
        {
            string fileName = "";
            // With no file posted, nothing is read and import is simply disabled.
            if (fufDevice.HasFile == true)
            {
                fileName = fufDevice.PostedFile.FileName.ToString();
                int filelen2 = int.Parse(fufDevice.PostedFile.ContentLength.ToString()); //文件体积
                // The limit is 5 * 1024 * 1024 = 5,242,880 bytes; a larger file is rejected before
                // anything is saved.
                if (filelen2 > 5 * 1024 * 1024)
                {
                    X.Msg.Alert("提示信息", "上传文件过大！").Show();
                    return;
                }
                // The extension is upper-cased, so .xlsx and .XLSX are accepted alike.
                string typename3 = Path.GetExtension(fufDevice.PostedFile.FileName).ToUpper();
                if (typename3 != ".XLS" && typename3 != ".XLSX" && typename3 != ".CSV")    //判断上传文件的类型
                {
                    X.Msg.Alert("提示信息", "文件格式不正确！").Show();
                    return;
                }


                Random ran = new Random();
                // The name is the 14-digit timestamp, three random digits from 100 to 998 and the
                // original extension, which keeps uploads within the same second apart in most
                // cases.
                string newFileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ran.Next(100, 999).ToString() + Path.GetExtension(fufDevice.PostedFile.FileName);
                // Server.MapPath turns the app-relative path into a physical path under the site's
                // Temp folder.
                string savePath = Server.MapPath(@"~/Temp/" + newFileName);
                //如果目录不存在，则执行创建操作。
                if (!Directory.Exists(Path.GetDirectoryName(savePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(savePath));
                }
                fufDevice.PostedFile.SaveAs(savePath);


                // The upper-cased extension is passed on together with the saved path.
                DataOperator(typename3, savePath);
            }
           
            (btnImport).Disable();
         
        }

        /// <summary>
        /// 数据查询
        /// </summary>
        /// <param name="fileName">文件扩展名</param>
        /// <param name="savePath">保存路径</param>
        private void DataOperator(string fileName, string savePath)
        {
            DataSet result = new DataSet();
            try
            {
                // Only a sheet named Sheet1 is read (NPOI: .xls and .xlsx); the first row is taken as
                // column headings, and cells are read as the text they show, so codes like 00123 keep
                // their leading zeros.
                NPOI.SS.UserModel.ISheet sheet = NPOI.SS.UserModel.WorkbookFactory.Create(savePath).GetSheet("Sheet1");
                DataTable sheetTable = result.Tables.Add();
                NPOI.SS.UserModel.DataFormatter formatter = new NPOI.SS.UserModel.DataFormatter();
                // The heading row sets the column count; LastCellNum is one past the last cell
                // index, so 17 heading cells give 17 columns.
                for (int c = 0; c < sheet.GetRow(0).LastCellNum; c++) sheetTable.Columns.Add();
                // Data starts at the second sheet row, and rows with no cells at all are skipped.
                for (int r = 1; r <= sheet.LastRowNum; r++)
                    if (sheet.GetRow(r) != null) sheetTable.Rows.Add(Enumerable.Range(0, sheetTable.Columns.Count).Select(c => (object)formatter.FormatCellValue(sheet.GetRow(r).GetCell(c))).ToArray());

                // Columns are renamed by position, so the template's column order must match this
                // list; fewer than 17 columns throws and is reported as a wrong template.
                result.Tables[0].Columns[0].ColumnName = "MATERIAL_ID";
                result.Tables[0].Columns[1].ColumnName = "MATERIAL_NAME";
                result.Tables[0].Columns[2].ColumnName = "MATERIAL_DSCR";
                result.Tables[0].Columns[3].ColumnName = "TEXTURE_DSCR";
                result.Tables[0].Columns[4].ColumnName = "SPEC_DSCR";
                result.Tables[0].Columns[5].ColumnName = "UNIT";
                result.Tables[0].Columns[6].ColumnName = "MATERIAL_RESOURCE_DSCR";
                result.Tables[0].Columns[7].ColumnName = "MATERIAL_TYPE_DSCR";
                result.Tables[0].Columns[8].ColumnName = "MATERIAL_SORT_DSCR";
                result.Tables[0].Columns[9].ColumnName = "MATERIAL_STATUS_DSCR";
                result.Tables[0].Columns[10].ColumnName = "Warehouse_name";
                result.Tables[0].Columns[11].ColumnName = "Inventory_min";
                result.Tables[0].Columns[12].ColumnName = "Inventory_max";
                result.Tables[0].Columns[13].ColumnName = "INSTOCK_FLAG";
                result.Tables[0].Columns[14].ColumnName = "SEQ_NO";
                result.Tables[0].Columns[15].ColumnName = "ABILITY_NUM";
                result.Tables[0].Columns[16].ColumnName = "REMARK";
            }
            catch (Exception)
            {
                DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("提示信息", "模板不正确！");
                return;
            }
            DataSetOperator(result, savePath + fileName);
        }

        /// <summary>
        /// Trims every non-blank cell in place and removes rows whose cells are all empty or
        /// whitespace; a row of "  A1 " and " " keeps "A1", while a row of "" and " " is dropped.
        /// </summary>
        public void removeEmpty(DataTable dt)
        {
            List<DataRow> removelist = new List<DataRow>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                bool IsNullRow = true;
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // ToString() on a DBNull cell gives an empty string, so null cells count as
                    // blank.
                    if (!string.IsNullOrEmpty(dt.Rows[i][j].ToString().Trim()))
                    {
                        dt.Rows[i][j] = dt.Rows[i][j].ToString().Trim();
                        IsNullRow = false;
                    }
                }
                if (IsNullRow)
                {
                    removelist.Add(dt.Rows[i]);
                }
            }
            // Rows are removed after the scan so that removal does not shift the indices the scan
            // relies on.
            for (int i = 0; i < removelist.Count; i++)
            {
                dt.Rows.Remove(removelist[i]);
            }
        }

        /// <summary>
        /// 解析数据显示
        /// </summary>
        /// <param name="ds">数据</param>
        /// <param name="filePath">文件路径</param>
        private void DataSetOperator(DataSet ds, string filePath)
        {
            #region 列对应关系
            // Maps each column name to the caption shown in the grid header; every column name in
            // the table must be a key here.
            var colName = _bllMaterial.Materialimpot;
            #endregion
            DataTable table = ds.Tables[0];
            #region 布局界面
            // Removes the first row read, which is the sheet's second row, because the heading row
            // was never added.
            table.Rows.RemoveAt(0);

            // Blank rows are removed before binding, so they never reach the grid or the JSON the
            // check reads.
            removeEmpty(table);



            if (table != null)
            {
                // Reader, selection, columns and model are cleared first, so an earlier upload's
                // layout does not mix with the new one.
                gpnlDataDetail.GetStore().Reader.Clear();

                gpnlDataDetail.SelectionModel.Clear();
                gpnlDataDetail.ColumnModel.Columns.Clear();
                gpnlDataDetail.GetStore().Model.Clear();

                Model MyModel = new Model();
                List<ColumnBase> MyColumnalist = new List<ColumnBase>();

                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Each table column becomes one string field in the store model and one
                    // 200-pixel grid column bound to it by name.
                    DataColumn column = table.Columns[i];

                    //设置数据
                    MyModel.Fields.Add(new ModelField(column.ColumnName, ModelFieldType.String) { });
                    //设置列
                    MyColumnalist.Add(new Column()
                    {
                        ID = column.ColumnName,
                        Text = colName[column.ColumnName],
                        Width = 200,
                        DataIndex = column.ColumnName
                    });

                    column.ColumnName = column.ColumnName;
                }
                // The model and columns are added to the store only after the loop, so the grid is
                // rebuilt from one finished set.
                gpnlDataDetail.GetStore().Model.Add(MyModel);
                gpnlDataDetail.ColumnModel.Columns.AddRange(MyColumnalist);


                // Binding the table, then Update, sends the rebuilt grid and its rows to the
                // browser in the same direct-event response.
                gpnlDataDetail.GetStore().DataSource = table;
                gpnlDataDetail.GetStore().DataBind();
                gpnlDataDetail.Update();
            }
            #endregion
        }
        /// <summary>
        /// 文件操作
        /// </summary>
        /// <param name="fileName">文件名称</param>
        /// <param name="savePath">保存路径</param>
        private void FileOperator(string fileName, string savePath)
        {
            // savePath is a folder and must end with a separator, because the file path is built
            // by plain concatenation.
            if (!Directory.Exists(savePath))  //判断   文件存储路径   是否存在     
            {
                Directory.CreateDirectory(savePath);  //建立文件夹
            }


            // Deletes any file already at that name, so the next save starts from nothing.
            if (File.Exists(savePath + fileName))
            {
                File.Delete(savePath + fileName);
            }
        }
        #endregion

    }
}
