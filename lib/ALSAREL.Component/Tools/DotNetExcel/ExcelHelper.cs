/*
 * Exports grid data as downloads. Both methods first build the same XML shape: a records root
 * whose first record holds the visible column titles, followed by one record per row with one
 * field per column, named F0, F1 and so on by position. ExportData fills it from records the
 * client submitted and writes CSV or XLS. ExportServerData fills it from a DataTable and always
 * writes XLS. XLS output comes from transforming that XML with the site's Excel.xsl stylesheet.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Xsl;
using Ext.Net;

namespace ALSAREL.Component.Tools.DotNetExcel
{
    /// <summary>
    /// 表格导出：提交的表格记录按表格可见列（列标题为首行）导出为 Excel（xls）或 csv 下载
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 导出表格数据
        /// </summary>
        /// <param name="page">当前页面</param>
        /// <param name="fileName">文件名（不含扩展名，已编码）</param>
        /// <param name="format">csv，其余为 xls</param>
        /// <param name="grid">表格（取可见列）</param>
        /// <param name="e">提交的记录</param>
        public static void ExportData(Page page, string fileName, string format, GridPanel grid, StoreSubmitDataEventArgs e)
        {
            // Only visible columns bound to a data field are exported, in grid order, which fixes
            // each field's F index.
            List<ColumnBase> columns = grid.ColumnModel.Columns.Where(c => !c.Hidden && !string.IsNullOrEmpty(c.DataIndex)).ToList();
            XmlDocument xml = new XmlDocument();
            XmlElement records = xml.CreateElement("records");
            xml.AppendChild(records);
            records.AppendChild(Record(xml, columns.Select(c => c.Text ?? c.DataIndex)));
            foreach (XmlNode node in e.Xml.SelectNodes("records/record"))
            {
                // Submitted element names are looked up in XmlConvert-encoded form, so data
                // indexes with characters not allowed in XML names still match. A record without
                // the field gives an empty cell.
                records.AppendChild(Record(xml, columns.Select(c => node[XmlConvert.EncodeLocalName(c.DataIndex)] == null ? "" : node[XmlConvert.EncodeLocalName(c.DataIndex)].InnerText)));
            }

            HttpResponse response = page.Response;
            response.Clear();
            response.ContentEncoding = Encoding.UTF8;
            if (format == "csv")
            {
                response.ContentType = "text/csv";
                response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".csv");
                StringBuilder sb = new StringBuilder();
                foreach (XmlNode record in records.ChildNodes)
                {
                    // Every cell is wrapped in double quotes with inner quotes doubled, so commas
                    // and line breaks in values stay inside their cell.
                    sb.AppendLine(string.Join(",", record.ChildNodes.Cast<XmlNode>().Select(f => "\"" + f.InnerText.Replace("\"", "\"\"") + "\"")));
                }
                response.Write(sb.ToString());
            }
            else
            {
                response.ContentType = "application/vnd.ms-excel";
                response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
                XslCompiledTransform xsl = new XslCompiledTransform();
                xsl.Load(page.Server.MapPath("~/Resources/ExcelTemp/Excel.xsl"));
                xsl.Transform(xml, null, response.OutputStream);
            }
            // Response.End stops the page by aborting the thread, so nothing after this call runs.
            response.End();
        }

        /// <summary>
        /// 以表格的可见列导出服务器端查询的数据，下载 fileName.xls
        /// </summary>
        public static void ExportServerData(GridPanel grid, DataTable data, string fileName)
        {
            // Columns missing from the DataTable are also left out, so row[c.DataIndex] below
            // never looks up an unknown column.
            List<ColumnBase> columns = grid.ColumnModel.Columns.Where(c => !c.Hidden && !string.IsNullOrEmpty(c.DataIndex) && data.Columns.Contains(c.DataIndex)).ToList();
            XmlDocument xml = new XmlDocument();
            XmlElement records = xml.CreateElement("records");
            xml.AppendChild(records);
            records.AppendChild(Record(xml, columns.Select(c => c.Text ?? c.DataIndex)));
            foreach (DataRow row in data.Rows)
            {
                // DBNull cells become "" through ToString.
                records.AppendChild(Record(xml, columns.Select(c => row[c.DataIndex].ToString())));
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentEncoding = Encoding.UTF8;
            response.ContentType = "application/vnd.ms-excel";
            // Unlike ExportData, the file name is URL-encoded here, so callers pass it plain.
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName + ".xls"));
            XslCompiledTransform xsl = new XslCompiledTransform();
            xsl.Load(HttpContext.Current.Server.MapPath("~/Resources/ExcelTemp/Excel.xsl"));
            xsl.Transform(xml, null, response.OutputStream);
            // 文件已发出：页面其余的输出不再发送（调用方的 catch 不会拦下）
            response.Flush();
            response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }

        private static XmlElement Record(XmlDocument xml, IEnumerable<string> values)
        {
            XmlElement record = xml.CreateElement("record");
            int i = 0;
            foreach (string v in values)
            {
                // Field names depend only on position, so header and data rows line up when both
                // come from the same column list.
                XmlElement field = xml.CreateElement("F" + i++);
                field.InnerText = v;
                record.AppendChild(field);
            }
            return record;
        }
    }
}
