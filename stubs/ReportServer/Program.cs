// Stand-in for the external report server (http://<ReportServer setting>/WebReport/ReportServer),
// which can't be had here. It listens on the address the site's ReportServer setting names (read
// from the settings file given as the argument) and answers a report request from the data the
// request names: the report page (title = reportlet) shows one table row per request parameter;
// format=excel|word answers the same table as a download of that type, format=pdf a PDF listing
// the rows, format=image an SVG image of them. op=resource answers the page's style sheet.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;

namespace ReportServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            XmlDocument config = new XmlDocument();
            config.Load(args.Length > 0 ? args[0] : "src/App_Code/Config.xml");
            XmlElement setting = config.SelectSingleNode("appSettings/add[@key='ReportServer']") as XmlElement;
            string address = setting == null ? "127.0.0.1:8075" : setting.GetAttribute("value");
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + "/WebReport/");
            listener.Start();
            Console.WriteLine("Report server stand-in: http://" + address + "/WebReport/ReportServer");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try
                {
                    Answer(ctx);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        private static void Answer(HttpListenerContext ctx)
        {
            NameValueCollection q = HttpUtility.ParseQueryString(ctx.Request.Url.Query, Encoding.UTF8);
            string report = q["reportlet"] ?? "";
            string format = (q["format"] ?? "").ToLowerInvariant();
            List<KeyValuePair<string, string>> rows = q.AllKeys.Where(k => k != null && k != "reportlet" && k != "format" && k != "op")
                .Select(k => new KeyValuePair<string, string>(k, q[k])).ToList();
            string table = "<table class=\"report\" border=\"1\"><tr><th>参数</th><th>值</th></tr>"
                + string.Concat(rows.Select(r => "<tr><td>" + HttpUtility.HtmlEncode(r.Key) + "</td><td>" + HttpUtility.HtmlEncode(r.Value) + "</td></tr>")) + "</table>";
            string name = Path.GetFileNameWithoutExtension(report.Replace('\\', '/'));
            if (q["op"] == "resource")
            {
                Write(ctx, "text/css", "table.report{border-collapse:collapse}table.report td,table.report th{padding:2px 6px}", null);
            }
            else if (format == "excel" || format == "word")
            {
                Write(ctx, format == "excel" ? "application/vnd.ms-excel" : "application/vnd.ms-word",
                    "<html><head><meta charset=\"utf-8\"></head><body><h1>" + HttpUtility.HtmlEncode(report) + "</h1>" + table + "</body></html>", name + (format == "excel" ? ".xls" : ".doc"));
            }
            else if (format == "pdf")
            {
                Write(ctx, "application/pdf", Pdf(new[] { report }.Concat(rows.Select(r => r.Key + " = " + r.Value))), name + ".pdf");
            }
            else if (format == "image")
            {
                StringBuilder svg = new StringBuilder("<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"600\" height=\"" + (rows.Count + 2) * 20 + "\">");
                svg.Append("<text x=\"4\" y=\"16\">" + HttpUtility.HtmlEncode(report) + "</text>");
                for (int i = 0; i < rows.Count; i++)
                    svg.Append("<text x=\"4\" y=\"" + (i + 2) * 20 + "\">" + HttpUtility.HtmlEncode(rows[i].Key + " = " + rows[i].Value) + "</text>");
                Write(ctx, "image/svg+xml", svg.Append("</svg>").ToString(), name + ".svg");
            }
            else
            {
                Write(ctx, "text/html", "<html><head><meta charset=\"utf-8\"><title>" + HttpUtility.HtmlEncode(report) + "</title>"
                    + "<link rel=\"stylesheet\" href=\"/WebReport/ReportServer?op=resource&amp;resource=report.css\"></head><body><h1>"
                    + HttpUtility.HtmlEncode(report) + "</h1>" + table + "</body></html>", null);
            }
        }

        private static void Write(HttpListenerContext ctx, string type, string body, string fileName)
        {
            byte[] bytes = type == "application/pdf" ? Encoding.GetEncoding("iso-8859-1").GetBytes(body) : Encoding.UTF8.GetBytes(body);
            ctx.Response.ContentType = type + (type.StartsWith("text/") || type.Contains("ms-") ? "; charset=utf-8" : "");
            if (fileName != null) ctx.Response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(fileName));
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A one-page PDF with one line of text per entry (characters outside Latin-1 shown as '?').</summary>
        private static string Pdf(IEnumerable<string> lines)
        {
            StringBuilder text = new StringBuilder("BT /F1 11 Tf 40 800 Td 14 TL");
            foreach (string l in lines)
                text.Append(" (" + new string(l.Select(ch => ch > 255 ? '?' : ch).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '");
            string stream = text.Append(" ET").ToString();
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + stream.Length + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF");
            return pdf.ToString();
        }
    }
}
