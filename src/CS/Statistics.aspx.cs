/*
 * Builds a query form from configured parameter rows, then runs a stored procedure named in those
 * rows and either shows its result in a grid or streams it as a spreadsheet download. On first
 * load, the parameter rows for the PID query value become number, text, select and date fields in
 * fpnlDetail, each named by its P_ID. The direct methods and the export handler read the submitted
 * values from the JSON in hdnJson and look up the parameter rows for the FLAG query value. For
 * each stored-procedure row they build name and value lists, call ExecuteProcedure, and pass the
 * resulting table to InitGridPanel or ExportToSpreadsheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Newtonsoft.Json.Linq;
using ALSAREL.Core.Bussiness.CS;
using System.Collections;
using System.Text;
using ALSAREL.Core.Bussiness.FMS;
namespace ALSAREL.Site.CS
{
    public partial class Statistics : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The form fields are built only on the first request, not on postbacks.
            if (!Page.IsPostBack)
            {
                InitPageControl(Request["FLAG"].ToString());                 
            }
        }
        /// <summary>
        /// Called from the client; each stored-procedure row rebuilds the grid, so when several
        /// such rows exist the last one's result is the one left showing.
        /// </summary>
        [DirectMethod]
        public void GetResultByFilter()
        {
            #region 根据条件查询结果
            string json = hdnJson.Text;
            // 序列化Json数据，即获取表单参数键值对
            JObject jsonValues = JSON.Deserialize<JObject>(hdnJson.Text);
            bllComprehensiveStatistics bll = new bllComprehensiveStatistics();
            // Rows come from the FLAG query value and carry P_ID, PARA_TYPE, IO_TYPE and
            // DATASOURCE; PARA_TYPE is compared here as text, 1 to 4.
            DataTable dtPara = bll.GetParaByFlag(Request["FLAG"].ToString());
            if (dtPara != null)
            {
                foreach (DataRow drItem in dtPara.Rows)
                {
                    string sPID = drItem["P_ID"].ToString();
                    string sPType = drItem["PARA_TYPE"].ToString();
                    string sIOType = drItem["IO_TYPE"].ToString();
                    string sParamValue = "";
                    string sTitleText = drItem["DATASOURCE"].ToString();

                    // Types 1 to 3 only read the submitted value stored under the row's P_ID; only
                    // type 4 executes anything.
                    switch (sPType)
                    {
                        case "1":
                        case "2":
                            //单选及下拉框
                            sParamValue = jsonValues[sPID].ToString();
                            break;
                        case "3":
                            //日期类型
                            sParamValue = jsonValues[sPID].ToString(); 
                            break;
                        case "4":
                          // 存储过程
                            ArrayList ParamList = new ArrayList();
                            ArrayList ParamValueList = new ArrayList();
                            DataTable dtResult;
                            // DATASOURCE holds the procedure call text: for PROC(:A,:B), splitting
                            // on colons gives PROC(, A, and B), and dropping the last character of
                            // each piece after the first yields the parameter names A and B.
                            if (sTitleText.Contains(":"))
                            {
                                for (int i = 1; i < sTitleText.Split(':').Length; i++)
                                {
                                    ParamList.Add(sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1));
                                    // Each parameter name is also the key into jsonValues, so the
                                    // submitted JSON must carry a value under that exact name.
                                    ParamValueList.Add(jsonValues[sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1)].ToString());
                                }
                            }
                            // The procedure name is the text before the first parenthesis, PROC in
                            // the example, and R_OUT is passed as the output parameter name.
                            dtResult = bll.ExecuteProcedure(sTitleText.Split('(')[0].ToString(), "R_OUT", ParamList, ParamValueList);
                            InitGridPanel(dtResult);
                            break;                        
                    }  
                }
            }
            #endregion
        }
        /// <summary>
        /// Replaces the grid's reader, columns and model with ones derived from ResultTable. The
        /// new layout is a row-number column, then one 200-wide column and one string model field
        /// per table column, both keyed by the column name. A null table leaves the grid untouched.
        /// </summary>
        private void InitGridPanel(DataTable ResultTable)
        {
            if (ResultTable != null)
            {
                #region grid初始化
                gplResult.GetStore().Reader.Clear();
                gplResult.ColumnModel.Columns.Clear();
                gplResult.GetStore().Model.Clear();
                Model modelAll = new Model();
                List<ColumnBase> AllColumns = new List<ColumnBase>();
                AllColumns.Add(new RowNumbererColumn { ID = "RowNumbererColumn1", Text = "序号", Width = 35 });
                foreach (DataColumn dc in ResultTable.Columns)
                {
                    modelAll.Fields.Add(new ModelField(dc.ColumnName) { Type = ModelFieldType.String });
                    AllColumns.Add(new Column { ID = dc.ColumnName, Text = dc.ColumnName, Width = 200, DataIndex = dc.ColumnName });
                }
                gplResult.GetStore().Model.Add(modelAll);
                gplResult.ColumnModel.Columns.AddRange(AllColumns);
                #endregion
                // Binding and Update push the new columns and data to the client grid within the
                // same call.
                gplResult.GetStore().DataSource = ResultTable;
                gplResult.GetStore().DataBind();
                gplResult.Update();
            }
            
        }
        #region 初始化查询参数页面
        /// <summary>
        /// Adds one field per row of GetQueryParaList for the PID query value, choosing the control
        /// by PARA_TYPE: 0 number, 1 text, 2 select box, 3 date; other values add nothing. Every
        /// field's Name is its P_ID, the key the query methods read from the JSON, and Margin,
        /// ColumnWidth and Width come from the row.
        /// </summary>
        private void InitPageControl(string Flag)
        {
            bllComprehensiveStatistics bll = new bllComprehensiveStatistics();
            bllInvoice bllInvoice = new bllInvoice();
            List<CS_QUERY_DETAIL> lsQueryPara = bll.GetQueryParaList(Request["PID"].ToString(), 0);
            if (lsQueryPara != null)
            {
                foreach (CS_QUERY_DETAIL qp in lsQueryPara)
                {
                    switch ((int)qp.PARA_TYPE.Value)
                    {
                        case 0: NumberField nfd = new NumberField
                        {
                            ID = "nfd" + qp.P_ID,
                            Name = qp.P_ID,
                            FieldLabel = qp.PARA_NAME,
                            Margin = (int)qp.MARGIN.Value,
                            ColumnWidth = (double)qp.COLUMN_WIDTH.Value,
                            Width = (int)qp.WIDTH.Value
                        }; this.fpnlDetail.Items.Add(nfd);
                            break;
                        case 1: TextField tfd = new TextField
                        {
                            ID = "tfd" + qp.P_ID,
                            Name = qp.P_ID,
                            FieldLabel = qp.PARA_NAME,
                            Margin = (int)qp.MARGIN.Value,
                            ColumnWidth = (double)qp.COLUMN_WIDTH.Value,
                            Width = (int)qp.WIDTH.Value
                        }; this.fpnlDetail.Items.Add(tfd);
                            break;
                        case 2:
                            // The select box shows TEXT and submits VALUE, so the SQL in
                            // DATASOURCE has to return columns with those names for the options to
                            // fill.
                            SelectBox sbx = new SelectBox
                               {
                                   ID = "sbx" + qp.P_ID,
                                   Name = qp.P_ID,
                                   EmptyText = "请选择...",
                                   Margin = (int)qp.MARGIN.Value,
                                   ColumnWidth = (double)qp.COLUMN_WIDTH.Value,
                                   Width = (int)qp.WIDTH.Value,
                                   FieldLabel = qp.PARA_NAME,
                                   ValueField = "VALUE",
                                   DisplayField = "TEXT"
                               };
                            ModelField mf = new ModelField() { Name = "TEXT" };
                            ModelField mf1 = new ModelField() { Name = "VALUE" };
                            Model md = new Model();
                            md.Fields.Add(mf);
                            md.Fields.Add(mf1);
                            Store sb = new Store();
                            sb.Model.Add(md);
                            string sDataSource = qp.DATASOURCE;
                            // An empty DATASOURCE still adds the select box, but with no bound
                            // options.
                            if (sDataSource != "")
                            {
                                sb.DataSource = bllInvoice.GetResultBySql(sDataSource);
                                sb.DataBind();
                                sbx.Store.Add(sb);
                                sbx.GetStore().DataBind();
                            }
                            this.fpnlDetail.Items.Add(sbx);
                            break;
                        case 3:
                            DateField dfd = new DateField
                            {
                                ID = "dfd" + qp.P_ID,
                                Name = qp.P_ID,
                                FieldLabel = qp.PARA_NAME,
                                Format = "yyyy-MM-dd",
                                Text = (DateTime.Now).ToString("yyyy-MM-dd"),
                                Margin = (int)qp.MARGIN.Value,
                                ColumnWidth = (double)qp.COLUMN_WIDTH.Value,
                                Width = (int)qp.WIDTH.Value
                            }; this.fpnlDetail.Items.Add(dfd);
                            break;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Uses the same parameter parsing as GetResultByFilter, but each stored-procedure result
        /// is written to the response as a download instead of going to the grid.
        /// </summary>
        [DirectMethod]
        public  void ToExcel()
        {
            #region 根据条件查询结果
            string json = hdnJson.Text;
            // 序列化Json数据，即获取表单参数键值对
            JObject jsonValues = JSON.Deserialize<JObject>(hdnJson.Text);
            bllComprehensiveStatistics bll = new bllComprehensiveStatistics();
            DataTable dtPara = bll.GetParaByFlag(Request["FLAG"].ToString());
            if (dtPara != null)
            {
                foreach (DataRow drItem in dtPara.Rows)
                {
                    string sPID = drItem["P_ID"].ToString();
                    string sPType = drItem["PARA_TYPE"].ToString();
                    string sIOType = drItem["IO_TYPE"].ToString();
                    string sParamValue = "";
                    string sTitleText = drItem["DATASOURCE"].ToString();

                    switch (sPType)
                    {
                        case "1":
                        case "2":
                            //单选及下拉框
                            sParamValue = jsonValues[sPID].ToString();
                            break;
                        case "3":
                            //日期类型
                            sParamValue = jsonValues[sPID].ToString();
                            break;
                        case "4":
                            // 存储过程
                            ArrayList ParamList = new ArrayList();
                            ArrayList ParamValueList = new ArrayList();
                            DataTable dtResult;
                            if (sTitleText.Contains(":"))
                            {
                                for (int i = 1; i < sTitleText.Split(':').Length; i++)
                                {
                                    ParamList.Add(sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1));
                                    ParamValueList.Add(jsonValues[sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1)].ToString());
                                }
                            }
                            dtResult = bll.ExecuteProcedure(sTitleText.Split('(')[0].ToString(), "R_OUT", ParamList, ParamValueList);
                            ExportToSpreadsheet(dtResult, "Excel");  
                            break;
                    }
                }
            }
        #endregion
        }

        //导出
        protected void ToExcel(object sender, EventArgs e)
        {
            #region 根据条件查询结果
            // Event-handler form of ToExcel with the same body, taking sender and event arguments
            // instead of being called as a direct method.
            string json = hdnJson.Text;
            // 序列化Json数据，即获取表单参数键值对
            JObject jsonValues = JSON.Deserialize<JObject>(hdnJson.Text);
            bllComprehensiveStatistics bll = new bllComprehensiveStatistics();
            DataTable dtPara = bll.GetParaByFlag(Request["FLAG"].ToString());
            if (dtPara != null)
            {
                foreach (DataRow drItem in dtPara.Rows)
                {
                    string sPID = drItem["P_ID"].ToString();
                    string sPType = drItem["PARA_TYPE"].ToString();
                    string sIOType = drItem["IO_TYPE"].ToString();
                    string sParamValue = "";
                    string sTitleText = drItem["DATASOURCE"].ToString();

                    switch (sPType)
                    {
                        case "1":
                        case "2":
                            //单选及下拉框
                            sParamValue = jsonValues[sPID].ToString();
                            break;
                        case "3":
                            //日期类型
                            sParamValue = jsonValues[sPID].ToString();
                            break;
                        case "4":
                            // 存储过程
                            ArrayList ParamList = new ArrayList();
                            ArrayList ParamValueList = new ArrayList();
                            DataTable dtResult;
                            if (sTitleText.Contains(":"))
                            {
                                for (int i = 1; i < sTitleText.Split(':').Length; i++)
                                {
                                    ParamList.Add(sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1));
                                    ParamValueList.Add(jsonValues[sTitleText.Split(':')[i].Substring(0, sTitleText.Split(':')[i].Length - 1)].ToString());
                                }
                            }
                            dtResult = bll.ExecuteProcedure(sTitleText.Split('(')[0].ToString(), "R_OUT", ParamList, ParamValueList);
                            ExportToSpreadsheet(dtResult, "Excel");
                            break;
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Clears the response and writes the table as comma-separated text with a UTF-8 byte-order
        /// mark, served as an attachment whose name ends in .xls. Response.End then ends the
        /// request, so a caller's loop does not go on to later rows.
        /// </summary>
        private void ExportToSpreadsheet(DataTable table, string name)
        {
            System.Random RandomNum = new System.Random();
            // The file name is name plus a random number; for example, Excel and a draw of 123456
            // give Excel123456.xls.
            string RndNum = ""; for (int i = 0; i < 10; i++) { RndNum = RandomNum.Next(int.MaxValue).ToString(); }
            HttpContext context = HttpContext.Current;
            context.Response.Clear();
            context.Response.ContentType = "text/csv";
            context.Response.ContentEncoding = System.Text.Encoding.UTF8;
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + name + RndNum + ".xls");
            // The UTF-8 preamble lets spreadsheet programs read the text as UTF-8 rather than a
            // local code page.
            context.Response.BinaryWrite(System.Text.Encoding.UTF8.GetPreamble());
            //输出标题行
            foreach (DataColumn column in table.Columns)
            {
                // Every header, including the last, is followed by a comma, and the data rows do
                // the same, so each line ends in one empty extra field.
                context.Response.Write(column.ColumnName + ",");
            }
            context.Response.Write(Environment.NewLine);
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    switch (table.Columns[i].DataType.ToString()) //判断数据类型
                    {
                        case "System.String": //是字符串，就输出作为Excel中的文本字符
                            //除了输出字符，再输出一个=号，让这个字符串变成Excel公式。
                            //然后公式输出为空，那么这个单元格就成为文本字符了。
                            //当这个文本字符是12位以上的数字时，此方法可以不用科学计数来显示。
                            double doublevalue; if (double.TryParse(row[i].ToString(), out doublevalue)) context.Response.Write("="); context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                        case "System.DateTime"://日期类型格式转换一下
                            // DBNull and empty values give an empty string, which skips the date
                            // conversion and writes an empty quoted field.
                            if (row[i].ToString() != "")
                            {
                                context.Response.Write("\"" + (Convert.ToDateTime(row[i])).ToString("yyyy-MM-dd HH:mm:ss") + "\",");
                            }
                            else
                            {
                                context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            }
                            break;
                        //其他任何输出都作为文本
                        default:
                            context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                    }
                }
                context.Response.Write(Environment.NewLine);
            }
            context.Response.End();
        }

    }
}
