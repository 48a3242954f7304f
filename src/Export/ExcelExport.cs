/*
 * Exports a DataTable by building a GridPanel whose columns use each DataColumn's name as title
 * and data index, then passing grid and rows to ExcelHelper.ExportServerData.
 */
using System.Data;
using ALSAREL.Component.Tools.DotNetExcel;
using Ext.Net;

namespace ALSAREL.Site.Export
{
    /// <summary>
    /// DataTable 导出为 Excel：列名为标题行，下载“导出结果.xls”
    /// </summary>
    public class ExcelExport
    {
        public void DataTableToExcel(DataTable dt)
        {
            GridPanel grid = new GridPanel();
            foreach (DataColumn c in dt.Columns)
            {
                grid.ColumnModel.Columns.Add(new Column { Text = c.ColumnName, DataIndex = c.ColumnName });
            }
            ExcelHelper.ExportServerData(grid, dt, "导出结果");
        }
    }
}
