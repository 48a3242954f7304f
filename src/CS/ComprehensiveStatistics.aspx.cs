/*
 * Builds a configurable statistics page whose query form and result grid come from parameter rows
 * that bllComprehensiveStatistics.GetParaByFlag returns for the FLAG request value. On the first
 * load, InitPageControl adds a text, select or date field for each row of type 1, 2 or 3.
 * GetResultByFilter and both ToExcel methods later read the same rows again, together with the
 * JSON that the client posts in hdnJson. A row of type 4 names a stored procedure, and its inputs
 * are looked up in that JSON. The procedure's table is then either shown through InitGridPanel or
 * streamed as a download by ExportToSpreadsheet.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using Newtonsoft.Json.Linq;
using ALSAREL.Core.Bussiness.CS;
using ALSAREL.Core.Bussiness.FMS;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Data;

namespace ALSAREL.Site.CS
{
    public class ComprehensiveStatistics : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.ResourceManager MainResourceMgr;
        protected Ext.Net.Hidden hdnJson;
        protected Ext.Net.Hidden hdnValues;
        protected Ext.Net.FormPanel fpnlDetail;
        protected Ext.Net.GridPanel gplResult;
        protected Ext.Net.Store StoreAll;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // FLAG must be present in the request, because ToString is called on it directly.
                // The controls are only created on the initial GET, and later postbacks rely on
                // Ext.Net keeping them on the client.
                InitPageControl(Request["FLAG"].ToString());               
            }
        }

        /// <summary>
        /// 根据页面查询条件查询查询的结果
        /// </summary>
        [DirectMethod]
        public void GetResultByFilter()
        {
            // The JSON keys are expected to be P_ID values, which are the Name given to each field
            // in InitPageControl.
            string value = hdnJson.Text;                         //JS端查询条件的键值对，以Json格式传递
            JObject jsonobj = JSON.Deserialize<JObject>(hdnJson.Text);          //将字符串转化为Json对象
            
            //获取存储过程的参数(P_ID,PARA_TYPE,IO_TYPE,DATASOURCE)
            bllComprehensiveStatistics BLL = new bllComprehensiveStatistics();
            // The parameter rows are fetched again here with the same FLAG that built the form, so
            // each row lines up with a field the page created.
            DataTable tbl = BLL.GetParaByFlag(Request["FLAG"].ToString());
            if (tbl != null)
            {
                //根据主键ID,取出对应传来的json对象jsonobj的值
                foreach (DataRow row in tbl.Rows)
                {
                    string id = row["P_ID"].ToString();                         //控件ID，与Json对象JSON格式值对应
                    string type = row["PARA_TYPE"].ToString();                  //参数类型
                    string iotype = row["IO_TYPE"].ToString();                  //输入输出参数类型
                    string paraValue = "";
                    string datasource = row["DATASOURCE"].ToString();
                    // Only type 4 runs a query. Types 1 to 3 just read their value, and a P_ID
                    // missing from the JSON yields a null token, so calling ToString on it throws.
                    switch (type)
                    {
                        case "1":                                               //文本框
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "2":                                               //下拉款
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "3":                                               //日期控件
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "4":
                            ArrayList result = new ArrayList();
                            ArrayList parameter = new ArrayList();
                            // DATASOURCE looks like NAME(:X1,:X2). Split(':') gives "NAME(", "X1,"
                            // and "X2)". Dropping the last character of each piece after the first
                            // yields X1 and X2, which become both the procedure parameter names
                            // and the JSON keys. A DATASOURCE without ':' runs the procedure with
                            // no inputs.
                            if (datasource.Contains(":"))
                            {
                                for (int i = 1; i < datasource.Split(':').Length; i++)
                                {
                                    // The last character removed is the ',' or ')' that followed
                                    // the name, so a space before it would stay part of the name.
                                    result.Add(datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1));
                                    parameter.Add((((JObject)jsonobj)[datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1)]).ToString());
                                }
                            }
                            // The procedure name is the text before the first '(', and "R_OUT" is
                            // the output parameter whose rows are returned.
                            DataTable dt = BLL.ExecuteProcedure(datasource.Split('(')[0].ToString(), "R_OUT", result, parameter);
                                // The grid is rebuilt once for each type 4 row, so if there are
                                // several, the last one's result is what remains shown.
                                InitGridPanel(dt);
                            
                            break;
                            
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid's store model and columns from whatever columns the procedure
        /// returned, because the result shape depends on the FLAG. A null table leaves the grid as
        /// it was.
        /// </summary>
        private void InitGridPanel(DataTable ResultTable)
        {
            if (ResultTable != null)
            {
                // The old reader, columns and model are cleared first, so fields from a previous
                // query do not linger next to the new ones.
                gplResult.GetStore().Reader.Clear();
                gplResult.ColumnModel.Columns.Clear();
                gplResult.GetStore().Model.Clear();
               
                Model m = new Model();
                List<ColumnBase> columns = new List<ColumnBase>();  //创建集合

                    // A row-number column always comes first, ahead of the data columns.
                    columns.Add(new RowNumbererColumn
                            {
                                ID = "RowNumbererColumn1",
                                Text = "序号",
                                Width = 35
                            });

                foreach (DataColumn item in ResultTable.Columns)
                {
                    // Every field is typed as a string, whatever the DataColumn type, so sorting
                    // in the grid is textual.
                    m.Fields.Add(new ModelField(item.ColumnName, ModelFieldType.String));
                    
                    // The column ID, header text and DataIndex all use the raw column name, so two
                    // result columns with the same name would clash.
                    columns.Add(new Column() { ID = item.ColumnName, Text = item.ColumnName, Width = 200, DataIndex = item.ColumnName });
                }

                gplResult.GetStore().Model.Add(m);
                gplResult.ColumnModel.Columns.AddRange(columns);
                gplResult.GetStore().DataSource = ResultTable;
                gplResult.GetStore().DataBind();
                // Update re-renders the grid with its new columns inside this DirectMethod call,
                // because the column layout changed and a reload of the data alone would not show
                // it.
                gplResult.Update();
            }
        }

        /// <summary>
        /// Adds one form field to fpnlDetail for each parameter row of type 1, 2 or 3. The Name of
        /// each field is P_ID, and its ID is a prefix followed by P_ID. Rows of any other type,
        /// including 4, add no field.
        /// </summary>
        private void InitPageControl(string Flag)
        {
            bllComprehensiveStatistics BLL = new bllComprehensiveStatistics();
            // bllInvoice is used only to run the raw SQL stored in DATASOURCE for select boxes.
            bllInvoice BLLINV = new bllInvoice();
            DataTable tbl = BLL.GetParaByFlag(Flag);
            if (tbl != null)
            {
                foreach (DataRow row in tbl.Rows)
                {
                    string type = row["PARA_TYPE"].ToString();                  //参数类型
                    string iotype = row["IO_TYPE"].ToString();                  //输入输出参数类型
                    switch (type)
                    {
                        //添加文本输入框
                        case "1":
                            // The ID prefix "tfd" keeps control IDs unique across field kinds,
                            // while Name stays the bare P_ID that becomes the JSON key.
                            TextField txt = new TextField
                            {
                                ID = "tfd" + row["P_ID"].ToString(),
                                Name = row["P_ID"].ToString(),
                                FieldLabel = row["PARA_NAME"].ToString(),
                                LabelAlign = LabelAlign.Right,
                                Margin = 5,
                                ColumnWidth = 0.2
                            };
                            fpnlDetail.Items.Add(txt);
                            break;
                        //添加下拉款，内容汤创建的表中获取
                        case "2":
                            // ValueField and DisplayField must match the TEXT and VALUE model
                            // fields built below, so the SQL in DATASOURCE must return columns
                            // named that way.
                            SelectBox sel = new SelectBox
                            {
                                ID = "sbx" + row["P_ID"].ToString(),
                                Name = row["P_ID"].ToString(),
                                EmptyText = "请选择...",
                                LabelAlign = LabelAlign.Right,
                                Margin = 5,
                                FieldLabel = row["PARA_NAME"].ToString(),
                                ColumnWidth = 0.2,
                                ValueField = "VALUE",
                                DisplayField = "TEXT",
                            };
                            ModelField TEXT = new ModelField() { Name = "TEXT" };
                            ModelField VALUE = new ModelField() { Name = "VALUE" };
                            Model model1 = new Model();
                            model1.Fields.Add(TEXT);
                            model1.Fields.Add(VALUE);
                            Store store = new Store();
                            store.Model.Add(model1);
                            string datasource = row["DATASOURCE"].ToString();
                            // Every "FROM DUAL" in the stored SQL is removed before it runs. The
                            // match is exact and case-sensitive.
                            datasource = datasource.Replace("FROM DUAL", "");
                            store.DataSource = BLLINV.GetResultBySql(datasource);
                            store.DataBind();
                            // The new store is attached to the select box and bound again through
                            // GetStore, so the options are filled when the page first renders.
                            sel.Store.Add(store);
                            sel.GetStore().DataBind();
                            fpnlDetail.Items.Add(sel);
                            break;
                        //添加时间控件
                        case "3":
                            // The date field defaults to today as yyyy-MM-dd, which is the format
                            // the control displays and posts.
                            DateField dtd = new DateField
                            {
                                ID = "dfd" + row["P_ID"].ToString(),
                                Name = row["P_ID"].ToString(),
                                FieldLabel = row["PARA_NAME"].ToString(),
                                Format = "yyyy-MM-dd",
                                LabelAlign = LabelAlign.Right,
                                Text = DateTime.Now.ToString("yyyy-MM-dd"),
                                ColumnWidth = 0.2,
                                Margin = 5
                            };
                            fpnlDetail.Items.Add(dtd);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 按查询条件导出Excel表格
        /// </summary>
        [DirectMethod]
        public void ToExcel()
        {
            string value = hdnJson.Text;                                        //JS端查询条件的键值对，以Json格式传递
            JObject jsonobj = JSON.Deserialize<JObject>(hdnJson.Text);          //将字符串转化为Json对象

            //获取存储过程的参数(P_ID,PARA_TYPE,IO_TYPE,DATASOURCE)
            bllComprehensiveStatistics BLL = new bllComprehensiveStatistics();
            DataTable tbl = BLL.GetParaByFlag(Request["FLAG"].ToString());
            if (tbl != null)
            {
                //根据主键ID,取出对应传来的json对象jsonobj的值
                foreach (DataRow row in tbl.Rows)
                {
                    string id = row["P_ID"].ToString();                         //控件ID，与Json对象JSON格式值对应
                    string type = row["PARA_TYPE"].ToString();                  //参数类型
                    string iotype = row["IO_TYPE"].ToString();                  //输入输出参数类型
                    string paraValue = "";
                    string datasource = row["DATASOURCE"].ToString();
                    switch (type)
                    {
                        case "1":                                               //文本框
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "2":                                               //下拉款
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "3":                                               //日期控件
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "4":
                            ArrayList result = new ArrayList();
                            ArrayList parameter = new ArrayList();
                            if (datasource.Contains(":"))
                            {
                                for (int i = 1; i < datasource.Split(':').Length; i++)
                                {
                                    result.Add(datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1));
                                    parameter.Add((((JObject)jsonobj)[datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1)]).ToString());
                                }
                            }
                            DataTable dt = BLL.ExecuteProcedure(datasource.Split('(')[0].ToString(), "R_OUT", result, parameter);
                                // ExportToSpreadsheet ends the response, so only the first type 4
                                // row's table is ever exported.
                                ExportToSpreadsheet(dt, "Excel");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Postback event version of the export. It reads hdnJson and FLAG in the same way and ends
        /// in the same ExportToSpreadsheet call.
        /// </summary>
        protected void ToExcel(object sender, EventArgs e)
        {
            string value = hdnJson.Text;                                        //JS端查询条件的键值对，以Json格式传递
            JObject jsonobj = JSON.Deserialize<JObject>(hdnJson.Text);          //将字符串转化为Json对象

            //获取存储过程的参数(P_ID,PARA_TYPE,IO_TYPE,DATASOURCE)
            bllComprehensiveStatistics BLL = new bllComprehensiveStatistics();
            DataTable tbl = BLL.GetParaByFlag(Request["FLAG"].ToString());
            if (tbl != null)
            {
                //根据主键ID,取出对应传来的json对象jsonobj的值
                foreach (DataRow row in tbl.Rows)
                {
                    string id = row["P_ID"].ToString();                         //控件ID，与Json对象JSON格式值对应
                    string type = row["PARA_TYPE"].ToString();                  //参数类型
                    string iotype = row["IO_TYPE"].ToString();                  //输入输出参数类型
                    string paraValue = "";
                    string datasource = row["DATASOURCE"].ToString();
                    switch (type)
                    {
                        case "1":                                               //文本框
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "2":                                               //下拉款
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "3":                                               //日期控件
                            paraValue = jsonobj[id].ToString();
                            break;
                        case "4":
                            ArrayList result = new ArrayList();
                            ArrayList parameter = new ArrayList();
                            if (datasource.Contains(":"))
                            {
                                for (int i = 1; i < datasource.Split(':').Length; i++)
                                {
                                    result.Add(datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1));
                                    parameter.Add((((JObject)jsonobj)[datasource.Split(':')[i].Substring(0, datasource.Split(':')[i].Length - 1)]).ToString());
                                }
                            }
                            DataTable dt = BLL.ExecuteProcedure(datasource.Split('(')[0].ToString(), "R_OUT", result, parameter);
                                ExportToSpreadsheet(dt, "Excel");
                            break;
                    }
                }
            }
        }   

        /// <summary>
        /// Writes the table to the HTTP response as UTF-8, comma-separated text. The download name
        /// is name followed by a random number and then ".xls". Each cell is quoted, with inner
        /// quotes doubled, so commas and quotes inside values survive.
        /// </summary>
        private void ExportToSpreadsheet(DataTable table, string name)
        {
            Random r = new Random();
            string row = "";
            // Each pass overwrites row, so only the last of the ten numbers is used. It lies
            // between 0 and int.MaxValue - 1.
            for (int i = 0; i < 10; i++)
            {
                row = r.Next(int.MaxValue).ToString(); //根据Ticks产生一个随机数
            }
            HttpContext context = HttpContext.Current;

            // Clear drops any page output already buffered, so the file holds only the rows
            // written below.
            context.Response.Clear();
            context.Response.ContentType = "text/csv";
            context.Response.ContentEncoding = Encoding.UTF8;
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + name + row + ".xls");
            // The UTF-8 byte order mark is written first so that spreadsheet programs detect the
            // encoding of non-ASCII text.
            context.Response.BinaryWrite(Encoding.UTF8.GetPreamble());
            foreach (DataColumn col in table.Columns)
            {
                // Header names are written unquoted, each followed by a comma, so every line ends
                // in a trailing comma.
                context.Response.Write(col.ColumnName + ",");
            }
            context.Response.Write(Environment.NewLine);
            foreach (DataRow row1 in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    switch (table.Columns[i].DataType.ToString())
                    {
                        case "System.String":
                            double d;
                            // A string that parses as a number is written as ="..." so the
                            // spreadsheet reads it as a formula returning text. For example,
                            // "00123" keeps its leading zeros instead of becoming 123.
                            if (double.TryParse(row1[i].ToString(), out d)) 
                                context.Response.Write("=");
                            context.Response.Write("\"" + row1[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                        case "System.DateTime":
                            // A DBNull value converts to "", so this check keeps the DateTime cast
                            // from running on empty cells.
                            if (row1[i].ToString() != "")
                            {
                                context.Response.Write("\"" + ((DateTime)row1[i]).ToString("yyyy-MM-dd HH:mm:ss") + "\",");
                            }
                            else
                            {
                                context.Response.Write("\"" + row1[i].ToString().Replace("\"", "\"\"") + "\",");
                            }
                            break;
                        default:
                            context.Response.Write("\"" + row1[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                    }
                }
                context.Response.Write(Environment.NewLine);
            }
            // End sends the buffered output and stops the rest of the page pipeline, so nothing
            // else is added to the file.
            context.Response.End();
        }
    }
}
