/*
 * Runs a market-order search and shows the result in a grid whose columns are rebuilt from
 * whatever columns the query returns. The same result can also be exported as CSV text.
 * GetResultByFilter, callable from client script as an Ext.Net direct method, and ToExcel build
 * the same optional filter list from tfdMidiaName. Both call GetMarketOrderByFilter with the
 * customer, product and hidden function-ID values. GetResultByFilter hands the table to
 * InitGridPanel, while ToExcel hands it to ExportToSpreadsheet, which writes straight to the
 * response and ends it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ALSAREL.Site;
using System.Collections;
using ALSAREL.Core.Bussiness.CS;
using System.Text;
using System.Web.UI;
using System.Security;
using Ext.Net;
namespace ALSAREL.Site.CS
{
    public partial class MarketOrderQuery : PageBase
    {
        /// <summary>
        /// 业务逻辑
        /// </summary>
        private bllComprehensiveStatistics _bllComprehensiveStatistics = new bllComprehensiveStatistics();

        [DirectMethod]
        public void GetResultByFilter()
        {
            // arrFilterFields and arrFilterValue are parallel lists: the field name at index n
            // pairs with the value at index n, so entries must always be added together.
            ArrayList arrFilterFields = new ArrayList();
            ArrayList arrFilterValue = new ArrayList();
            #region 通用过滤条件构造
            // The media-name filter is sent only when the box has text; otherwise both lists stay
            // empty.
            if (!string.IsNullOrEmpty(tfdMidiaName.Text))
            {
                arrFilterFields.Add(tfdMidiaName.Name);
                arrFilterValue.Add(tfdMidiaName.Text);
            }
            #endregion
            DataTable data = _bllComprehensiveStatistics.GetMarketOrderByFilter(tfdCustomerName.Text, tfdProductName.Text, hdnAppendFunctionID.Text, arrFilterFields, arrFilterValue);
            InitGridPanel(data);
        }

        private void InitGridPanel(DataTable ResultTable)
        {
            // A null table leaves the grid untouched.
            if (ResultTable != null)
            {
                // Reader, columns and model are cleared first so that fields and columns from a
                // previous search do not accumulate alongside the new ones.
                gplResult.GetStore().Reader.Clear();
                gplResult.ColumnModel.Columns.Clear();
                gplResult.GetStore().Model.Clear();
                Model model = new Model();
                List<ColumnBase> lstColumn = new List<ColumnBase>();
                lstColumn.Add(new RowNumbererColumn() { ID = "RowNumbererColumn1", Text = "序号", Width = 35 });
                // Each DataTable column becomes a string model field and a 200-wide column whose
                // ID, header and DataIndex are the column name, so names must be unique and usable
                // as component IDs. For example, three result columns give a row-number column,
                // three data columns and the command column.
                foreach (DataColumn dc in ResultTable.Columns)
                {
                    model.Fields.Add(new ModelField { Name = dc.ColumnName, Type = ModelFieldType.String, });
                    lstColumn.Add(new Column { Groupable = false, ID = dc.ColumnName, Text = dc.ColumnName, Width = 200, DataIndex = dc.ColumnName });
                }
                // Clicking the search icon calls the client function onGroupCommand with command
                // name SelectGroup, so that function must exist in the page's script.
                lstColumn.Add(new CommandColumn
                {
                    Align = ColumnAlign.Center,
                    GroupCommands =
                    {
                        new GridCommand
                        {
                            Icon = Icon.Search,
                            CommandName = "SelectGroup",
                            ToolTip = {Title = "查看文档", Text = "点击查看文档"}

                        },
                    },
                    Listeners = {GroupCommand = {Fn = "onGroupCommand"}}
                });

                this.gplResult.GetStore().Model.Add(model);
                this.gplResult.ColumnModel.Columns.AddRange(lstColumn);
                this.gplResult.GetStore().DataSource = ResultTable;
                this.gplResult.GetStore().DataBind();
                // Update re-renders the grid so the new column set reaches the client as part of
                // the direct-method response.
                this.gplResult.Update();
            }
        }

        protected void ToExcel(object sender, EventArgs e)
        {
            ArrayList arrFilterFields = new ArrayList();
            ArrayList arrFilterValue = new ArrayList();
            #region 通用过滤条件构造
            if (!string.IsNullOrEmpty(tfdMidiaName.Text))
            {
                arrFilterFields.Add(tfdMidiaName.Name);
                arrFilterValue.Add(tfdMidiaName.Text);
            }
            #endregion
            DataTable data = _bllComprehensiveStatistics.GetMarketOrderByFilter(tfdCustomerName.Text, tfdProductName.Text, hdnAppendFunctionID.Text, arrFilterFields, arrFilterValue);
            ExportToSpreadsheet(data, "Excel");
        }

        /// <summary>
        /// Writes the table as comma-separated UTF-8 text under an .xls file name, with the UTF-8
        /// preamble sent first so spreadsheet programs detect the encoding.
        /// </summary>
        private void ExportToSpreadsheet(DataTable table, string name)
        {
            var rd = new Random();
            string rd2 = "";
            // Only the last of the ten draws is kept, a non-negative number below int.MaxValue
            // appended to the name; e.g. name Excel and draw 123456 give Excel123456.xls.
            for (int i = 0; i < 10; i++)
            {
                rd2 = rd.Next(int.MaxValue).ToString();
            }
            var context = System.Web.HttpContext.Current;
            context.Response.Clear();
            context.Response.ContentType = "text/csv";
            context.Response.ContentEncoding = Encoding.UTF8;
            context.Response.AppendHeader("Content-Disposition", "attachment; filename=" + name + rd2 + ".xls");
            context.Response.BinaryWrite(Encoding.UTF8.GetPreamble());
            // The header line is each column name followed by a comma, unquoted, so the line ends
            // with a trailing comma.
            foreach (DataColumn column in table.Columns)
            {
                context.Response.Write(column.ColumnName + ",");
            }
            context.Response.Write(Environment.NewLine);
            foreach (DataRow row in table.Rows)
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    switch (table.Columns[i].DataType.ToString())
                    {
                        case "System.String":
                            double parseOutput;
                            // A string that parses as a number gets a leading =, so 00123 is
                            // written as ="00123" and a spreadsheet shows it as text, keeping the
                            // leading zeros.
                            if (double.TryParse(row[i].ToString(), out parseOutput)) context.Response.Write("=");
                            // Embedded quotes are doubled per CSV rules, e.g. ab"c becomes
                            // "ab""c".
                            context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                        case "System.DateTime":
                            // DBNull converts to "" and is written as an empty quoted field; any
                            // other value is cast to DateTime and written as yyyy-MM-dd HH:mm:ss.
                            if (row[i].ToString() !="")
                            context.Response.Write("\"" + ((DateTime)row[i]).ToString("yyyy-MM-dd HH:mm:ss") + "\",");
                            else
                            {
                                context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            }
                            break;
                        default:
                            context.Response.Write("\"" + row[i].ToString().Replace("\"", "\"\"") + "\",");
                            break;
                    }
                }
                context.Response.Write(Environment.NewLine);
            }
            // Ending the response stops the page from appending its own markup after the CSV text.
            context.Response.End();
        }

        public class ComprehensiveStatistics : PageBase
        {
        }

    }
}
