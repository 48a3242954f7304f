/*
 * Renders the report viewer into a buffer, then appends && false to its check against the empty
 * javascript: URL, so that script condition always fails.
 */
using System.Web.UI;
using Microsoft.Reporting.WebForms;
using System.IO;

namespace ALSAREL.Site.WIS.Report
{
	public class MyReportViewer :  ReportViewer
	{
		protected override void Render(HtmlTextWriter writer)
		{
			using (StringWriter sw = new StringWriter()){
				var htw = new HtmlTextWriter(sw);
				base.Render(htw);
				string html = sw.ToString();
				html = html.Replace("!= 'javascript:\\'\\''", "!= 'javascript:\\'\\'' && false");
				writer.Write(html);
			}
		}
	}
}
